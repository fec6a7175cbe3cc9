// Stand-in for the Unity engine, not Unity itself: the object model that the game's scripts use
// (objects, components, behaviours, transforms, cloning and destroying).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        // Creation order; the oldest collider wins in Physics2D.OverlapPoint.
        internal int id = ++count;
        public virtual string name { get; set; }

        /// <summary>
        /// Clones the whole hierarchy into the scene; references to objects inside it point at the
        /// clone's own objects.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.Clone(map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (!(o is Component c) || c is Transform) continue;
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Map(f.GetValue(c), map));
            }
            Engine.AddRoot(copy);
            return copy;
        }

        internal static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Events.UnityEvent e) return e.Clone(map);
            if (!(value is Array a)) return value;
            a = (Array)a.Clone();
            for (int i = 0; i < a.Length; i++) a.SetValue(Map(a.GetValue(i), map), i);
            return a;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued; destroying a component does nothing here, whereas Unity
            // removes that component from its object.
            if (obj is GameObject g) Engine.destroyed.Add(g);
        }

        internal Object Copy()
        {
            Object c = (Object)MemberwiseClone();
            c.id = ++count;
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() =>
            gameObject.Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => on;
            set
            {
                bool wake = value && !on && awoken && gameObject.activeInHierarchy;
                on = value;
                // Setting enabled to false sends nothing here, while Unity calls OnDisable on the
                // behaviour.
                if (wake) Engine.Send(this, "OnEnable");
            }
        }

        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy && gameObject.inScene;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Engine.Log("" + message);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool root;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Only RectTransform is read from the type list; any other type passed is not added,
            // unlike Unity, which adds each listed component.
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool inScene => transform.parent == null ? root : transform.parent.gameObject.inScene;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        /// <summary>
        /// Awake and OnEnable run at once when the object becomes active in the scene.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            // Turning an object off sends no OnDisable here, though Unity sends it to the object's
            // enabled behaviours.
            if (!was && activeInHierarchy && inScene) Engine.Activate(this);
        }

        public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(g => g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Scene().Where(g => g.tag == tag).ToArray();

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToArray().SelectMany(t => t.gameObject.Tree()));

        internal GameObject Clone(Dictionary<Object, Object> map)
        {
            var c = (GameObject)Copy();
            c.root = false;
            c.components = new List<Component>();
            map[this] = c;
            foreach (Component k in components)
            {
                map[k] = c.Attach((Component)k.Copy());
            }
            c.transform = (Transform)map[transform];
            c.transform.parentT = null;
            c.transform.children = new List<Transform>();
            foreach (Transform child in transform.children)
            {
                Transform t = child.gameObject.Clone(map).transform;
                t.parentT = c.transform;
                c.transform.children.Add(t);
            }
            return c;
        }
    }

    /// <summary>
    /// Position, turn about z and scale, local to the parent.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        float angle;

        /// <summary>
        /// Keeps the world position, turn and scale.
        /// </summary>
        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                bool scene = gameObject.inScene;
                if (parentT != null) parentT.children.Remove(this);
                else Engine.roots.Remove(gameObject);
                parentT = value;
                if (value != null) value.children.Add(this);
                else if (scene) Engine.roots.Add(gameObject);
                gameObject.root = value == null && scene;
                position = p;
                rotation = r;
                localScale = value == null ? s : Vector3.Scale(s, Inverse(value.lossyScale));
            }
        }

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition);
            set => localPosition = parentT == null ? value : Vector3.Scale(Inverse(parentT.lossyScale), Quaternion.Euler(0, 0, -parentT.rotation.z) * (value - parentT.position));
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, parentT == null ? angle : parentT.rotation.z + angle);
            set => angle = value.z - (parentT == null ? 0 : parentT.rotation.z);
        }

        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        static Vector3 Inverse(Vector3 s) => new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
    }

    /// <summary>
    /// A UI object's transform; its anchored position is its local position.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
