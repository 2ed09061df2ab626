// Stand-in for the engine's object model (UnityEngine): objects, game objects, components,
// behaviours and transforms, with the members the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool Alive { get { return !destroyed; } }

        // A destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || !a.Alive, bNull = ReferenceEquals(b, null) || !b.Alive;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void DontDestroyOnLoad(Object target)
        {
            // Here the root of whatever object is given is marked to stay. Unity's
            // DontDestroyOnLoad works only on root objects and warns for a child.
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static void DestroyImmediate(Object target)
        {
            GameObject go = target as GameObject;
            if (go != null) go.Destroy();
            else if (target is Component) target.destroyed = true;
        }

        /// <summary>
        /// Copies the whole hierarchy. References into the original point at the copy's
        /// counterparts; the copy wakes at once when it is active.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyObjects(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                // Transforms are skipped here, so a clone's RectTransform gets the default
                // sizeDelta, whereas Unity's Instantiate copies it.
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            Engine.Wake(copy);
            return map.ContainsKey(original) ? map[original] : copy;
        }

        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new Type[] { typeof(RectTransform) } : new Type[0]);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            if (parent != null) copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children) CopyObjects(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // Only public fields are copied, including ones marked NonSerialized. Unity copies the
            // serialized fields, which include private SerializeField ones and leave out
            // NonSerialized ones.
            foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                field.SetValue(to, CopyValue(field.GetValue(from), map));
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object reference = value as Object;
            if (!ReferenceEquals(reference, null)) return map.ContainsKey(reference) ? map[reference] : reference;
            Array array = value as Array;
            if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array mapped = (Array)array.Clone();
                for (int i = 0; i < mapped.Length; i++) mapped.SetValue(CopyValue(array.GetValue(i), map), i);
                return mapped;
            }
            // A List field passes this test and comes out as a new empty list, since List has no
            // public instance fields. Unity copies the list's elements.
            if (value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is string) && !(value is Array))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; }
        public Transform transform { get; private set; }
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;

        /// <summary>
        /// A new object is a root of the running scene; RectTransform among the types gives it a
        /// RectTransform in place of a Transform.
        /// </summary>
        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            activeSelf = true;
            transform = Array.IndexOf(componentTypes, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.Roots.Add(this);
            foreach (Type type in componentTypes)
            {
                if (type != typeof(RectTransform)) Attach((Component)Activator.CreateInstance(type, true));
            }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>In the running scene: not a template and not destroyed.</summary>
        internal bool Live { get { return !destroyed && Engine.Roots.Contains(transform.root.gameObject); } }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) { if (Live) Engine.Wake(this); }
            else Engine.StopInactiveCoroutines();
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            if (Live && activeInHierarchy) Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T && c.Alive) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components) if (c is T && c.Alive) found.Add((T)(object)c);
            return found.ToArray();
        }

        internal void Destroy()
        {
            if (destroyed) return;
            foreach (Transform child in new List<Transform>(transform.children)) child.gameObject.Destroy();
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            if (transform.parent != null) transform.parent.children.Remove(transform);
            Engine.Roots.Remove(this);
            Engine.StopInactiveCoroutines();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool Alive { get { return !destroyed && gameObject != null && !gameObject.destroyed; } }
        internal bool registered;

        /// <summary>
        /// An undefined tag just gives false here, while Unity reports an error for a tag that is
        /// not defined.
        /// </summary>
        public bool CompareTag(string tag_) { return gameObject.tag == tag_; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Keeps the local placement; a root leaves the scene's list of roots.</summary>
        public void SetParent(Transform newParent)
        {
            // By default Unity's SetParent keeps the world placement and changes the local one.
            // This stub keeps the local placement instead.
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.Roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Engine.Roots.Add(gameObject);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }
        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Unity gives a new RectTransform a sizeDelta of 100 by 100.
        /// </summary>
        public Vector2 sizeDelta = new Vector2(100, 20);
        /// <summary>
        /// Here rect always starts at (0, 0). In Unity it is offset by the pivot, so with the
        /// default centre pivot its x is minus half the width.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
