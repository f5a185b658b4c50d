using UnityEngine;

/// <summary>
/// Luci - a dinosaur that comes up the track towards the player
/// </summary>
public class Luci : DinoObstacle
{
	public static float MoveLength = 75f; // How far the model may be moved along z
	private bool _hitted;
	private LuciPrefab _prefab;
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
		if (!_started)
			return;
		Init();
	}

	private void Init()
	{
		_prefab = _go.GetComponent<LuciPrefab>();
		if (_prefab != null)
		{
			// Subscribed on every enable. OnDisable unsubscribes so the handlers do not stack.
			_prefab.OnTailTriggerEvent += OnTailTriggerEvent;
			_prefab.OnBackTriggerEvent += OnBackTriggerEvent;
		}
		else
		{
			Debug.LogException(new System.Exception(name + ": LuciPrefab component not found."));
		}
		_hitted = false;
	}

	protected override void OnDisable()
	{
		if (_prefab != null)
		{
			_prefab.OnTailTriggerEvent -= OnTailTriggerEvent;
			_prefab.OnBackTriggerEvent -= OnBackTriggerEvent;
			_prefab = null;
		}
		base.OnDisable();
	}

	private void OnBackTriggerEvent(Collider other)
	{
		// A player touching the back counts as a V2 bump, separate from the tail.
		if (other.tag == "Player" && !_hitted)
		{
			_hitted = true;
			Messenger.Broadcast<PObstacleType>("ObstacleBump", PObstacleType.V2);
		}
	}

	private void OnTailTriggerEvent(Collider other)
	{
		// The tail bumps as Luci; tail and back share _hitted, so at most one player bump counts.
		if (_hitted)
			return;
		_hitted = other.tag == "Player";
		OnTriggerEnter(other);
	}

	private void Update()
	{
		// The distance to the player, capped at 150, maps onto 0..MoveLength: the model starts
		// behind its place and comes up to it as the player nears.
		float zDist = transform.position.z - PlayerController.instance.transform.position.z;
		if (zDist > 150f)
			zDist = 150f;
		float delta = zDist.Remap(0, 150f, 0, MoveLength);
		_go.transform.localPosition = new Vector3(0f, 0f, -delta);
	}
}
