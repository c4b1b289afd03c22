// Stand-in for the Unity engine (not Unity): objects, components and the scene hierarchy, as plain as
// the game's scripts need. The frame loop, messages and scenes are in Engine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Clone(original, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone(original, t => { t.position = position; t.rotation = rotation; });
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            Engine.destroying.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.keep = true;
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keep, asset;

        public string tag = "Untagged";

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t)
                    return t;
            return default;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Reset runs as the editor runs it on adding; Awake follows if the object is active.
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Send(c, "Reset");
            Engine.Wake(this);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        // Called by the engine once a frame while the object is active.
        internal virtual void Step(float deltaTime) { }

        // Called on a copy made by Instantiate, for state that must not be shared.
        internal virtual void Cloned() { }

        // What the screen shows of this component, or null.
        internal virtual string Describe()
        {
            return null;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        // Positions add up the parents' local positions; rotation and scale don't move children.
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public Transform Find(string name)
        {
            return children.Find(c => c.name == name);
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D;

        internal override string Describe()
        {
            return "x=" + anchoredPosition3D.x;
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
