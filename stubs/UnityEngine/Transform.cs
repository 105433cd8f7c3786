// Stand-in for the Unity engine (not the engine): the transform hierarchy. Rotation is kept as a
// value but does not turn positions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return mParent; }
            set
            {
                List<Transform> from = mParent != null ? mParent.children : Engine.roots;
                if (!from.Remove(this)) from = null;
                mParent = value;
                // An object that was outside the scene (a prefab) stays outside when unparented.
                if (value != null) value.children.Add(this);
                else if (from != null) Engine.roots.Add(this);
                Engine.Wake(gameObject);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A child by name, or a descendant by a path such as "widgetPrice/label".</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
        }

        public Quaternion rotation { get { return localRotation; } }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
