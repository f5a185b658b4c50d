/*
 * Runs the game's state machine through Home, a three-second Prepare countdown, optional Training
 * with pauses that wait for the taught move, Run, pauses, Continue and GameOver. Each change goes
 * through the State setter, which broadcasts "ChangeState" over Messenger. The private state*
 * methods carry out each transition, choosing their side effects by the state being left.
 * Messenger events from obstacles, falls and crystals drive deaths and scoring. Update adds
 * distance during Run, and FixedUpdate raises the time scale in tiers as that distance grows.
 * Awake must create the player container before Start enters Home, because stateHome deactivates
 * it.
 */
using UnityEngine;
using System.Collections;

public class GameController : Singleton<GameController>
{
	public enum GameState
	{
		Prepare,
		Training,
		Run,
		RunPause,
		TrainingPause,
		Continue,
		GameOver,
		Home
	}

    /// <summary>
    /// When the countdown ends, this flag selects Training over Run; stateRun clears it on leaving
    /// training.
    /// </summary>
    public bool IsTraining;
	public bool IsPrepare;

	private PlayerController PlayerController;

	private bool IsMagnet;

	public float StartSpeed = 10f;
	public float SpeedMultiplier = 1f;

	public float PrepareTime = 3f;
	
	/// <summary>
	/// Last swipe from the gesture handler. Update reads it during a training pause, and it is
	/// cleared when a pause starts or is passed.
	/// </summary>
	private Vector2 _swipeDirection = Vector2.zero;
	/// <summary>
	/// The single direction that ends the current training pause.
	/// </summary>
	private ControlType _desiredControl;
	private bool _checkUserInput;
	private bool IsPlayerInvincible;
	/// <summary>
	/// _speedFactor follows the current Time.timeScale while a tween runs; _targetSpeedFactor is
	/// the last tier requested.
	/// </summary>
	private float _speedFactor = 1f;
	private float _targetSpeedFactor = 1f;
	
	public Transform CurveMaterialsController;
	public Transform PlayerContainer;
	public Transform Horizon;
	public Camera HomeCamera;
	/// <summary>
	/// Countdown value 3, 2, 1, set by StartGame and read through PrepareTimeLast.
	/// </summary>
	private int _prepareTimeLast;
	private GameState _state;
	private GameObject _playerContainerGO;

	private void Awake()
	{
        // The Gesture prefab is optional; if Resources has none, nothing is created.
        var prefab = Resources.Load("Gesture");
        if (prefab != null)
        { 
            Instantiate(prefab);
        }
		// The player container is placed under this object at local z 6. The cached
		// PlayerController and container GameObject are used by the state methods, starting with
		// stateHome in Start.
		var playerContainer = Instantiate(PlayerContainer) as Transform;
		if (playerContainer != null)
		{
            playerContainer.parent = transform;
            playerContainer.localPosition = new Vector3(0f, 0f, 6f);

			PlayerController = playerContainer.GetComponentInChildren<PlayerController>();
			_playerContainerGO = playerContainer.gameObject;
		}
	}

	private void Start()
	{
		var controller = Instantiate(CurveMaterialsController) as Transform;
		controller.parent = transform;

		// The horizon is made a child and placed at local x -2000.
		var horizon = Instantiate(Horizon) as Transform;
		horizon.parent = transform;
		horizon.localPosition = new Vector3(-2000f, 0f, 0f);

		// Listeners and LocationsManager are set up before the UI scene is added and Home is
		// entered.
		AddListeners();

		GetComponent<LocationsManager>().Init();

		Application.LoadLevelAdditive(Scenes.GameUI.ToString());

		stateHome();
	}

	/// <summary>
	/// Loads the "Game UI" scene asynchronously, then initialises LocationsManager and goes
	/// straight to Prepare.
	/// </summary>
	System.Collections.IEnumerator LoadGameUI()
	{
		AsyncOperation async = Application.LoadLevelAdditiveAsync("Game UI");
		yield return async;
		GetComponent<LocationsManager>().Init();
		statePrepare();
	}

	private void AddListeners()
	{
		Messenger.AddListener<ObstacleType>("ObstacleBump", OnObstacleBump);
        Messenger.AddListener<Vector3>("FellIntoTheRiver", OnFellIntoTheRiver);
        Messenger.AddListener("FellIntoTheHole", OnFellIntoTheHole);
        Messenger.AddListener("GameGotCrystal", OnGotCrystal);
        Messenger.AddListener<int>("GameGotAmulet", GameGotAmulet);

        Messenger.AddListener<int>("TrainPartStart", OnTrainPartStart);
        Messenger.AddListener("TrainComplete", OnTrainComplete);
        Messenger.AddListener<int>("AmuletEffectExpired", OnAmuletEffectExpired);
        Messenger.AddListener("PlatformsReady", OnPlatformsReady);
	}

