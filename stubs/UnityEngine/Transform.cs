// Part of the Unity engine stand-in (not the real engine): Transform and RectTransform (hierarchy, local/world pose, UI rect).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = new Quaternion(0f, 0f, 0f, 1f);
        internal Vector3 m_localScale = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// Nothing in this stub sets this back to true when the pose or parent changes, unlike
        /// Unity, so it holds only what callers assign.
        /// </summary>
        public bool hasChanged { get; set; }

        // ---- hierarchy ----
        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent) return;
            for (var t = p; t != null; t = t.m_parent) if (t == this) { Debug.LogError("Cannot make a transform its own ancestor", this); return; }
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool was = gameObject.activeInHierarchy;
            m_parent?.m_children.Remove(this);
            m_parent = p;
            p?.m_children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p != null ? p.lossyScale : new Vector3(1f, 1f, 1f);
                m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Host.Reparented(this, was);
        }
        public int childCount => m_children.Count;
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_children.Count) throw new UnityException("Transform child out of bounds");
            return m_children[index];
        }
        /// <summary>
        /// Iterates a copy of the child list taken at this call, so reparenting or reordering
        /// children inside a foreach neither skips nor repeats any, unlike Unity's enumerator,
        /// which reads children by index as it advances.
        /// </summary>
        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
        public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.m_parent) if (t == p) return true; return false; }
        public Transform Find(string n)
        {
            Transform cur = this;
            foreach (var part in n.Split('/'))
            {
                Transform found = null;
                foreach (var c in cur.m_children) if (c.gameObject.name == part && !c.m_destroyed) { found = c; break; }
                if (found == null) return null;
                cur = found;
            }
            return cur;
        }
        public void DetachChildren() { foreach (var c in m_children.ToArray()) c.SetParent(null, true); }
        List<Transform> Siblings => m_parent != null ? m_parent.m_children : null;
        public int GetSiblingIndex() => Siblings?.IndexOf(this) ?? Host.RootIndex(this);
        /// <summary>
        /// A root transform has no sibling list here, so the call does nothing for it, while Unity
        /// reorders the root objects of the scene.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            var s = Siblings; if (s == null) return;
            s.Remove(this); s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);

        // ---- pose ----
        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
        public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => m_localRotation = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
            set => m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
            set => m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = m_localScale;
                // Multiplies local scales axis by axis and ignores rotation, so under a rotated
                // parent with non-uniform scale the result can differ from Unity, which derives
                // lossyScale from the world matrix.
                for (var t = m_parent; t != null; t = t.m_parent) s = new Vector3(s.x * t.m_localScale.x, s.y * t.m_localScale.y, s.z * t.m_localScale.z);
                return s;
            }
        }
        public Vector3 right { get => rotation * new Vector3(1f, 0f, 0f); }
        public Vector3 up { get => rotation * new Vector3(0f, 1f, 0f); }
        public Vector3 forward { get => rotation * new Vector3(0f, 0f, 1f); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = new Vector3(p.x * m_localScale.x, p.y * m_localScale.y, p.z * m_localScale.z);
            Vector3 r = m_localRotation * s;
            Vector3 local = new Vector3(r.x + m_localPosition.x, r.y + m_localPosition.y, r.z + m_localPosition.z);
            return m_parent == null ? local : m_parent.TransformPoint(local);
        }
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 p = m_parent == null ? w : m_parent.InverseTransformPoint(w);
            p = new Vector3(p.x - m_localPosition.x, p.y - m_localPosition.y, p.z - m_localPosition.z);
            p = Quaternion.Inverse(m_localRotation) * p;
            return new Vector3(Div(p.x, m_localScale.x), Div(p.y, m_localScale.y), Div(p.z, m_localScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public void Translate(Vector3 t) { var r = rotation * t; var p = position; position = new Vector3(p.x + r.x, p.y + r.y, p.z + r.z); }
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 eulers) => m_localRotation = m_localRotation * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }

        internal static float Div(float a, float b) => b == 0f ? 0f : a / b;
        internal virtual void CopyFrom(Transform o)
        {
            m_localPosition = o.m_localPosition; m_localRotation = o.m_localRotation; m_localScale = o.m_localScale;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }
        public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }

        Vector2 m_anchorMin = new Vector2(0.5f, 0.5f), m_anchorMax = new Vector2(0.5f, 0.5f), m_pivot = new Vector2(0.5f, 0.5f);
        Vector2 m_sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchorMin { get => m_anchorMin; set => m_anchorMin = value; }
        public Vector2 anchorMax { get => m_anchorMax; set => m_anchorMax = value; }
        public Vector2 pivot { get => m_pivot; set => m_pivot = value; }
        public Vector2 sizeDelta { get => m_sizeDelta; set => m_sizeDelta = value; }
        // Stand-in simplification: the anchored position is the local position's x/y.
        public Vector2 anchoredPosition
        {
            get => new Vector2(m_localPosition.x, m_localPosition.y);
            set => m_localPosition = new Vector3(value.x, value.y, m_localPosition.z);
        }
        public Vector3 anchoredPosition3D
        {
            get => m_localPosition;
            set => m_localPosition = value;
        }
        Vector2 ParentSize
        {
            get
            {
                if (m_parent is RectTransform p) { var r = p.rect; return new Vector2(r.width, r.height); }
                return new Vector2(Screen.width, Screen.height);
            }
        }
        public Rect rect
        {
            get
            {
                float w = m_sizeDelta.x, h = m_sizeDelta.y;
                if (m_anchorMin.x != m_anchorMax.x || m_anchorMin.y != m_anchorMax.y)
                {
                    var ps = ParentSize;
                    w += ps.x * (m_anchorMax.x - m_anchorMin.x);
                    h += ps.y * (m_anchorMax.y - m_anchorMin.y);
                }
                return new Rect(-m_pivot.x * w, -m_pivot.y * h, w, h);
            }
        }
        public Vector2 offsetMin
        {
            get { var a = anchoredPosition; return new Vector2(a.x - m_sizeDelta.x * m_pivot.x, a.y - m_sizeDelta.y * m_pivot.y); }
            set
            {
                var o = offsetMin; float dx = value.x - o.x, dy = value.y - o.y;
                m_sizeDelta = new Vector2(m_sizeDelta.x - dx, m_sizeDelta.y - dy);
                var a = anchoredPosition; anchoredPosition = new Vector2(a.x + dx * (1f - m_pivot.x), a.y + dy * (1f - m_pivot.y));
            }
        }
        public Vector2 offsetMax
        {
            get { var a = anchoredPosition; return new Vector2(a.x + m_sizeDelta.x * (1f - m_pivot.x), a.y + m_sizeDelta.y * (1f - m_pivot.y)); }
            set
            {
                var o = offsetMax; float dx = value.x - o.x, dy = value.y - o.y;
                m_sizeDelta = new Vector2(m_sizeDelta.x + dx, m_sizeDelta.y + dy);
                var a = anchoredPosition; anchoredPosition = new Vector2(a.x + dx * m_pivot.x, a.y + dy * m_pivot.y);
            }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var ps = ParentSize;
            if (axis == Axis.Horizontal) m_sizeDelta = new Vector2(size - ps.x * (m_anchorMax.x - m_anchorMin.x), m_sizeDelta.y);
            else m_sizeDelta = new Vector2(m_sizeDelta.x, size - ps.y * (m_anchorMax.y - m_anchorMin.y));
        }
        public void ForceUpdateRectTransforms() { }
        public void GetWorldCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
            corners[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
            corners[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
            corners[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
        }
        internal override void CopyFrom(Transform o)
        {
            base.CopyFrom(o);
            if (o is RectTransform r) { m_anchorMin = r.m_anchorMin; m_anchorMax = r.m_anchorMax; m_pivot = r.m_pivot; m_sizeDelta = r.m_sizeDelta; }
        }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }
}
