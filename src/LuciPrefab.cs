/*
 * Sets up a creature's two player triggers on first enable: the child SphereCollider gets a
 * TriggerObject acting as the tail, and a box trigger added to this object acts as the back. Each
 * trigger forwards the entering collider through its own event until the player has hit one of
 * them. The shared hit flag is cleared on every enable, so a reused object can be hit again.
 */
using UnityEngine;

public class LuciPrefab : MonoBehaviour {

    public delegate void BackTriggerEvent(Collider other);
    public delegate void TailTriggerEvent(Collider other);

    public event BackTriggerEvent OnBackTriggerEvent;
    public event TailTriggerEvent OnTailTriggerEvent;

    public Animator Animator;

    /// <summary>
    /// Guards setup, so re-enabling never adds a second set of trigger components or handlers.
    /// </summary>
    private bool _inited = false;
    private SphereCollider _tailCollider;
    private bool _hitted;

    void OnEnable() {
        _hitted = false;
        if (_inited) {
            return;
        }
        _inited = true;
        Animator = transform.GetComponentInChildren<Animator>();

        _tailCollider = transform.GetComponentInChildren<SphereCollider>();
        if (_tailCollider != null) {
            _tailCollider.gameObject.AddComponent<TriggerObject>().OnTriggerEvent += OnTailTrigger;
        } else {
            Debug.LogError(name + ": _tailCollider не найден.");
        }
        gameObject.CreateBoxCollider(new Vector3(0, 1.5f, 0),new Vector3(1,3,1), true);
        gameObject.AddComponent<TriggerObject>().OnTriggerEvent += OnBackTrigger;
    }

    /// <summary>
    /// The back and tail triggers share one flag, so only one of the two events fires for the
    /// player per activation.
    /// </summary>
    void OnBackTrigger(Collider other,GameObject trigger) {
        if (_hitted) {
            return;
        }
        // Non-player colliders are still forwarded but leave the flag false, so they never block a
        // later player hit.
        _hitted = other.tag == "Player";
        if (OnBackTriggerEvent != null) {
            OnBackTriggerEvent(other);
        }
    }

    void OnTailTrigger(Collider other,GameObject trigger) {
        if (_hitted) {
            return;
        }
        _hitted = other.tag == "Player";
        if (OnTailTriggerEvent != null) {
            OnTailTriggerEvent(other);
        }
    }
}
