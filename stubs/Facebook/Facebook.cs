// Stand-in for the Facebook SDK's namespace Facebook: the platform object, its factory and the shared types.
using UnityEngine;

namespace Facebook
{
    public delegate void FacebookDelegate(FBResult result);

    public enum HttpMethod { POST }

    public enum IfNotExist { AddNew }

    public interface IFacebook
    {
    }

    public class IOSFacebook : MonoBehaviour, IFacebook
    {
    }

    public static class FBComponentFactory
    {
        static GameObject _go;

        // Finds the component on the SDK's shared object, adding it (and the object) when asked to.
        public static T GetComponent<T>(IfNotExist ifNotExist) where T : MonoBehaviour
        {
            if (_go == null)
            {
                _go = new GameObject("UnityFacebookSDKPlugin");
                Object.DontDestroyOnLoad(_go);
            }
            T component = _go.GetComponent<T>();
            if (component == null)
                component = _go.AddComponent<T>();
            return component;
        }
    }
}
