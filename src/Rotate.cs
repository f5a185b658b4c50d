/*
 * Spins this object about its local z axis at RotateSpeed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float RotateSpeed = 10;

    void Update ()
    {
        transform.Rotate(Vector3.forward * RotateSpeed * Time.deltaTime);
    }
}
