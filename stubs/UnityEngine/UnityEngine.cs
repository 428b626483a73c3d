// Stand-in for the part of the Unity engine that the game's scripts call. It draws nothing; the
// host program runs the frames, invokes the buttons and sends the pointer events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageSharp;
using UnityEngine.Events;

namespace UnityEngine {
    /// <summary>
    /// Imitates the Unity classes the game's scripts use. Each GameObject keeps a component list
    /// whose first entry is its RectTransform, and SendMessage calls methods found by name through
    /// reflection. Instantiate copies a tree, mapping fields that point inside it onto the copies.
    /// </summary>
    public class Object {
        public string name;

        // References into the copied tree point at the copies; events start empty.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent) {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            GameObject copy = Copy(original, copies);
            copy.name += "(Clone)";
            foreach (Component from in copies.Keys.OfType<Component>()) {
                for (Type type = from.GetType(); type != typeof(Transform) && type != typeof(Component); type = type.BaseType) {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        object value = field.GetValue(from);
                        field.SetValue(copies[from], value is UnityEvent ? new UnityEvent() : value != null && copies.ContainsKey(value) ? copies[value] : value);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.SetParent(parent);
            foreach (GameObject made in copies.Values.OfType<GameObject>()) {
                made.SendMessage("Awake");
            }
            return copy;
        }

        /// <summary>
        /// Does nothing here, while Unity removes the object, so it stays in the tree.
        /// </summary>
        public static void Destroy(Object obj) {}

        private static GameObject Copy(GameObject original, Dictionary<object, object> copies) {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1)) {
                copies[component] = copy.Add(component.GetType());
            }
            foreach (Transform child in original.transform) {
                Copy(child.gameObject, copies).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class ScriptableObject : Object {
        public static T CreateInstance<T>() where T : ScriptableObject { return Activator.CreateInstance<T>(); }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class MonoBehaviour : Component {}

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            Add(typeof(RectTransform));
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get; private set; } = true;
        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component {
            T component = (T)Add(typeof(T));
            Call(component, "Awake");
            return component;
        }

        internal Component Add(Type type) {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() {
            IEnumerable<GameObject> children = transform.Cast<Transform>().Select(t => t.gameObject).Where(c => c.activeSelf);
            return components.OfType<T>().Concat(children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>
        /// A method that no component has is skipped silently; Unity's SendMessage by default logs
        /// an error when nothing receives it.
        /// </summary>
        public void SendMessage(string method) {
            foreach (Component component in components.ToList()) {
                Call(component, method);
            }
        }

        private static void Call(Component component, string method) {
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public class Transform : Component, IEnumerable {
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }

        public void SetParent(Transform value) {
            parent?.children.Remove(this);
            parent = value;
            value?.children.Add(this);
        }

        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
    }

    public class RectTransform : Transform { public Vector2 sizeDelta, anchoredPosition; }

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
    }

    /// <summary>
    /// Holds no coordinates, unlike Unity's x, y and z, so positions set here are dropped.
    /// </summary>
    public struct Vector3 {}

    public struct Rect {
        public Rect(float x, float y, float width, float height) {}
    }

    public struct Quaternion {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

        // Turns about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) { return Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z); }

        private static Quaternion Turn(float ax, float ay, float az, double degrees) {
            float sin = (float)Math.Sin(degrees * Math.PI / 360);
            return new Quaternion(ax * sin, ay * sin, az * sin, (float)Math.Cos(degrees * Math.PI / 360));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w); }
    }

    public class Texture2D : Object {
        public int width, height;

        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Reads only the size; Unity also loads the pixels into the texture.
        /// </summary>
        public bool LoadImage(byte[] data) {
            try {
                ImageResult image = ImageResult.FromMemory(data);
                width = image.Width;
                height = image.Height;
                return true;
            } catch (Exception) {
                return false;
            }
        }
    }

    public class Sprite : Object {
        public Texture2D texture;
        /// <summary>
        /// Keeps only the texture; Unity also uses the rectangle, pivot and pixels per unit.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { texture = texture }; }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application {
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Program");
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets", "StreamingAssets"); } }
        /// <summary>
        /// Taken from the entry assembly, whereas Unity returns the version set in the project's
        /// player settings.
        /// </summary>
        public static string version { get { return Assembly.GetEntryAssembly().GetName().Version.ToString(); } }
    }

    public class SerializeField : Attribute {}

    public class ContextMenu : Attribute {
        public ContextMenu(string itemName) {}
    }
}

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        private UnityAction listeners;
        public void AddListener(UnityAction call) { listeners += call; }
        public void Invoke() { listeners?.Invoke(); }
    }
}

namespace UnityEngine.UI {
    public class Button : MonoBehaviour { public UnityEvent onClick = new UnityEvent(); }
    public class Text : MonoBehaviour { public string text; }
    public class Image : MonoBehaviour { public Sprite sprite; }

    public class Dropdown : MonoBehaviour {
        public Text captionText;
        private List<OptionData> list = new List<OptionData>();
        private int index;

        // Holds the very list that it is given, not a copy.
        public List<OptionData> options { get { return list; } set { list = value; Show(); } }
        public int value { get { return index; } set { index = value; Show(); } }
        public void ClearOptions() { list.Clear(); value = 0; }
        private void Show() { captionText.text = index < list.Count ? list[index].text : ""; }

        public class OptionData { public string text; }
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData { public Vector2 delta; }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // The host registers how each scene is built.
        public static readonly Dictionary<string, Func<GameObject>> scenes = new Dictionary<string, Func<GameObject>>();
        public static GameObject root { get; private set; }
        public static void LoadScene(string sceneName) { root = scenes[sceneName](); }
    }
}
