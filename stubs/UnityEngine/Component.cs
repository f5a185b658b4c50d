// Stand-in for the Unity engine's Component: the part of a GameObject, with the Unity 4 shortcut properties.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject engGo;

        public GameObject gameObject { get { return engGo; } }
        public Transform transform { get { return engGo.transform; } }
        public string tag { get { return engGo.tag; } set { engGo.tag = value; } }
        public Collider collider { get { return engGo.collider; } }
        public Renderer renderer { get { return engGo.renderer; } }
        public AudioSource audio { get { return engGo.audio; } }

        public Component GetComponent(Type type) { return engGo.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return engGo.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : Component { return engGo.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return engGo.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return engGo.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName) { engGo.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { engGo.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { engGo.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { engGo.SendMessage(methodName, value, options); }
    }
}
