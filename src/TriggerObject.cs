/*
 * Forwards trigger entries to an optional Listener object through SendMessage, which tolerates a
 * missing receiver, and to OnTriggerEvent subscribers together with this trigger's own GameObject.
 * Enabled switches the attached collider on and off.
 */
using UnityEngine;

public class TriggerObject : MonoBehaviour
{

    public GameObject Listener;

    public delegate void TriggerEvent(Collider other, GameObject trigger);

    public event TriggerEvent OnTriggerEvent;


    void OnTriggerEnter(Collider other)
    {
        if (Listener != null)
        {
            Listener.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
        }

        if (OnTriggerEvent != null)
        {
            OnTriggerEvent(other, gameObject);
        }
    }

    public bool Enabled
    {
        get
        {
            return collider.enabled;
        }

        set
        {
            collider.enabled = value;
        }
    }
}