    private void OnPlatformsReady()
    {

    }

    private void OnTrainComplete()
    {
        stateRun();
    }

	/// <summary>
	/// Returns StartSpeed. The speed-up comes from Time.timeScale, which scales Time.deltaTime in
	/// Update.
	/// </summary>
	public float CurrentSpeed
	{
		get { return StartSpeed*1f; }
	}

	private void OnSwipe(SwipeInfo sw)
	{
		_swipeDirection = sw.direction;
	}

	/// <summary>
	/// Stops the runner at each lesson below Complete and waits in TrainingPause for the matching
	/// move; TakeBirds passes without a pause. Example: GoLeft sets _desiredControl to Left, so
	/// only a left arrow or a leftward swipe resumes.
	/// </summary>
	private void OnTrainPartStart(int partIndex)
	{
		if (partIndex == (int)TrainingState.TakeBirds)
			return;

		if (partIndex < (int)TrainingState.Complete)
		{
			PlayerController.Pause();
			_checkUserInput = true;
			_swipeDirection = Vector2.zero;
			stateTrainingPause();
			switch ((TrainingState)partIndex)
			{
				case TrainingState.GoRight:
				_desiredControl = ControlType.Right;
				break;
			case TrainingState.GoLeft:
				_desiredControl = ControlType.Left;
				break;
			case TrainingState.Jump:
				_desiredControl = ControlType.Up;
				break;
			case TrainingState.Roll:
				_desiredControl = ControlType.Down;
				break;
			}
		}
	}

	public int PrepareTimeLast
	{
		get { return _prepareTimeLast; }
	}

    /// <summary>
    /// Sets _prepareTimeLast to 3, 2 and 1, one second apart. It then broadcasts "Start" and enters
    /// Training or Run according to IsTraining.
    /// </summary>
    IEnumerator StartGame(float delay)
	{
		_prepareTimeLast = 3;
		yield return new WaitForSeconds(1f);
		_prepareTimeLast = 2;
		yield return new WaitForSeconds(1f);
		_prepareTimeLast = 1;
		yield return new WaitForSeconds(1f);
        Messenger.Broadcast("Start");
	    if (IsTraining)
        {
	        stateTraining();
        }
	    else
        { 
	        stateRun();
        }
	}

	/// <summary>
	/// Falls broadcast PlayerDied at once but enter Continue one second later. Invoke finds
	/// stateContinue by its name, so renaming that method breaks this.
	/// </summary>
	private void OnFellIntoTheHole()
	{
		PlayerController.Fall();
        Messenger.Broadcast("PlayerDied");
        Invoke("stateContinue", 1f);
	}

	private void OnFellIntoTheRiver(Vector3 pos)
	{
		PlayerController.Drown(pos);
        Messenger.Broadcast("PlayerDied");
        Invoke("stateContinue", 1f);
	}

	/// <summary>
	/// Checks run in order. A ghost flag ignores the bump, a Keeper amulet absorbs exactly one bump
	/// and is used up, and Invincibility ignores it. Otherwise the death animation is chosen by
	/// obstacle type (Stone plays "hit_bottom", any unlisted type plays "hit_both"), and Continue
	/// is entered at once.
	/// </summary>
	private void OnObstacleBump(ObstacleType obstacleType)
	{
		if (IsPlayerInvincible)
			return;

		if (AmuletManager.IsKeeper)
		{
			AmuletManager.IsKeeper = false;
			return;
		}

		if (AmuletManager.IsInvincibility)
			return;


		switch (obstacleType)
		{
		case ObstacleType.XLargeDinosaur:
			PlayerController.Die("hit_top_camera");
			break;
		case ObstacleType.LayingTree:
			PlayerController.Die("hit_top");
			break;
		case ObstacleType.Stone:
		case ObstacleType.LargeDinosaur:
			PlayerController.Die("hit_bottom");
			break;
		default:
			PlayerController.Die("hit_both");
			break;
		}
        Messenger.Broadcast("PlayerDied");
        stateContinue();
	}

	private void GameGotAmulet(int type)
    {
	}

    private void OnAmuletEffectExpired(int type)
    {
    }

    private void OnGotCrystal()
    {
        CurrentGame.CrystalsCollected++;
    }

