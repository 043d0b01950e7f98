// Stand-in for Unity's UnityEngine object model (Object, GameObject, Component, MonoBehaviour,
// Transform): only the members that src/ calls, behaving as Unity does where the app relies on it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = System.Threading.Interlocked.Increment(ref lastId);
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return id; }

        /// <summary>
        /// Unlike Unity, which destroys components too and only at the end of the frame, this
        /// removes only a GameObject, and at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.Detach();
                go.destroyed = true;
            }
        }

        /// <summary>
        /// Only a GameObject is accepted here; Unity also takes a component and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate(original, null, true);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            GameObject clone = CloneTree((GameObject)original);
            clone.name = original.name + "(Clone)";
            clone.transform.SetParent(parent, instantiateInWorldSpace);
            return clone;
        }

        /// <summary>
        /// The rotation argument is ignored; Unity applies it.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject clone = (GameObject)Instantiate(original, parent, true);
            clone.transform.position = position;
            return clone;
        }

        // Copies the whole tree: each component a new instance with its public fields copied, arrays
        // copied rather than shared, references to other objects kept.
        static GameObject CloneTree(GameObject source)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.activeSelf = source.activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components)
            {
                if (component is Transform) continue;
                Component c = (Component)Activator.CreateInstance(component.GetType());
                // Only public fields are copied; Unity also copies serialized private fields.
                foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(component);
                    field.SetValue(c, value is Array array ? array.Clone() : value);
                }
                copy.Attach(c);
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) { Debug.Log(message); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, destroyed, kept;

        public GameObject(string name) : this(name, true) { }

        // An object outside the scene (a clone being made, or an asset) is not a root of it.
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (inScene) Runtime.roots.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null ? Runtime.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy); }
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Runtime.AwakeTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Runtime.AwakeTree(this);
            return c;
        }

        // Active objects only, as in Unity.
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Runtime.roots.ToArray())
            {
                GameObject found = Find(root, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject Find(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                GameObject found = Find(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MethodInfo method = Runtime.FindMethod(c.GetType(), methodName);
                if (method == null || method.GetParameters().Length > 1) continue;
                received = true;
                Runtime.Invoke(c, method, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        public int childCount { get { return children.Count; } }

        // Throws out of range, as Unity does.
        public Transform GetChild(int index) { return children[index]; }

        // Direct children, inactive ones too.
        public Transform Find(string n)
        {
            // Unlike Unity, a path with '/' is not followed; the name must match a direct child
            // exactly.
            return children.Find(c => c.gameObject.name == n);
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored: the world position is the sum of local
            // positions, whereas Unity applies them.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            Detach();
            parent = p;
            if (p == null) Runtime.roots.Add(gameObject);
            else p.children.Add(this);
            if (worldPositionStays) position = world;
            Runtime.AwakeTree(gameObject);
        }

        internal void Detach()
        {
            if (parent != null) parent.children.Remove(this);
            else Runtime.roots.Remove(gameObject);
            parent = null;
        }

        public void Rotate(Vector3 eulers)
        {
            // Euler angles are added and each wrapped into 0 to 360; Unity composes the rotation
            // in local space.
            Vector3 e = localEulerAngles + eulers;
            localEulerAngles = new Vector3((e.x % 360 + 360) % 360, (e.y % 360 + 360) % 360, (e.z % 360 + 360) % 360);
        }
    }
}
