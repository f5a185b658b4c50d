/*
 * Finds the first object of type T on first access and caches it.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour 
{
	private static T _instance;

	public static T Instance
	{
		get 
		{
            // Unity's null check also treats a destroyed object as null, so a new search happens
            // after destruction.
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
            }

			return _instance;
		}
	}
}
