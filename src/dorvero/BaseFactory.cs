/*
 * Lets factories build base-class objects through ScriptableObject.CreateInstance rather than a
 * constructor.
 */
using UnityEngine;

namespace dorvero {
    internal class BaseFactory {
        protected static T Create<T>() where T : BaseClass {
            return ScriptableObject.CreateInstance<T>();
        }
    }
}
