/*
 * Resizes the attached sprite to its pixel-perfect size on start.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class LocalizableSprite : MonoBehaviour {

	void Start ()
    {
        GetComponent<UISprite>().MakePixelPerfect();
    }
}
