/*
 * Moves the Vico model as the gap to the player closes, and bites once toward the player's side
 * when under 10 ahead. Its jaws and back triggers come from VicoPrefab. Init subscribes both and
 * OnDisable unsubscribes them, keeping one subscription per activation. The back reports an
 * "ObstacleBump" itself, while the jaws pass contacts to the base trigger handler.
 */
using UnityEngine;

/// <summary>
/// Вико - одиночный динозавр
/// </summary>
public class Vico : DinoObstacle
{
    public Animator _animator;
    public SphereCollider _collider;
    private bool _runAway;
	/// <summary>
	/// Set by the first bite and cleared only by Init, so there is one bite per activation.
	/// </summary>
	private bool _biteInProgress;
	public static float MoveLength = 75f; // Расстояние, на которое можно смещать модель по координате z
	private bool _biteLeft = true;
	private bool _hitted;
	private VicoPrefab _prefab;
	private bool _started;

	protected override void Start()
	{
		base.Start();
		_started = true;
		Init();
	}

	// Called every time dino is activated
	protected override void OnEnable()
	{
		base.OnEnable();
		// The first activation happens before Start, which does the first Init.
		if (!_started)
			return;
		Init();
	}

	private void Init()
	{
        _prefab = _go.GetComponent<VicoPrefab>();
        if (_prefab != null)
        {
            _animator = _prefab.Animator;
			_prefab.OnJawsTriggerEvent += OnJawsTriggerEvent;
			_prefab.OnBackTriggerEvent += OnBackTriggerEvent;
        }
        else
        {
            Debug.LogException(new System.Exception(name + ": компонент VicoPrefab не найден."));
        }
		_biteInProgress = false;
		_hitted = false;
	}

	protected override void OnDisable()
	{
		if (_prefab != null)
		{
            _animator = null;
			_prefab.OnJawsTriggerEvent -= OnJawsTriggerEvent;
			_prefab.OnBackTriggerEvent -= OnBackTriggerEvent;
			_prefab = null;
		}
		base.OnDisable();
	}

	private void OnBackTriggerEvent(Collider other)
	{
	    if (other.tag == "Player" && !_hitted)
	    {
	    	_hitted = true;
	    	// Recude player's lifes
            Messenger.Broadcast<PObstacleType>("ObstacleBump", PObstacleType.V2);	    	
	    }
	}

	private void OnJawsTriggerEvent(Collider other)
	{
		// The jaws and the back share _hitted, so at most one player bump counts per activation.
		if (_hitted)
			return;
		// A non-player contact leaves _hitted false and is still forwarded.
		_hitted = other.tag == "Player";
		OnTriggerEnter(other);
	}

	private void Bite()
	{
		if (_biteInProgress)
			return;
		_biteInProgress = true;
	    // Bites left when the player is left of Vico in world x.
	    _biteLeft = PlayerController.instance.transform.position.x < transform.position.x;
        _animator.SetTrigger(_biteLeft ? "BiteLeft" : "BiteRight");
	}

	private void Update()
	{
	    float zDist = transform.position.z - PlayerController.instance.transform.position.z;
        // The gap is capped at 150, then mapped from 0..150 into 0..MoveLength. The result moves
        // the model back along local z, so beyond 150 the offset stops growing.
        if (zDist > 150f)
            zDist = 150f;
	    float delta = zDist.Remap(0, 150f, 0, MoveLength);
	    _go.transform.localPosition = new Vector3(0f, 0f, -delta);
		if (zDist > 0f && zDist < 10f)
		{
			Bite();
		}
	}

}
