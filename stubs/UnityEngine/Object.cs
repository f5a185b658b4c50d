// Stand-in for the Unity engine's Object: null semantics of destroyed objects, Instantiate (hierarchy clone), Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        // engine state (eng* names keep clear of the scripts' own fields)
        static int nextId;
        internal readonly int engId = ++nextId;
        internal bool engDestroyed;
        string _name;

        public string name
        {
            get { return this is Component c ? (c.engGo == null ? null : c.engGo._name) : _name; }
            set { if (this is Component c) { if (c.engGo != null) c.engGo._name = value; } else _name = value; }
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = x is null || x.engDestroyed, yn = y is null || y.engDestroyed;
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !(exists is null) && !exists.engDestroyed; }

        public override bool Equals(object o) { return o is Object other ? this == other : o == null && engDestroyed; }
        public override int GetHashCode() { return engId; }
        public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject g) return Cloner.Clone(g, g);
            if (original is Component c) return Cloner.Clone(c.engGo, c);
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.engDestroyed) return;
            Host.pendingDestroys.Add((obj, Time.t + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.engGo : target as GameObject;
            if (go != null) go.transform.Root.engGo.dontDestroy = true;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Host.AllObjects())
            {
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c) && !c.engDestroyed) found.Add(c);
            }
            return found.ToArray();
        }
    }

#pragma warning disable SYSLIB0050   // the [Serializable]/[NonSerialized] flags are exactly Unity's serialization marks
    // Instantiate: clones a GameObject hierarchy with Unity's serialization rules and remaps references into the clone.
    static class Cloner
    {
        static readonly Assembly stubs = typeof(Object).Assembly;

        // clones the hierarchy of original and returns the clone of wanted (the object or one of its components)
        internal static Object Clone(GameObject original, Object wanted)
        {
            if (original.engDestroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Host.buildDepth++;   // defer lifecycle until the whole hierarchy exists
            try
            {
                var root = CreateObjects(original, null, map);
                root.name = original.name + "(Clone)";
                var t = root.transform;
                t.localPosition = original.transform.position;
                t.localRotation = original.transform.rotation;
                foreach (var pair in map.ToList())
                    if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            }
            finally { Host.buildDepth--; }
            Host.FlushBuild();
            return map[wanted];
        }

        static GameObject CreateObjects(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            dst.activeSelf = src.activeSelf;
            map[src] = dst;
            var st = src.transform; var dt = dst.transform;
            map[st] = dt;
            if (parent != null) { dt.parentT = parent; parent.children.Add(dt); }
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.engDestroyed) continue;
                var nc = GameObject.NewComponent(c.GetType());
                nc.engGo = dst;
                dst.components.Add(nc);
                if (c is Behaviour b) ((Behaviour)nc).engEnabled = b.engEnabled;
                map[c] = nc;
            }
            foreach (var child in st.children.ToList()) if (!child.engGo.engDestroyed) CreateObjects(child.engGo, dt, map);
            return dst;
        }

        static bool IsCore(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (var t = src.GetType(); t != null && !IsCore(t); t = t.BaseType)
            {
                bool stub = t.Assembly == stubs;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!stub && !Serialized(f)) continue;
                    if (TryCopy(f.GetValue(src), stub, map, depth, out var v)) f.SetValue(dst, v);
                }
            }
        }

        static bool Serialized(FieldInfo f)
        {
            if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || f.IsLiteral) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return PlainClass(t) && (Marked(t) || t.Assembly == stubs);
        }

        static bool Marked(Type t) { return (t.Attributes & TypeAttributes.Serializable) != 0; }

        static bool PlainClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
        }

        // value copied by Unity's rules; false = leave the field as the constructor set it
        static bool TryCopy(object v, bool stub, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            // A null field stays null in the clone, whereas Unity's serializer gives a null
            // [Serializable] class field a new instance.
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
            if (v is Delegate d)
            {
                if (!stub) return false;
                if (d.GetInvocationList().Length == 1 && d.Target is Object tgt && map.TryGetValue(tgt, out var nt))
                    result = Delegate.CreateDelegate(d.GetType(), nt, d.Method);
                return true;
            }
            var type = v.GetType();
            if (depth > 8) return false;
            if (v is Array a)
            {
                var na = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (TryCopy(a.GetValue(i), stub, map, depth + 1, out var e)) na.SetValue(e, i);
                result = na;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) nl.Add(TryCopy(item, stub, map, depth + 1, out var e) ? e : null);
                result = nl;
                return true;
            }
            if (PlainClass(type) && (Marked(type) || type.Assembly == stubs))
            {
                object copy;
                try { copy = Activator.CreateInstance(type, true); }
                catch (MissingMethodException) { copy = RuntimeHelpers.GetUninitializedObject(type); }
                CopyFields(v, copy, map, depth + 1);
                result = copy;
                return true;
            }
            return stub;   // other references: stub state is shared, game fields are not serialized
        }
    }
}
