// Stand-in for the Unity engine (not the engine): the base of every engine object, written from
// what src/ calls. A destroyed object compares equal to null, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string mName = "";
        internal bool destroyed;

        public virtual string name { get { return mName; } set { mName = value; } }

        public override string ToString() { return name; }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        /// <summary>Removed at the end of the frame, as the engine does.</summary>
        public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.destroyQueue.Add(obj); }

        /// <summary>
        /// This does nothing here; in Unity it keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are gathered, so asking for typeof(GameObject) gives an empty array
            // here, while Unity returns the active game objects.
            List<Component> found = new List<Component>();
            foreach (GameObject go in Engine.SceneObjects())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            return copy;
        }

        /// <summary>
        /// Deep copy of a GameObject's hierarchy. Fields that point into the copied hierarchy (and the
        /// targets of serializable objects such as event delegates in lists) point at the copies.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Engine.deferAwake++;
            GameObject copy = CloneObjects(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (Serialized(f)) f.SetValue(pair.Value, Copy(f.GetValue(pair.Key), map));
                if (pair.Key is Behaviour) ((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
            }
            Engine.deferAwake--;
            copy.name = source.name + "(Clone)";
            Engine.Wake(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform)
                CloneObjects(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            // A delegate is kept as it is, so a public delegate field of the clone still calls the
            // original's target; Unity does not serialize delegates, so its clone carries none.
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate) return value;
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null)) { Object mapped; return map.TryGetValue(obj, out mapped) ? mapped : obj; }
            Array array = value as Array;
            if (array != null && array.Rank == 1)
            {
                Array result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++) result.SetValue(Copy(array.GetValue(i), map), i);
                return result;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(Copy(item, map));
                return result;
            }
            // A field whose type lacks [Serializable] shares the original's reference here; Unity
            // does not copy a field whose type it cannot serialize.
            if (!value.GetType().IsDefined(typeof(SerializableAttribute), false)) return value;
            object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (Serialized(f)) f.SetValue(clone, Copy(f.GetValue(value), map));
                else if (!f.FieldType.IsValueType) f.SetValue(clone, null); // not serialized (an event delegate's callback): the copy has none
            return clone;
        }

        /// <summary>As in the engine, public fields and [SerializeField] ones are copied.</summary>
        static bool Serialized(FieldInfo f)
        {
            // Readonly fields pass this test and are copied here; Unity does not serialize
            // readonly fields.
            return !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