	/// <summary>
	/// Acts only in Training or Run; in any other state it does nothing.
	/// </summary>
	public void Pause()
	{
		switch (State)
		{
			case GameState.Training:
				stateTrainingPause();
				break;
			case GameState.Run:
				stateRunPause();
				break;
		}
	}

	public void Resume()
	{
		// The player is resumed and "Resume" is broadcast in every state, but the state changes
		// only from TrainingPause or RunPause.
		PlayerController.Resume();
        Messenger.Broadcast("Resume");
		switch (State)
		{
			case GameState.TrainingPause:
				stateTraining();
				break;
			case GameState.RunPause:
				stateRun();
				break;
		}
	}

    public void GameOver()
    {
        stateGameOver();  
    }

	private void Update()
	{
        if (State == GameState.Home)
        {
            // In the editor, Return on the home screen starts a game through Run, which enters
            // Prepare.
            if (Application.isEditor && Input.GetKeyDown(KeyCode.Return))
                Run();
        }

		if (State == GameState.Run)
		{
			// Time.deltaTime follows Time.timeScale, so higher tiers add distance faster. With
			// StartSpeed 10 and a time scale of 1.5, distance grows by 15 per real second.
			CurrentGame.Distance += CurrentSpeed*Time.deltaTime;
		}

	    if (State == GameState.TrainingPause && _checkUserInput)
	    {
	        // Only the taught direction counts, by arrow key or by a swipe over 100 along its
	        // axis. With Left desired, a swipe of (-150, 20) passes, while a right swipe leaves
	        // the pause in place.
	        var left = (Input.GetKeyDown(KeyCode.LeftArrow) || _swipeDirection.x < -100f) &&
                       _desiredControl == ControlType.Left;

	        var right = (Input.GetKeyDown(KeyCode.RightArrow) || _swipeDirection.x > 100f) &&
                       _desiredControl == ControlType.Right;

            var up = (Input.GetKeyDown(KeyCode.UpArrow) || _swipeDirection.y > 100f) &&
                       _desiredControl == ControlType.Up;

            var down = (Input.GetKeyDown(KeyCode.DownArrow) || _swipeDirection.y < -100f) &&
                       _desiredControl == ControlType.Down;

            if (left || right || up || down)
	        {
	            PlayerController.Resume();
	            // Clearing the check and the swipe means the next pause starts with no stale
	            // input.
	            _checkUserInput = false;
                _swipeDirection = Vector2.zero;
	            stateTraining();
	        }
	    }

        // Every state except Run and Training zeroes SpeedMultiplier; only the GameOver branch of
        // statePrepare sets it back to 1.
        if (State != GameState.Run && State != GameState.Training)
            SpeedMultiplier = 0f;
	}

	/// <summary>
	/// iTween calls this by name on each tween step. Storing the value in _speedFactor lets the
	/// next tween start from the current scale.
	/// </summary>
	private void UpdateTimeScale(float value)
	{
		Time.timeScale = value;
		_speedFactor = value;
	}

	private void SetTargetSpeedFactor(float value)
	{
		_targetSpeedFactor = value;
		// Time.timeScale is tweened to the target over 3 s using iTween's onupdate, from the
		// _speedFactor that each update keeps.
		iTween.ValueTo(gameObject, iTween.Hash("from", _speedFactor, "to", _targetSpeedFactor, "time", 3, "onupdate", "UpdateTimeScale", "onupdatetarget", gameObject));
	}

	private void FixedUpdate()
	{
		float distance = CurrentGame.Distance;
		// The speed tiers rise, checked by _targetSpeedFactor comparisons: 1.25 past 500, 1.5 past
		// 2000, 1.75 past 3000, and 2 past 4000. A new run drops back to 1 within its first 50, and
		// nothing between 50 and 500 changes it.
		if (distance > 0f && distance <= 50f && _targetSpeedFactor > 1f)
		{
			SetTargetSpeedFactor(1f);
		}
		// The guards on _targetSpeedFactor start each tween once. At distance 2500 with target
		// 1.25, the tween to 1.5 starts; later steps see target 1.5 and do nothing. The else chain
		// picks at most one tier per step.
		if (distance > 500f && distance <= 2000f && _targetSpeedFactor < 1.25f)
		{
			SetTargetSpeedFactor(1.25f);
		}
		else
		if (distance > 2000f && distance <= 3000f && _targetSpeedFactor < 1.5f)
		{
			SetTargetSpeedFactor(1.5f);
		}
		else
		if (distance > 3000f && distance <= 4000f && _targetSpeedFactor < 1.75f)
		{
			SetTargetSpeedFactor(1.75f);
		}
		else
		if (distance > 4000f && _targetSpeedFactor < 2f)
		{
			SetTargetSpeedFactor(2f);
		}
	}

