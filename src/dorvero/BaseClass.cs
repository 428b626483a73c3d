/*
 * Common base that makes each model object a ScriptableObject.
 */
using UnityEngine;

namespace dorvero {
    public class BaseClass : ScriptableObject {
    }
}
