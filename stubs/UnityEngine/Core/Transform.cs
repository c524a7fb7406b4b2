// Stand-in for Unity's Transform (parent/child hierarchy, local and world TRS) and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only Self is defined here. Unity's Space also has World = 0, so default(Space) is an unnamed
    /// 0 in this stub.
    /// </summary>
    public enum Space { Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> m_Children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent == null ? v : m_Parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_Parent != null)
                p = m_Parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(v.x / m_LocalScale.x, v.y / m_LocalScale.y, v.z / m_LocalScale.z);
        }

        // The game rotates in Space.Self only.
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
        public void Rotate(Vector3 axis, float angle) { m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis); }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - position, worldUp); }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount { get { return m_Children.Count; } }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_Parent)
                return;
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            m_Parent?.m_Children.Remove(this);
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
                Engine.SetScene(gameObject, parent.gameObject.m_Scene);
            }
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                m_LocalScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
            Engine.UpdateActive(gameObject);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.m_Children.Find(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform is left unchanged here, while Unity reorders root objects within
            // their scene.
            if (m_Parent == null)
                return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(Math.Clamp(index, 0, m_Parent.m_Children.Count), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        // No extent until the view gives one: the views carry no layout.
        internal Vector2 m_SizeDelta = Vector2.zero;

        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }

        // The parent's rect stretched by the anchors, plus sizeDelta; placed around the pivot. A root canvas spans the screen.
        public Rect rect
        {
            get
            {
                var pr = m_Parent as RectTransform;
                if (pr == null && GetComponent<Canvas>() != null)
                    return new Rect(-m_Pivot.x * Screen.width, -m_Pivot.y * Screen.height, Screen.width, Screen.height);
                Vector2 ps = pr == null ? Vector2.zero : pr.rect.size;
                Vector2 size = m_SizeDelta + Vector2.Scale(m_AnchorMax - m_AnchorMin, ps);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        // Pivot position relative to the anchor reference point (anchors lerped by the pivot) in the parent's rect.
        public Vector2 anchoredPosition
        {
            get { return (Vector2)m_LocalPosition - AnchorReference(); }
            set { Vector2 a = AnchorReference() + value; m_LocalPosition = new Vector3(a.x, a.y, m_LocalPosition.z); }
        }

        Vector2 AnchorReference()
        {
            var pr = m_Parent as RectTransform;
            if (pr == null)
                return Vector2.zero;
            Rect r = pr.rect;
            float ax = m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x;
            float ay = m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y;
            return new Vector2(r.x + ax * r.width, r.y + ay * r.height);
        }
    }
}
