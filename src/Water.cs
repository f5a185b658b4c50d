/*
 * Advances a time value for the renderer's shared material, so the change reaches every renderer
 * that uses that material.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    public static float Speed = 0.05f;

    Material _material;
    float _timeValue;

    // Use this for initialization
    void Awake()
    {
        Destroy(this);
        _material = renderer.sharedMaterial;
    }

    void FixedUpdate()
    {
        _timeValue += Time.fixedDeltaTime * Speed;
        // Only the fractional part is passed, so the shader sees a value that repeats from 0 up to
        // below 1.
        _material.SetFloat("_TimeValue", _timeValue % 1f);
    }
}
