/*
 * A crystal pickup that borrows a visual from PLevelBuilder's pool on each enable and returns it
 * on disable. It listens to the prefab's TriggerObject, so touches on the visual reach
 * OnTriggerEnter. While the Magnet amulet is active, Update eases the visual toward the player.
 * Collecting releases the visual before broadcasting, which also stops Update.
 */
using UnityEngine;

public class PCrystal : PItem
{
	public Color GizmosColor;
	
	private Transform _playerTransform;
	
	private Vector3 _startPos;
	
	private bool _isTriggered;

	private bool _started;
	
	private GameObject _prefab;
	
	private TriggerObject _trigger;
	
	void Start ()
	{
		tag = "Crystal";
		_startPos = transform.localPosition;

		Init ();
		
		_started = true;
	}
	
	void OnEnable ()
	{
		if (!_started) {
			return;
		}
		Init ();
	}
	
	void Init ()
	{
		_prefab = Singleton<PLevelBuilder>.Instance.GetCrystalFromThePool ();
		if (_prefab != null) {
			_prefab.SetActive (true);
			_prefab.transform.parent = transform;
			_prefab.transform.localPosition = Vector3.zero;
			_prefab.transform.localRotation = Quaternion.identity;
			_trigger = _prefab.GetComponent<TriggerObject>();
			// Added here and removed in OnDisable, so each enable and disable pair adds and
			// removes exactly one handler.
			_trigger.OnTriggerEvent += OnTriggerEvent;
		}
		_isTriggered = false;
	}

	void OnTriggerEvent (Collider other, GameObject trigger)
	{		
		OnTriggerEnter(other);
	}
	
	void OnDisable ()
	{
		if (_prefab != null) {
			_prefab.SetActive (false);
			_prefab = null;
			_trigger.OnTriggerEvent -= OnTriggerEvent;
			_trigger = null;
		}
	}
	
	/// <summary>
	/// When the pool returned no prefab, _prefab is null and there is nothing to pull.
	/// </summary>
	void Update ()
	{
		if (_isTriggered || _prefab == null)
			return;
		if (AmuletManager.IsMagnet) {
			if (_playerTransform == null && PlayerController.instance != null) {
				_playerTransform = PlayerController.instance.transform;
			}
			if (_playerTransform != null) {
				if (_playerTransform.position.z > _prefab.transform.position.z)
					return; // не притягиваем если игрок за стеной
			}
			// Distance is measured from this object, not from the drifting visual. Each frame
			// covers deltaTime times 10 of the remaining gap, about a sixth at 60 frames per
			// second, toward a point one unit above the player.
			if (_playerTransform != null && Vector3.Distance (_playerTransform.position, transform.position) < 10) {
				_prefab.transform.position = Vector3.Lerp (_prefab.transform.position, _playerTransform.position + Vector3.up, Time.deltaTime * 10f);
			}				
		}
	}
	
	void OnTriggerEnter (Collider other)
	{		
		if (other.tag == "Player" && !_isTriggered) {
			OnDisable();
			Messenger.Broadcast ("GameGotCrystal");
			_isTriggered = true;
		}
	}
}
