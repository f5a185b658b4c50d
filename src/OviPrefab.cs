/*
 * Hooks both eggs of this object as triggers on first enable and reports any entry through
 * OnEggTriggerEvent with the entering collider. Init finds the Animator, the egg group by its
 * nested path, and the left and right egg children. Each missing piece is logged as an exception,
 * and setup goes on with the rest.
 */
using System;
using UnityEngine;

public class OviPrefab : MonoBehaviour {

    public delegate void EggTriggerEvent(Collider other);

    public event EggTriggerEvent OnEggTriggerEvent;

    public Animator Animator;

    /// <summary>
    /// Set before setup starts, so later enables skip adding duplicate TriggerObjects.
    /// </summary>
    private bool _inited;
    public Transform Egg;
    public GameObject LeftEgg;
    public GameObject RightEgg;
    public AudioSource AudioSource;

    void OnEnable() {
        if (!_inited) {
            Init();
        }
    }

    void Init() {
        _inited = true;
        Animator = transform.GetComponentInChildren<Animator>();

        Egg = transform.FindChild("ovi/egg_grp");
        if (Egg == null) {
            Debug.LogException(new Exception(name + ": Egg не найден."));
        }

        // A missing child leaves the egg null, so the check below logs it.
        var child = transform.FindChild("left_egg");
        LeftEgg = child != null ? child.gameObject : null;
        if (LeftEgg != null) {
            LeftEgg.AddComponent<TriggerObject>().OnTriggerEvent += OnTriggerEvent;
        } else {
            Debug.LogException(new Exception(name + ": LeftEgg не найден."));
        }

        child = transform.FindChild("right_egg");
        RightEgg = child != null ? child.gameObject : null;
        if (RightEgg != null) {
            RightEgg.AddComponent<TriggerObject>().OnTriggerEvent += OnTriggerEvent;
        } else {
            Debug.LogException(new Exception(name + ": RightEgg не найден."));
        }
    }

    /// <summary>
    /// Both eggs share this handler and no tag is checked, so any collider raises the event.
    /// </summary>
    void OnTriggerEvent(Collider other,GameObject trigger) {
        if (OnEggTriggerEvent != null) {
            OnEggTriggerEvent(other);
        }
    }
}
