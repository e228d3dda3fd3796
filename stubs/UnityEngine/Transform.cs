// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy and placement (rotation is kept but does not move children).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized]
        private Transform parentTransform;

        private readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public int childCount => children.Count;

        public Vector3 position
        {
            // Only the parent's position and scale are combined; unlike Unity, a parent's rotation
            // does not turn the child's offset.
            get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            set => localPosition = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale);
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            // Subtracts the angles per axis, which undoes the parent's turn as Unity would only
            // when the turns share one axis.
            set => localRotation = parentTransform == null ? value : Quaternion.Euler(value.eulerAngles - parentTransform.rotation.eulerAngles);
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        /// <summary>
        /// 回転(Z, X, Y の順)で向けた前方 (0, 0, 1)
        /// </summary>
        public Vector3 forward
        {
            get
            {
                var e = eulerAngles / Mathf.Rad2Deg;
                return new Vector3((float)(Math.Sin(e.y) * Math.Cos(e.x)), (float)-Math.Sin(e.x), (float)(Math.Cos(e.y) * Math.Cos(e.x)));
            }
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var (pos, rot, scale) = (position, rotation, lossyScale);
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                localScale = parent == null ? scale : Divide(scale, parent.lossyScale);
                position = pos;
                rotation = rot;
            }
            EngineHost.Refresh(gameObject);
        }

        public Transform GetChild(int index) => children[index];

        public void SetAsLastSibling()
        {
            // A root object stays where it is here, while Unity moves it to the end of the scene's
            // root objects.
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        /// <summary>
        /// "a/b" のパスで子孫を探す(非アクティブも含む)
        /// </summary>
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public Transform FindChild(string name) => Find(name);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        /// <summary>
        /// 自分と子孫(深さ優先)
        /// </summary>
        internal IEnumerable<Transform> Descendants() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Descendants()));

        /// <summary>
        /// 同じ GameObject の Transform と入れ替わる(RectTransform を付けたとき)
        /// </summary>
        internal void TakePlace(Transform old)
        {
            (localPosition, localRotation, localScale) = (old.localPosition, old.localRotation, old.localScale);
            foreach (var child in old.children) child.parentTransform = this;
            children.AddRange(old.children);
            parentTransform = old.parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            old.gameObject.components.Remove(old);
            old.destroyed = true;
        }

        private static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
