/*
 * Holds a shared asset folder path and hides its object on load.
 */
using UnityEngine;
using System.Security.Cryptography;

public class CConstructor : MonoBehaviour
{
	static public string CONSTRUCTOR_PATH = "Assets/Constructor/";

	void Awake()
	{
		// Deactivating in Awake stops every component on this object from updating.
		gameObject.SetActive(false);
	}
}
