// Stand-in for the Unity engine's Transform and RectTransform (headless); not the real engine.
// Positions are plain stored values: world position = parent's world position + localPosition,
// world euler angles = parent's + local, lossyScale = product of local scales. Rotation/scale do not
// move children.
using System;
using System.Collections;
using System.Collections.Generic;
using Headless;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero;
        Vector3 localScl = Vector3.one;
        Quaternion localRot = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

        public Vector3 position
        {
            get { return parentTr == null ? localPos : parentTr.position + localPos; }
            set { localPos = parentTr == null ? value : value - parentTr.position; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 e = localRot.eulerAngles;
                if (parentTr != null) e = Quaternion.Euler(parentTr.eulerAngles + e).eulerAngles;
                return e;
            }
            set
            {
                Vector3 e = value;
                if (parentTr != null) e -= parentTr.eulerAngles;
                localRot = Quaternion.Euler(e);
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScl;
                if (parentTr != null) s = Vector3.Scale(parentTr.lossyScale, s);
                return s;
            }
        }

        /// <summary>
        /// Always the world axes, whatever the rotation; in Unity forward, up and right turn with
        /// the transform's rotation.
        /// </summary>
        public Vector3 forward { get { return Vector3.forward; } }
        public Vector3 up { get { return Vector3.up; } }
        public Vector3 right { get { return Vector3.right; } }

        /// <summary>
        /// Adds the offset in world axes, and the Space argument of the next overload is ignored;
        /// in Unity, Translate without a Space moves along the transform's own rotated axes.
        /// </summary>
        public void Translate(Vector3 translation) { position += translation; }
        public void Translate(Vector3 translation, Space relativeTo) { position += translation; }
        public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }

        public void Rotate(Vector3 eulers) { localEulerAngles = localEulerAngles + eulers; }
        public void Rotate(Vector3 eulers, Space relativeTo) { Rotate(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        /// <summary>
        /// Scales the axis into Euler angles and adds them, which turns the transform as Unity does
        /// only for an axis along x, y or z; Unity rotates about any axis, and relativeTo is
        /// ignored here.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) { Rotate(axis.normalized * angle); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo) { Rotate(axis, angle); }

        /// <summary>
        /// Both LookAt overloads do nothing in this stub, while Unity turns the transform to face
        /// the target.
        /// </summary>
        public void LookAt(Transform target) { }
        public void LookAt(Vector3 worldPosition) { }

        /// <summary>
        /// Only adds or subtracts the world position; Unity's TransformPoint and
        /// InverseTransformPoint also apply rotation and scale.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + p; }
        public Vector3 InverseTransformPoint(Vector3 p) { return p - position; }

        // ---- hierarchy ----
        public Transform parent
        {
            get { return parentTr; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTr != null) t = t.parentTr;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, this)) return;
            for (Transform t = p; t != null; t = t.parentTr)
            {
                if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make a Transform its own descendant"); return; }
            }
            GameObject g = gameObject;
            bool wasActive = g.activeInHierarchy;
            Vector3 world = position;
            Vector3 worldEuler = eulerAngles;
            if (parentTr != null)
            {
                parentTr.children.Remove(this);
            }
            else if (g.dontDestroy)
            {
                // keeps dontDestroy: a child of a DontDestroyOnLoad object
            }
            if (p == null && parentTr != null) g.sceneName = parentTr.gameObject.RootObject().sceneName;
            parentTr = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                eulerAngles = worldEuler;
            }
            if (g.activeInHierarchy != wasActive) World.ActivationChanged(g, wasActive);
        }

        internal void RemoveFromParent()
        {
            if (parentTr != null) parentTr.children.Remove(this);
            parentTr = null;
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public int GetSiblingIndex()
        {
            if (parentTr == null) return World.RootIndex(this);
            return parentTr.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, while Unity also reorders root objects in the
            // scene.
            if (parentTr == null) return;
            List<Transform> list = parentTr.children;
            list.Remove(this);
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void DetachChildren()
        {
            foreach (Transform c in children.ToArray()) c.SetParent(null, true);
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentTr)
            {
                if (ReferenceEquals(t, p)) return true;
            }
            return false;
        }

        /// <summary>Finds a descendant by a "Child/GrandChild" path of names (inactive ones too).</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children)
                {
                    if (!c.gameObject.destroyed && c.name == part) { next = c; break; }
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string n) { return Find(n); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal void CopyPlacementFrom(Transform o)
        {
            localPos = o.localPos;
            localScl = o.localScl;
            localRot = o.localRot;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Rect rect
        {
            // Built from pivot and sizeDelta alone, so it matches Unity only when anchorMin equals
            // anchorMax; Unity adds the parent's size between stretched anchors.
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, pivot);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta = new Vector2(size, sizeDelta.y);
            else sizeDelta = new Vector2(sizeDelta.x, size);
        }

        /// <summary>
        /// Corners are the rect offset by the world position, with no rotation or scale applied as
        /// in Unity.
        /// </summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            Vector3 p = position;
            corners[0] = p + new Vector3(r.xMin, r.yMin, 0);
            corners[1] = p + new Vector3(r.xMin, r.yMax, 0);
            corners[2] = p + new Vector3(r.xMax, r.yMax, 0);
            corners[3] = p + new Vector3(r.xMax, r.yMin, 0);
        }

        public enum Axis { Horizontal, Vertical }

        internal void CopyRectFrom(RectTransform o)
        {
            anchorMin = o.anchorMin;
            anchorMax = o.anchorMax;
            pivot = o.pivot;
            sizeDelta = o.sizeDelta;
        }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