    public void ExitToMenu()
    {
    }

	public void OpenSetings()
	{

	}

    public void Restart()
    {
        // Broadcasts "Restart" and clears the game before entering Prepare.
        Messenger.Broadcast("Restart");
        CurrentGame.Reset();
        statePrepare();
    }

	public void Continue()
	{
		// The player returns to a safe point, and Prepare runs while State is still Continue, so
		// statePrepare takes its Continue branch.
		Singleton<LocationsManager>.Instance.MoveToSafePoint();
		statePrepare();
	}

    /// <summary>
    /// Clears the flag that makes OnObstacleBump ignore bumps.
    /// </summary>
    private void PlayerNotGhost()
    {
        print("PlayerNotGhost");
        IsPlayerInvincible = false;
    }

    [ContextMenu("Set Home")]
    public void Home()
    {
        stateHome();
    }

    [ContextMenu("Set Run")]
    public void Run()
    {
        statePrepare();
    }

	public GameState State
	{
        get { return _state; }
		// Broadcasts "ChangeState" on every assignment, even when the value is unchanged.
		set
		{
            _state = value;
            Messenger.Broadcast<GameState>("ChangeState", _state);
		}
	}

    private void stateHome()
    {
        // Hides the player container and switches to the home camera.
        _playerContainerGO.SetActive(false);
        HomeCamera.enabled = true;
        State = GameState.Home;
    }

    private void statePrepare()
    {
        // "Prepare" carries PrepareTime - 1, which is 2 with the default 3. The countdown
        // coroutine starts before State becomes Prepare, but it yields at its first wait, so
        // listeners see Prepare before it continues. The switch reads the state being left: Home
        // swaps the home camera for the player, and Continue or GameOver restart the player.
        Messenger.Broadcast("Prepare", PrepareTime-1);
        StartCoroutine(StartGame(PrepareTime));
        switch (State)
        { 
            case GameState.Home:
                HomeCamera.enabled = false;
                _playerContainerGO.SetActive(true);
                break;
            case GameState.Continue:
                PlayerController.Restart();
                break;
            case GameState.GameOver:
                PlayerController.Restart();
                SpeedMultiplier = 1f;
                Messenger.Broadcast("Restart");
                break;
        }
        // A continue keeps the distance and crystals of the run, to be credited at game over.
        if (State != GameState.Continue)
            CurrentGame.Reset();
        State = GameState.Prepare;
    }

	private void stateTraining()
	{
		// Swipes are subscribed only on entering from outside the training pause, so resuming does
		// not add the handler twice; one left from a training that died and continued goes first.
		if (State != GameState.TrainingPause)
		{
			Gesture.onSwipeE -= OnSwipe;
			Gesture.onSwipeE += OnSwipe;
		}
		PlayerController.Run(true);
		State = GameState.Training;
	}

    /// <summary>
    /// Leaving Training ends the tutorial. It clears the flag, the swipe handler and the expected
    /// move, and resets the game so training distance and crystals don't count. A source state
    /// other than Training, Prepare or RunPause is logged as an error, yet the run still starts.
    /// </summary>
    private void stateRun()
    {
        switch (State)
        { 
            case GameState.Training:
                IsTraining = false;
                Gesture.onSwipeE -= OnSwipe;
                _desiredControl = ControlType.None;
                _checkUserInput = false;
                PlayerController.Run();
                CurrentGame.Reset();
                break;
			case GameState.Prepare:
			case GameState.RunPause:
                PlayerController.Run();
                break;
            default:
                Debug.LogError("Unknown transition from " + State + " state to Run State");
                break;
        }
        Singleton<LocationsManager>.Instance.Run();
        State = GameState.Run;
    }

    private void stateContinue()
    {
        State = GameState.Continue;
    }

	private void stateGameOver()
	{
        Messenger.Broadcast("GameOver");
        // Crystals are credited to the user before the GameOver state is set.
        CurrentUser.AddCrystals(CurrentGame.CrystalsCollected);
		State = GameState.GameOver;
	}

	private void stateTrainingPause()
	{
		State = GameState.TrainingPause;
	}

	private void stateRunPause()
	{
		// Pauses the player and broadcasts "RunPause" before the state changes.
		PlayerController.Pause();
        Messenger.Broadcast("RunPause");
		State = GameState.RunPause;
	}
    
}
