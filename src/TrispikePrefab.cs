/*
 * Caches its child Animator on first enable only, and Growl plays GrowlClip once on this object's
 * AudioSource.
 */
using UnityEngine;

public class TrispikePrefab : MonoBehaviour {

    public Animator Animator;

    private bool _inited;
    public AudioClip GrowlClip;

    void OnEnable() {
        if (_inited) {
            return;
        }
        _inited = true;
        Animator = transform.GetComponentInChildren<Animator>();
    }

    public void Growl() {
        audio.PlayOneShot(GrowlClip);
    }
}
