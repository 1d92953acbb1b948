// Stand-in for the Unity engine (UnityEngine): objects, components and the transform hierarchy.
// It renders nothing; it keeps the state the scripts read back. See StandIn.Host for the frame.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }

        internal void CheckAlive()
        {
            if (destroyed) throw new MissingReferenceException("The object of type " + GetType().Name + " has been destroyed.");
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Host.Clone(original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = (T)Host.Clone(original);
            Transform t = clone is GameObject g ? g.transform : ((Component)(Object)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj) { Host.Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool awakened;
        internal bool active = true;
        Transform trans;

        /// <summary>
        /// Assigning a tag that is not defined throws in Unity. This public field takes any string,
        /// and FindGameObjectsWithTag then simply matches it.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform();
            trans.Attach(this);
            components.Add(trans);
            Host.Register(this);
        }

        public Transform transform { get { CheckAlive(); return trans; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Host.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.Attach(this);
            components.Add(c);
            if (awakened && c is MonoBehaviour m) Host.Awake(m);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            CheckAlive();
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return null;
        }

        /// <summary>
        /// Unity returns a component only from an active GameObject unless includeInactive is
        /// passed. This stub searches itself and every child depth first, whether active or not.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in trans.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Like GetComponentInChildren, this ignores active state, whereas Unity by default skips
        /// inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Unity treats a name containing '/' as a hierarchy path. Here the whole string must equal
        /// an object's name.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Host.SceneObjects())
                if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject g in Host.SceneObjects())
                if (g.tag == tag && g.activeInHierarchy) found.Add(g);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        GameObject owner;

        internal virtual void Attach(GameObject g) { owner = g; }

        public GameObject gameObject { get { CheckAlive(); return owner; } }
        public Transform transform { get { CheckAlive(); return owner.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it calls no OnEnable or OnDisable, unlike Unity's
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Unity's parent setter keeps the world position, rotation and scale. Here it goes through
        /// SetParent, so world placement changes with the new parent.
        /// </summary>
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        /// <summary>Hangs this transform under p, keeping its local position, rotation and scale.</summary>
        public void SetParent(Transform p)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
        }

        public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(dir);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        /// <summary>
        /// Unity's Transform.Find also accepts a '/' path down to grandchildren. Here only direct
        /// children whose name is exactly equal can match.
        /// </summary>
        public Transform Find(string childName)
        {
            foreach (Transform child in children)
                if (child.name == childName) return child;
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
