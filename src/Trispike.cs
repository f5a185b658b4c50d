/*
 * Keeps the Trispike obstacle Idle until the player is under 100 ahead, then runs it. In Run it
 * moves the model by the gap each frame and switches head animations as the player nears. Any
 * trigger contact sends it into RunAway, where the model backs off at game speed. Past local z
 * -20, in Run or RunAway, it becomes Inactive, a state Update no longer acts on. On each
 * reactivation after Start, Init rebinds the prefab animator and clears the hit and growl flags.
 */
using UnityEngine;

/// <summary>
/// Трёхголовый ящер
/// </summary>
public class Trispike : DinoObstacle
{
	public static float MoveLength = 50f; // Расстояние, на которое можно смещать модель по координате z

	public enum States
	{
		Idle,
		Run,
		RunAway,
		Inactive
	}
	public States State { get; set; }
	public Animator _animator;

	private static readonly int head1State = Animator.StringToHash("Base.head1");
	private static readonly int head2State = Animator.StringToHash("Base.head2");
	private static readonly int runState = Animator.StringToHash("Base.run");

	private Transform _playerTransform;
	private bool _started;
	private TrispikePrefab _prefab;
	private bool _hitted;

	private bool _growled;

	protected override void Start()
	{
		base.Start();
		Init();
        stateIdle();
		_started = true;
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
		// Each activation may growl once and bump once.
		_hitted = false;
		_growled = false;
        _prefab = _go.GetComponent<TrispikePrefab>();
        if (_prefab != null)
        {
            _animator = _prefab.Animator;
        }
        else
        {
            Debug.LogException(new System.Exception(name + ": компонент TrispikePrefab не найден."));
        }
		// Init ends in Idle, so a reused obstacle waits for the player again.
		stateIdle();
	}

	protected override void OnDisable()
	{
		_animator = null;
		_prefab = null;
		base.OnDisable();
	}

	private void Update()
	{
		if (_playerTransform == null)
			_playerTransform = PlayerController.instance.transform;

		// Gap along z from the player to this obstacle.
		var zDist = transform.position.z - _playerTransform.position.z;

		switch (State)
		{
			case States.Idle:
				if (zDist < 100f)
				{
					stateRun();
				}
				break;

			case States.RunAway:
				_go.transform.Translate(0f, 0f, -CurrentGame.MoveSpeed * Time.deltaTime);
				if (_go.transform.localPosition.z < -20f)
				{
					stateInactive();
				}
				break;

			case States.Run:
				if (_animator == null)
					return;
				// Head animations escalate. Under 25 ahead, Run goes to Head2; under 7, Head2 goes
				// to Head1. Each trigger fires only from the expected animator state.
				if (zDist < 7f && _animator.GetCurrentAnimatorStateInfo(0).nameHash == head2State)
				{
					_animator.SetTrigger("Head1");
				}
                else
                if (zDist < 25f)
                {
					if (_animator.GetCurrentAnimatorStateInfo(0).nameHash == runState)
                        _animator.SetTrigger("Head2");
                }
				if (zDist < 9f && !_growled)
				{
					_prefab.Growl();
					_growled = true;
				}
				// The model's local z is set to the gap, so once the player has passed and the gap
				// drops below -20, the obstacle turns Inactive.
				_go.transform.localPosition = new Vector3(0f, 0f, zDist);
				if (_go.transform.localPosition.z < -20f)
				{
					stateInactive();
				}
				break;

		}
	}

    protected override void OnTriggerEnter(Collider other)
    {
        // Only the first player contact reaches the base handler, but any trigger, player or not,
        // starts RunAway.
        if (other.tag == "Player" && !_hitted)
        {
            _hitted = true;
            base.OnTriggerEnter(other);
        }
		stateRunAway();
    }

	private void stateIdle()
	{
		if (_animator != null)
			_animator.SetTrigger("Idle");
        State = States.Idle;
    }

    private void stateRun()
    {
		if (_animator != null)
			_animator.SetTrigger("Run");
        State = States.Run;
	}

    private void stateRunAway()
    {
        State = States.RunAway;
    }

    private void stateInactive()
    {
		if (_animator != null)
			_animator.SetTrigger("Idle");
        State = States.Inactive;
    }


}
