/*
 * Sets up a creature's jaws and back triggers on first enable: a TriggerObject on the child
 * SphereCollider handles the jaws, and a box trigger added to this object handles the back. Each
 * forwards the entering collider through its own event. After the player hits either one, both
 * stop forwarding until the object is enabled again.
 */
using UnityEngine;

public class VicoPrefab : MonoBehaviour {

    public delegate void BackTriggerEvent(Collider other);
    public delegate void JawsTriggerEvent(Collider other);

    public event BackTriggerEvent OnBackTriggerEvent;
    public event JawsTriggerEvent OnJawsTriggerEvent;

    public Animator Animator;

    /// <summary>
    /// Keeps setup to the first enable, so handlers are not attached twice.
    /// </summary>
    private bool _inited = false;
    private SphereCollider _jawsCollider;
    private bool _hitted;

    void OnEnable() {
        _hitted = false;
        if (_inited) {
            return;
        }
        _inited = true;
        Animator = transform.GetComponentInChildren<Animator>();

        _jawsCollider = transform.GetComponentInChildren<SphereCollider>();
        if (_jawsCollider != null) {
            _jawsCollider.gameObject.AddComponent<TriggerObject>().OnTriggerEvent += OnJawsTrigger;
        } else {
            Debug.LogError(name + ": _jawsCollider не найден.");
        }
        gameObject.CreateBoxCollider(new Vector3(0, 1.5f, 0), new Vector3(1, 3, 1), true);
        gameObject.AddComponent<TriggerObject>().OnTriggerEvent += OnBackTrigger;
    }

    void OnBackTrigger(Collider other,GameObject trigger) {
        if (_hitted) {
            return;
        }
        // Only a player hit sets the flag; other colliders are forwarded without blocking later
        // hits.
        _hitted = other.tag == "Player";
        if (OnBackTriggerEvent != null) {
            OnBackTriggerEvent(other);
        }
    }

    void OnJawsTrigger(Collider other, GameObject trigger) {
        if (_hitted) {
            return;
        }
        _hitted = other.tag == "Player";
        if (OnJawsTriggerEvent != null) {
            OnJawsTriggerEvent(other);
        }
    }
}
