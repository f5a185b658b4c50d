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
        Quaternion _localRotation = TMath.Q(0f, 0f, 0f, 1f);

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public int childCount { get { return children.Count; } }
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
            get { return parentT == null ? _localRotation : TMath.Mul(parentT.rotation, _localRotation); }
            set { _localRotation = parentT == null ? value : TMath.Mul(TMath.Inverse(parentT.rotation), value); }
        }

        public Vector3 lossyScale { get { return parentT == null ? _localScale : TMath.Mul(parentT.lossyScale, _localScale); } }
        public Vector3 eulerAngles { get { return TMath.ToEuler(rotation); } set { rotation = TMath.Euler(value); } }
        public Vector3 localEulerAngles { get { return TMath.ToEuler(_localRotation); } set { _localRotation = TMath.Euler(value); } }
        public Matrix4x4 localToWorldMatrix { get { return default(Matrix4x4); } }

        Vector3 ToWorld(Vector3 p)
        {
            var v = localPosition + TMath.Rotate(_localRotation, TMath.Mul(_localScale, p));
            return parentT == null ? v : parentT.ToWorld(v);
        }

        Vector3 ToLocal(Vector3 p)
        {
            var v = parentT == null ? p : parentT.ToLocal(p);
            return TMath.Div(TMath.Rotate(TMath.Inverse(_localRotation), v - localPosition), _localScale);
        }

        public void Translate(Vector3 translation) { position = position + TMath.Rotate(rotation, translation); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 eulerAngles) { _localRotation = TMath.Mul(_localRotation, TMath.Euler(eulerAngles)); }

        public Transform Find(string name) { return FindChild(name); }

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

    // Vector/quaternion math the transform needs beyond what the game uses (Unity's ZXY Euler convention).
    static class TMath
    {
        const double Deg = 180.0 / Math.PI;

        internal static Quaternion Q(float x, float y, float z, float w) { return new Quaternion { x = x, y = y, z = z, w = w }; }
        internal static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        internal static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z)); }
        static float D(float a, float b) { return b == 0f ? 0f : a / b; }
        internal static Vector3 Abs(Vector3 a) { return new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z)); }

        internal static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return Q(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                     a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                     a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                     a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        internal static Quaternion Inverse(Quaternion q) { return Q(-q.x, -q.y, -q.z, q.w); }

        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            var r = Mul(Mul(q, Q(v.x, v.y, v.z, 0f)), Inverse(q));
            return new Vector3(r.x, r.y, r.z);
        }

        static Quaternion Axis(double deg, int axis)
        {
            float s = (float)Math.Sin(deg / Deg / 2), c = (float)Math.Cos(deg / Deg / 2);
            return axis == 0 ? Q(s, 0f, 0f, c) : axis == 1 ? Q(0f, s, 0f, c) : Q(0f, 0f, s, c);
        }

        // rotation about z, then x, then y
        internal static Quaternion Euler(Vector3 e) { return Mul(Mul(Axis(e.y, 1), Axis(e.x, 0)), Axis(e.z, 2)); }

        internal static Vector3 ToEuler(Quaternion q)
        {
            double x = q.x, y = q.y, z = q.z, w = q.w;
            double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
            double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m20 = 2 * (x * z - w * y), m00 = 1 - 2 * (y * y + z * z);
            double ex = Math.Asin(Math.Max(-1, Math.Min(1, -m12))), ey, ez;
            if (Math.Abs(m12) < 0.9999) { ey = Math.Atan2(m02, m22); ez = Math.Atan2(m10, m11); }
            else { ey = Math.Atan2(-m20, m00); ez = 0; }
            return new Vector3(Norm(ex * Deg), Norm(ey * Deg), Norm(ez * Deg));
        }

        static float Norm(double a) { a %= 360; if (a < 0) a += 360; return (float)(a > 359.9999 ? 0 : a); }
    }
}
