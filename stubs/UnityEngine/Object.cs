// Stand-in for the Unity engine (a host program, not rebuilt): the scene objects, components and
// transforms the scripts use. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        /// <summary>Deferred to the end of the frame, as in the engine.</summary>
        public static void Destroy(Object o) { Engine.QueueDestroy(o); }
    }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class Font : Object { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public string tag = "Untagged";
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { active = value; }

        /// <summary>
        /// AddComponent creates and attaches only the one component; unlike Unity, it does not also
        /// add the components named by RequireComponent attributes on T, so those must be added
        /// explicitly.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.owner = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>Calls the method of that name, any visibility, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(b, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            if (!name.Contains("/"))
            {
                return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
            }
            string[] parts = name.Trim('/').Split('/');
            GameObject found = Engine.objects.FirstOrDefault(o => o.name == parts[0] && o.transform.parent == null && o.activeInHierarchy);
            for (int i = 1; found != null && i < parts.Length; i++)
            {
                Transform child = found.transform.FindChild(parts[i]);
                found = child != null && child.gameObject.activeInHierarchy ? child.gameObject : null;
            }
            return found;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the method of that name once that many seconds of Time.time have passed.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time });
        }

        /// <summary>Runs at once to the first yield; the engine resumes it after Update each frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Pending { owner = this, routine = routine });
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>Rotation kept as Euler angles in degrees; no matrices.</summary>
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        /// <summary>The sum of the local positions up the chain.</summary>
        public Vector3 position
        {
            // Rotation and scale take no part here, unlike Unity, where a parent's rotation and
            // scale transform the child's local position; a child at local (4,5,6) under a root at
            // (1,2,3) is at (5,7,9) whatever the root's angles or scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }

        /// <summary>
        /// The point is ignored and the position never moves, unlike Unity, which also carries the
        /// transform around that point; only the Euler angles grow by axis times angle.
        /// </summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle) { eulerAngles = eulerAngles + axis * angle; }
    }
}
