// Stand-in for the Unity engine's Component: the part of a GameObject, with the Unity 4 shortcut properties.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject engGo;

        public GameObject gameObject { get { return engGo; } }
        public Transform transform { get { return engGo.transform; } }
        public string tag { get { return engGo.tag; } set { engGo.tag = value; } }
        public Collider collider { get { return engGo.collider; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>() where T : Component { return engGo.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return engGo.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return engGo.GetComponentsInChildren<T>(); }
    }
}
