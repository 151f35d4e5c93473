// Stand-in for the Unity engine's object model (UnityEngine): objects, components, transforms and
// the script messages, written from the calls the game's scripts make. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        // every live GameObject of the scenes, in the order made
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<GameObject> doomed = new List<GameObject>();
        // components made while a scene or prefab is built, woken when it is done
        private static List<Component> building;
        internal bool destroyed;

        public string name;

        private static bool Dead(Object _obj) => _obj is null || _obj.destroyed;

        public static bool operator ==(Object _a, Object _b) => _a is null || _b is null ? Dead(_a) && Dead(_b) : ReferenceEquals(_a, _b);
        public static bool operator !=(Object _a, Object _b) => !(_a == _b);
        public static implicit operator bool(Object _obj) => !Dead(_obj);
        public override bool Equals(object _other) => _other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject _original) => Resources.Build(_original.name, _original.prefab);

        /// <summary>
        /// Position and rotation are ignored in this stub, unlike Unity, which places the copy at
        /// them. Only the parent is applied.
        /// </summary>
        public static GameObject Instantiate(GameObject _original, Vector3 _position, Quaternion _rotation, Transform _parent) {
            var copy = Instantiate(_original);
            copy.transform.SetParent(_parent, false);
            return copy;
        }

        // carried out at the end of the frame
        public static void Destroy(Object _obj) => doomed.Add((GameObject)_obj);

        public static void DontDestroyOnLoad(Object _target) => ((_target as Component)?.gameObject ?? (GameObject)_target).kept = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>(bool _includeInactive = false) where T : Object =>
            objects.Where(o => _includeInactive || o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();

        internal static T Build<T>(Func<T> _make) {
            var outer = building;
            building = new List<Component>();
            var made = _make();
            var woken = building;
            building = outer;
            foreach (var c in woken) {
                Engine.Send(c, "Awake");
            }
            return made;
        }

        internal static void Woken(Component _c) {
            if (building != null) {
                building.Add(_c);
            } else {
                Engine.Send(_c, "Awake");
            }
        }

        internal static void EndFrame() {
            var now = doomed.ToList();
            doomed.Clear();
            now.ForEach(DestroyNow);
        }

        internal static void DestroyNow(GameObject _obj) {
            if (_obj.destroyed) return;
            foreach (Transform child in _obj.transform) {
                DestroyNow(child.gameObject);
            }
            foreach (var c in _obj.components) {
                Engine.Send(c, "OnDestroy");
                c.destroyed = true;
            }
            _obj.destroyed = true;
            _obj.transform.SetParent(null);
            objects.Remove(_obj);
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, activeSelf = true;
        // the prefab text this object was loaded from, if it is a prefab
        internal string[] prefab;

        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string _name) : this(_name, true) { }

        internal GameObject(string _name, bool _inScene) {
            name = _name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (_inScene) objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes in this stub, while Unity also calls OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool _value) => activeSelf = _value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type _type) {
            var c = (Component)Activator.CreateInstance(_type, true);
            c.gameObject = this;
            components.Add(c);
            Woken(c);
            return c;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public Component GetComponent(Type _type) => components.FirstOrDefault(_type.IsInstanceOfType);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Inactive children are included in this stub, unlike Unity, whose GetComponentsInChildren
        /// without arguments skips inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            GetComponents<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component, IEnumerable {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// The world-position flag is ignored, since this stub has no positions.
        /// </summary>
        public void SetParent(Transform _parent, bool _worldPositionStays = true) {
            parent?.children.Remove(this);
            parent = _parent;
            _parent?.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class MonoBehaviour : Component {
        internal bool started;
    }

    public struct Vector3 {
        public static Vector3 zero => new Vector3();
    }

    public struct Quaternion {
        public static Quaternion identity => new Quaternion();
    }

    public static class Random {
        private static readonly System.Random random = new System.Random();

        // the upper bound is left out
        public static int Range(int _min, int _max) => random.Next(_min, _max);
    }

    public static class Debug {
        public static void Log(object _message) => Console.WriteLine(_message);
        public static void LogError(object _message) => Console.WriteLine("Error: " + _message);
    }

    public class WaitForSeconds {
        /// <summary>
        /// The delay is ignored in this stub, while in Unity a coroutine that yields this object
        /// waits that many seconds.
        /// </summary>
        public WaitForSeconds(float _seconds) { }
    }
}
