/*
 * Moves the Ovi obstacle through Run, Throw and Runaway as the player nears. The model is held
 * ahead, throws an egg to one side, then speeds off, after which its model object is deactivated.
 * Init binds the OviPrefab found on _go, with its animator, eggs and egg trigger. OnDisable drops
 * those bindings and the trigger handler, so each reactivation binds once. Player contact with the
 * body or an egg broadcasts one "ObstacleBump" per activation.
 */
using UnityEngine;

public class Ovi : DinoObstacle
{
	public enum OviStates
	{
		Run,
		Throw,
		Runaway
	}
	public OviStates State { get; set; }

	public Animator _animator;
	public int ThrowDistance=25; // Рассстояние бросания
	private bool _runAway;
	public Transform _egg;
	private bool _isLeft;
	private Transform _playerTransform;
	/// <summary>
	/// Eggs shown after a throw, one per side; the egg held before the throw is _egg.
	/// </summary>
	private GameObject _leftEgg, _rightEgg;
	public bool RandomThrow; // Случайный бросок (не важно с какой стороны персонажа)

	private static readonly int runEmptyState = Animator.StringToHash("Base.run_empty");
	private static readonly int throwRightState = Animator.StringToHash("Base.throw_right");
	private static readonly int throwLeftState = Animator.StringToHash("Base.throw_left");
	private bool _started;
	private OviPrefab _prefab;
	/// <summary>
	/// Set at the first player contact and cleared on re-enable, so an activation bumps at most
	/// once.
	/// </summary>
	private bool _hitted;
	private GameObject _oviGo;

	// Called every time dino is activated
	protected override void OnEnable()
	{
		// The first activation happens before Start, which does the first Init; later activations
		// repeat Init here.
		if (!_started)
			return;
		_hitted = false;
		Init();
		stateRun();
	}

	protected override void OnDisable()
	{
		if (_prefab != null)
		{
			_animator = null;
			_egg = null;
			_leftEgg = null;
			_rightEgg = null;
			_prefab.OnEggTriggerEvent -= OnEggTriggerEvent;
			_prefab = null;
			_oviGo = null;
		}
		base.OnDisable();
	}

    protected override void Start()
    {
        base.Start();
		Init();
		_started = true;
    	stateRun();
    }

	private void Init()
	{
	    _prefab  = _go.GetComponent<OviPrefab>();
        if (_prefab != null)
        {
            _animator = _prefab.Animator;
            _egg = _prefab.Egg;
            _prefab.AudioSource.enabled = false;
	        _oviGo = _go.transform.FindChild("ovi").gameObject;
	        _leftEgg = _prefab.LeftEgg;
			// The landed eggs are moved under this object so they stay put instead of following
			// _go, which Runaway moves away.
			_leftEgg.transform.parent = transform;
            _rightEgg = _prefab.RightEgg;
			_rightEgg.transform.parent = transform;
            _prefab.OnEggTriggerEvent += OnEggTriggerEvent;
        }
        else
        {
            Debug.LogException(new System.Exception(name + ": компонент OviPrefab не найден."));
        }
	}

	private void OnEggTriggerEvent(Collider other)
	{
		OnTriggerEnter(other);
	}

	private void Throw()
	{
	    if (RandomThrow)
	    {
            // Integer Random.Range excludes 10, so 5 of the values 0 to 9 pick left, an even
            // chance.
            _isLeft = Random.Range(0, 10) > 4;
	    }
	    else
        {
            // Otherwise the throw goes left when the player is left of this obstacle in world x.
            _isLeft = PlayerController.instance.transform.position.x < transform.position.x;
	    }
        _animator.SetTrigger(_isLeft ? "throw_left" : "throw_right");
	}

	private void Update()
	{
        if (_playerTransform == null)
            _playerTransform = PlayerController.instance.transform;


	    // How far ahead of the player this obstacle is along z.
	    float zDist = transform.position.z - _playerTransform.position.z;

        switch (State)
        {
            case OviStates.Run:
                // More than 50 ahead, the model sits at y -5 with sound off; within 50 it rises to
                // y 0 and plays. The throw starts once the clamped gap is between 0 and 20.
                var y = zDist <= 50f ? 0 : -5;
                _prefab.AudioSource.enabled = zDist <= 50f;
		        zDist = Mathf.Clamp(zDist, 0f, 50f);
                _go.transform.localPosition = new Vector3(0f, y, -zDist.Remap(50f, 20f, 50f, 0f));
                if (zDist > 0f && zDist < 20f)
			    {
                    stateThrow();
			    }
			break;
			case OviStates.Throw:
			// The throw ends at 90% of either throw animation; any other animator state keeps it
			// waiting.
			var animState = _animator.GetCurrentAnimatorStateInfo(0);
		    if (animState.nameHash == throwRightState || animState.nameHash == throwLeftState)
		    {
		        if (animState.normalizedTime >= 0.9f)
					stateRunaway();
			}
		    break;
			case OviStates.Runaway:
				// Moves at four times the platform speed until local z passes 110, then only the
				// model object is deactivated.
				_go.transform.Translate(0f, 0f, Singleton<PPlatformController>.Instance.MoveSpeed*4f*Time.deltaTime);
				if (_go.transform.localPosition.z > 110f)
				{
					stateInactive();
				}
				break;
        }
	}

	protected override void OnTriggerEnter(Collider other)
	{
	    // Egg trigger contacts also arrive here through OnEggTriggerEvent.
	    if (other.tag == "Player" && !_hitted)
	    {
	    	_hitted = true;
	    	// Recude player's lifes
            Messenger.Broadcast<PObstacleType>("ObstacleBump", PObstacleType.Point);	    	
	    }
	}

    private void stateRun()
    {
	    _go.SetActive(true);
    	_animator.SetTrigger("run");
		_egg.gameObject.SetActive(true);
		_leftEgg.SetActive(false);
		_rightEgg.SetActive(false);
		_go.transform.transform.localPosition = Vector3.zero;
        State = OviStates.Run;
    }

    private void stateThrow()
    {
        // Broadcasts CatchOvi, then Throw fires the side animation.
        Messenger.Broadcast(PlayerActions.CatchOvi);
        var playerPos = transform.localPosition;
        if (playerPos.x > 1f)
        {
            _isLeft = true;
        }
        else if (playerPos.x < -1f)
        {
            _isLeft = false;
        }
        else
        {
            _isLeft = Random.Range(0, 10) > 5;
        }
        Throw();
        State = OviStates.Throw;
    }

    private void stateRunaway()
    {
		// Swaps the held egg for the landed egg on the thrown side.
		_egg.gameObject.SetActive(false);
		if (_isLeft)
			_leftEgg.gameObject.SetActive(true);
		else
			_rightEgg.gameObject.SetActive(true);
        State = OviStates.Runaway;
    }

    private void stateInactive()
    {
        _go.transform.gameObject.SetActive(false);
    }
}
