// Stand-in for UnityEngine.Transform and RectTransform: parent, children in sibling order, Find, and plain position values (no layout pass).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        /// <summary>World position: the parents' positions added up (rotation and scale are left out).</summary>
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            // The value is stored as the local rotation even under a rotated parent, where Unity
            // turns a world rotation into one relative to the parent.
            set { localRotation = value; }
        }

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            var world = position;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            // Only the position keeps its world value; rotation and scale stay local, whereas
            // Unity keeps all three in world space when worldPositionStays is true.
            if (worldPositionStays) position = world;
            PlayerLoop.ActivityChanged(gameObject, was);
        }

        public void SetAsFirstSibling()
        {
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(0, this);
        }

        /// <summary>A child by name, or by a path of names ("a/b"), inactive ones included.</summary>
        public Transform FindChild(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>
        /// Euler of axis times angle equals Unity's turn of angle degrees about the axis only for
        /// one unit coordinate axis such as Vector3.up; another axis gives a different rotation.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.Euler(axis.x * angle, axis.y * angle, axis.z * angle); }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var s = localScale;
                for (var p = _parent; p != null; p = p._parent) s = Vector3.Scale(s, p.localScale);
                return Matrix4x4.TRS(position, rotation, s);
            }
        }

        /// <summary>Whether the path's names match this transform and its parents, from the end ("/a/b" must start at a root).</summary>
        internal static bool PathMatches(Transform t, string[] parts)
        {
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (i == 0 && parts[0] == "") return t == null;
                if (t == null || t.name != parts[i]) return false;
                t = t._parent;
            }
            return true;
        }

        internal virtual void CopyFrom(Transform o)
        {
            localPosition = o.localPosition;
            localScale = o.localScale;
            localRotation = o.localRotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        /// <summary>The lower left corner's offset from the lower left anchor.</summary>
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                var change = value - offsetMin;
                sizeDelta -= change;
                anchoredPosition += Vector2.Scale(change, Vector2.one - pivot);
            }
        }

        /// <summary>The upper right corner's offset from the upper right anchor.</summary>
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                var change = value - offsetMax;
                sizeDelta += change;
                anchoredPosition += Vector2.Scale(change, pivot);
            }
        }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>The size from sizeDelta and, for stretched anchors, the parent's size; placed around the pivot.</summary>
        public Rect rect
        {
            get
            {
                var size = sizeDelta;
                if (parent is RectTransform p)
                {
                    var ps = p.rect.size;
                    size += new Vector2(ps.x * (anchorMax.x - anchorMin.x), ps.y * (anchorMax.y - anchorMin.y));
                }
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        internal override void CopyFrom(Transform o)
        {
            base.CopyFrom(o);
            var r = (RectTransform)o;
            anchorMin = r.anchorMin;
            anchorMax = r.anchorMax;
            pivot = r.pivot;
            sizeDelta = r.sizeDelta;
        }
    }
}
