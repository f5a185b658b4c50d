/*
 * Broadcasts this trigger's Value when an object tagged Player enters or leaves its collider,
 * marking the start and end of a training part.
 */
using UnityEngine;

public class TrainingTrigger : MonoBehaviour {

    public int Value;

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            Messenger.Broadcast<int>("TrainPartStart", Value);
        }
    }
    void OnTriggerExit(Collider other) {
        if (other.tag == "Player") {
            Messenger.Broadcast<int>("TrainPartExit", Value);
        }
    }
}
