/*
 * Moves the dinosaur by Speed per second in its own space while the player is within
 * ActivateDistance, until the player touches it. Awake stores the start position, and OnEnable
 * restores it and re-enables the collider, so each activation starts from the same place.
 */
using UnityEngine;

public class XLargeDinosaur : Dinosaur
{
    private Transform _playerTransform;
    public Vector3 Speed;
	protected Vector3 _startPos;
    public float ActivateDistance = 80f;

    private void Awake()
    {
        _startPos = transform.localPosition;
    }

    private void OnEnable()
    {
    	transform.localPosition = _startPos;
    	if (collider)
    		collider.enabled = true;
    }

	private void OnDrawGizmosSelected()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
	    if (other.tag == "Player")
	    {
			// Disabling the collider also stops the movement in Update, which runs only while the
			// collider is enabled.
			collider.enabled = false;
	    }
	}

    private void Update ()
    {
        if (_playerTransform == null && PlayerController.instance != null)
            _playerTransform = PlayerController.instance.transform;

        if (_playerTransform != null && collider.enabled)
        {
            var d = Vector3.Distance(transform.position, _playerTransform.position);
            if (d <  ActivateDistance)
                transform.Translate(Speed*Time.deltaTime);

        }
    }
}
