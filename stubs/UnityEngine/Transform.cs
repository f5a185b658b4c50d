// Stand-in for the Unity engine's Transform: hierarchy and local/world pose (parenting keeps the world pose).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 _localScale = new Vector3(1f, 1f, 1f);
        Quaternion _localRotation = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws its own exception.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
        internal Transform Root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }

        public Transform parent
        {
            get { return parentT; }
            set
            {
                if (ReferenceEquals(value, parentT) || ReferenceEquals(value, this)) return;
                var pos = position; var rot = rotation; var scale = lossyScale;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = pos; rotation = rot;
                localScale = value == null ? scale : TMath.Div(scale, value.lossyScale);
                Host.Sync(engGo, true);
            }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.ToWorld(localPosition); }
            set { localPosition = parentT == null ? value : parentT.ToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? _localRotation : parentT.rotation * _localRotation; }
            set { _localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 lossyScale { get { return parentT == null ? _localScale : Vector3.Scale(parentT.lossyScale, _localScale); } }
        /// <summary>
        /// Read-only here, while Unity's localEulerAngles can also be set.
        /// </summary>
        public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } }
        /// <summary>
        /// Unity computes the real local-to-world matrix; this stub always returns the default
        /// matrix, all of whose entries are zero.
        /// </summary>
        public Matrix4x4 localToWorldMatrix { get { return default(Matrix4x4); } }

        Vector3 ToWorld(Vector3 p)
        {
            var v = localPosition + _localRotation * Vector3.Scale(_localScale, p);
            return parentT == null ? v : parentT.ToWorld(v);
        }

        Vector3 ToLocal(Vector3 p)
        {
            var v = parentT == null ? p : parentT.ToLocal(p);
            return TMath.Div(Quaternion.Inverse(_localRotation) * (v - localPosition), _localScale);
        }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 eulerAngles) { _localRotation = _localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

        public Transform FindChild(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    // vector helpers of the transform and the colliders
    static class TMath
    {
        internal static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z)); }
        static float D(float a, float b) { return b == 0f ? 0f : a / b; }
        internal static Vector3 Abs(Vector3 a) { return new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z)); }
    }
}
