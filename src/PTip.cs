/*
 * Broadcasts its Type on GameEvents.OnTipTrigger the first time anything enters its trigger after
 * each enable.
 */
using UnityEngine;

public class PTip : MonoBehaviour {

    public TipType Type;

    private bool _triggered;

	void OnEnable () {
        _triggered = false;
    }

    void Start() {
    }

    void Update() {

    }

    private void OnTriggerEnter() {
        if (!_triggered) {
            Messenger.Broadcast(GameEvents.OnTipTrigger, Type);
            _triggered = true;
        }
    }
}
