using UnityEngine;

public class HomeCamera : Singleton<HomeCamera> {

    private Quaternion _initRotation;

    public float MaxAngle = 15.0f;

    public float Speed = 15.0f;

    private float _angle = 0.0f;

    private void Awake()
    {
        _initRotation = this.transform.localRotation;
    }
	
	void Update ()
    {
        // Device tilt along x scaled by MaxAngle gives the target yaw, so x = 0.5 with MaxAngle 15
        // aims at 7.5 degrees and the current angle eases toward it frame by frame.
        _angle = Mathf.Lerp(_angle, Input.acceleration.x * MaxAngle, Time.deltaTime);

        Quaternion rotation = this.transform.localRotation;

        // Only the y angle changes each frame; the current pitch and roll are kept.
        this.transform.localRotation = Quaternion.Euler(rotation.eulerAngles.x, _angle, rotation.eulerAngles.z);
    }
}
