// Stand-in for UnityEngine's Transform hierarchy (Transform, RectTransform, RectTransformUtility) with local/world conversion.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stores local position, rotation and scale and derives world values through the parent chain;
    /// SetParent reports a change of activeInHierarchy to PlayerLoop.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform myParent;
        [NonSerialized] internal readonly List<Transform> myChildren = new List<Transform>();
        Vector3 myLocalPosition;
        Quaternion myLocalRotation = Quaternion.identity;
        Vector3 myLocalScale = Vector3.one;

        public Vector3 localPosition
        {
            get => myLocalPosition;
            set => myLocalPosition = value;
        }

        public Quaternion localRotation
        {
            get => myLocalRotation;
            set => myLocalRotation = value;
        }

        public Vector3 localScale
        {
            get => myLocalScale;
            set => myLocalScale = value;
        }

        public Vector3 position
        {
            get => myParent == null ? myLocalPosition : myParent.TransformPoint(myLocalPosition);
            set => myLocalPosition = myParent == null ? value : myParent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => myParent == null ? myLocalRotation : myParent.rotation * myLocalRotation;
            set => myLocalRotation = myParent == null ? value : Quaternion.Inverse(myParent.rotation) * value;
        }

        public Vector3 lossyScale => myParent == null ? myLocalScale : Vector3.Scale(myParent.lossyScale, myLocalScale);

        public Transform parent => myParent;
        internal Transform root => myParent == null ? this : myParent.root;
        public int childCount => myChildren.Count;
        public Transform GetChild(int index) => myChildren[index];
        public IEnumerator GetEnumerator() => myChildren.ToArray().GetEnumerator();

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = myLocalPosition + myLocalRotation * Vector3.Scale(myLocalScale, p);
            return myParent == null ? local : myParent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = myParent == null ? p : myParent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(myLocalRotation) * (local - myLocalPosition);
            return new Vector3(v.x / myLocalScale.x, v.y / myLocalScale.y, v.z / myLocalScale.z);
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            myParent?.myChildren.Remove(this);
            myParent = parent;
            parent?.myChildren.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                myLocalScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
            if (wasActive != gameObject.activeInHierarchy)
            {
                PlayerLoop.Activate(gameObject, !wasActive);
            }
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void SetSiblingIndex(int index)
        {
            if (myParent == null)
            {
                return;
            }
            myParent.myChildren.Remove(this);
            myParent.myChildren.Insert(Mathf.Clamp(index, 0, myParent.myChildren.Count), this);
        }
    }

    public class RectTransform : Transform
    {
        Vector2 mySize = new Vector2(100, 100);

        /// <summary>
        /// In this stub the rect is a fixed 100 by 100 centred on the pivot; in Unity it follows
        /// the anchors, size and pivot.
        /// </summary>
        public Rect rect => new Rect(-mySize.x / 2, -mySize.y / 2, mySize.x, mySize.y);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // This stub ignores the camera and always returns true, unlike Unity, which projects
            // the screen point through the camera onto the rectangle's plane.
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}
