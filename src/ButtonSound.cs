/*
 * When the object gets an NGUI click, plays the assigned clip through SoundController, but only if
 * one exists.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{
    public AudioClip AudioClip;

    void OnClick ()
    {
	if (Singleton<SoundController>.Instance) {
	    Singleton<SoundController>.Instance.PlaySound (AudioClip);
	}
    }
}
