// Engine stand-in: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform, as the
// scripts use them. A destroyed object compares equal to null, as in Unity. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original) { return Engine.Copy(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Copy(original, t => { t.position = position; t.rotation = rotation; });
        }
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if ((object)obj != null) Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>Thrown when a script reaches into an object that has been destroyed, as Unity does.</summary>
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string name) : base(name + " has been destroyed but is still being accessed.") { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isActive = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            var t = new Transform();
            t.gameObject = this;
            components.Add(t);
        }

        public Transform transform { get { if (destroyed) throw new MissingReferenceException(name); return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return isActive; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.isActive) return false;
                return true;
            }
        }
        /// <summary>
        /// Turning an object on or off sends no OnEnable or OnDisable, unlike Unity. Turning it on
        /// only lets its scripts' Awake and Start run.
        /// </summary>
        public void SetActive(bool value)
        {
            isActive = value;
            if (value) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            var found = new List<T>();
            foreach (var go in transform.SelfAndDescendants())
                if (includeInactive || go.activeInHierarchy) found.AddRange(go.components.OfType<T>());
            return found.ToArray();
        }
        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.name != path[path.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                bool fits = true;
                for (int i = path.Length - 2; i >= 0 && fits; i--)
                {
                    t = t.parent;
                    fits = t != null && t.name == path[i];
                }
                if (fits && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// A tag that was never defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { if (destroyed) throw new MissingReferenceException(name); return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() where T : class { return owner.GetComponentInParent<T>(); }
        public Rigidbody2D rigidbody2D { get { return owner.rigidbody2D; } }
        public Collider2D collider2D { get { return owner.collider2D; } }
        public Collider collider { get { return owner.collider; } }
        public Renderer renderer { get { return owner.renderer; } }
        public Animation animation { get { return owner.animation; } }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal float resumeTime;
        internal int yieldFrame;
        internal bool atEndOfFrame;
        internal Coroutine waitFor;
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Resume(co, true);
            return co;
        }
        public void StopAllCoroutines()
        {
            foreach (var co in Engine.coroutines.Where(c => c.owner == (object)this)) co.done = true;
        }
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.PendingInvoke { owner = this, method = methodName, time = Time.time + time });
        }
        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(i => i.owner == (object)this);
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }
        internal void SetParentLocal(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }
        public Vector3 position
        {
            // World position is the parent's position plus localPosition, ignoring the parent's
            // rotation and scale. In Unity both of these transform the child's offset.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (var part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }
        /// <summary>
        /// The offset is added straight to localPosition. Unity's Translate by default moves along
        /// the object's own rotated axes.
        /// </summary>
        public void Translate(Vector3 translation) { localPosition += translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return gameObject;
            foreach (var c in children.ToList())
                foreach (var go in c.SelfAndDescendants()) yield return go;
        }
    }
}
