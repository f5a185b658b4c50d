// Stand-in for the Unity engine's GameObject (no renderer): components, activation, tags, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy, prefabRoot;
        readonly Transform _transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            _transform = (Transform)NewComponent(typeof(Transform));
            _transform.engGo = this;
            components.Add(_transform);
            Host.Register(this);
        }

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (_transform.parentT == null || _transform.parentT.engGo.activeInHierarchy); } }
        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        // part of a prefab template (root made by Host.CreatePrefab)
        internal bool InPrefab { get { return _transform.Root.engGo.prefabRoot; } }
        // in the scene, active, not destroyed: gets lifecycle, found by Find
        internal bool Live { get { return !engDestroyed && activeInHierarchy && !InPrefab; } }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Host.Sync(this, true);
        }

        internal static Component NewComponent(Type type)
        {
            try { return (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return _transform;
            foreach (var attr in type.GetCustomAttributesData())
                if (attr.AttributeType.Name == "RequireComponent")
                    foreach (var arg in attr.ConstructorArguments)
                        if (arg.Value is Type req && GetComponent(req) == null) AddComponent(req);
            var c = NewComponent(type);
            c.engGo = this;
            components.Add(c);
            Host.Sync(this, false);
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.engDestroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() where T : Component { return components.Where(c => !c.engDestroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var list = new List<T>();
            Collect(list);
            return list.ToArray();
        }

        void Collect<T>(List<T> list) where T : Component
        {
            if (!activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (var child in _transform.children) child.engGo.Collect(list);
        }

        public void SendMessage(string methodName) { Host.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Host.Send(this, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, true, options); }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var go in Host.AllObjects())
                    if (go.transform.parentT == null && go.name == parts[0])
                    {
                        var t = go.transform.FindChild(parts[1]);
                        if (t != null && t.engGo.activeInHierarchy) return t.engGo;
                    }
                return null;
            }
            return Host.AllObjects().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// An undefined tag gives null here, and an empty array below, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Host.AllObjects().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.AllObjects().Where(g => g.tag == tag).ToArray(); }
    }
}
