/*
 * Keeps this object active only when running on the chosen Platform.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour 
{
	public RuntimePlatform Platform;
	
	void Awake()
	{
		gameObject.SetActive(Application.platform == Platform);
	}
}
