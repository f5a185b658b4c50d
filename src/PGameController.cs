using System;
using UnityEngine;
using System.Collections;

public class PGameController : Singleton<PGameController>
{
    public enum GameState
    {
        Prepare,  //подготовка к игре (обратный отсчёт)
        TrainingRun,  //тренировочный прогон начинается
        Run,  // игра
        RunPause,  // пауза
        TrainingPause,  //тренировочное зависание на месте
        Continue,  // игрок продолжает играть (восстановление на краю ямы)
        GameOver,  // игра окончина
        Home,   // главное меню
        Freezed  //Игра на паузе и самурай тоже. Тут уже значительно больше делать ничего не нужно как возобновить бег, так как второй случай выполняется при переходе на игру
    }

    private PlayerController PlayerController;		//скрипт игрока
    public Transform CurveMaterialsController;		//контроллер, который будет регулировать кривизну горизонта, через для материалов
    public Transform PlayerContainer;				//Префаб контенера для игрока
    public Transform Horizon;						//Префаб горизонта
    public Camera HomeCamera;

    //переменная подготовки игры (сколько будет идти обратный отсчет до смены состояния игры, в дального обратного отсчета)
    public float PrepareTime = 3;
    //использовать кривизну уровня
    public bool CurveMode = true;

    private PPlatformController _platformController;	// скрипт контроллера платформ (тупо ихконтроллер)
    private GameObject _cameraContainer;				//Камера, которая летает за игроком
    private Camera _playerCamera;						//игровая камера (она же имеет другие настройки, в отличие от камеры меню

    private bool _bumped;
    public bool InivinvicleMode;
    private int _prepareTimeLast;						//сколько секунд осталось до старта
    private GameState _state;							//текущее состояние игры
    private TipType _wantTypeAction;					//завернул осейчас игрок на уровень с подсказкой
    private readonly PObstacleType[] _holeTypes = new PObstacleType[] { PObstacleType.Hole, PObstacleType.L12, PObstacleType.L13, PObstacleType.L23 }; //Типы дырок, в которые ты можешь попасть
    private int _lastMovieIndex = -1;									//Последили видео, которое воспроизводил игрок

    private void Awake()
    {
        //Создание жеста
        var gesture = Resources.Load("Gesture");
        if (gesture != null)
            Instantiate(gesture);

        //Создание игрока
        CreatePlayerContainer();

        //составка необходимых слушателей:
        //игрок напортачил и упал в дыру
        Messenger.AddListener<PObstacleType>("ObstacleBump", OnObstacleBump);
        //игрок получил монетку
        Messenger.AddListener("GameGotCrystal", OnGotCrystal);
        //Начал действовать амулет
        Messenger.AddListener<AmuletType>("GameGotAmulet", OnGameGotAmulet);
        // Закончил действовать амулет
        Messenger.AddListener<AmuletType>("AmuletEffectExpired", AmuletEffectExpired);
        //рассказала добралась до триггеров в которых роется подсказка игроку
        Messenger.AddListener<TipType>(GameEvents.OnTipTrigger, OnTipTrigger);
    }

    private void Start()
    {
        //создание экземпляра кривизны мира
        var curveContainer = Instantiate(CurveMaterialsController) as Transform;
        if (curveContainer != null)
        {
            curveContainer.parent = transform;
            curveContainer.localPosition = Vector3.zero;
            curveContainer.GetComponent<CurveMaterialsController>().BendRuntime = CurveMode;
        }
        var horizonContainer = Instantiate(Horizon) as Transform;
        if (horizonContainer != null)
        {
            horizonContainer.parent = transform;
            horizonContainer.localPosition = new Vector3(-2000, 0, 0);
        }
        //загрузка сцены интерфейса
        Application.LoadLevelAdditive(Scenes.GameUI.ToString());

        stateHome();
        if (Application.isEditor && Application.loadedLevelName != "Game")
        {
            Invoke(new System.Action(statePrepare).Method.Name, 1f);
        }
    }




    private void CreatePlayerContainer()
    {
        var container = Instantiate(PlayerContainer) as Transform;
        if (container != null)
        {
            container.parent = transform;
            container.localPosition = new Vector3(0, 0, 6);
            PlayerController = container.GetComponentInChildren<PlayerController>();
            _playerCamera = PlayerController.PlayerCamera.GetComponent<Camera>();
            _cameraContainer = container.FindChild("Camera Container").gameObject;
        }
        _platformController = GetComponent<PPlatformController>();
    }

    #region EventListeners
    // игрок получил амулет
    private void OnGameGotAmulet(AmuletType amuletType)
    {
        Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.ItemSounds.SelectionAmulet);
        switch (amuletType)
        {
            case AmuletType.Keeper:
                global::PlayerController.instance.OwlState(true);
                break;
            case AmuletType.Invincibility:
                global::PlayerController.instance.ShieldState(true);
                break;
        }

    }

    // амулет перестал действовать
    private void AmuletEffectExpired(AmuletType amuletType)
    {
        Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.ItemSounds.EndOfTheAmulet);
        switch (amuletType)
        {
            case AmuletType.Keeper:
                global::PlayerController.instance.OwlState(false);
                break;
            case AmuletType.Invincibility:
                global::PlayerController.instance.ShieldState(false);
                break;
        }
    }

    // игрок пробил препятствие
    private void OnObstacleBump(PObstacleType type)
    {
        if (InivinvicleMode)
        {
            return;
        }
        print("IsKeeper: " + AmuletManager.IsKeeper);
        print("IsInvincibility: " + AmuletManager.IsInvincibility);
        if (AmuletManager.IsInvincibility && Array.IndexOf(_holeTypes, type) == -1)
        {
           return;
        }
        if (AmuletManager.IsKeeper)
        {
            AmuletManager.IsKeeper = false;
            return;
        }
        print("OnObstacleBump: " + type);
        if (_bumped)
        {
            return;
        }
        _bumped = true;
        switch (type)
        {
            case PObstacleType.Hole:
            case PObstacleType.L12:
            case PObstacleType.L13:
            case PObstacleType.L23:
            case PObstacleType.Gate:
                PlayerController.Die(CurrentGame.CurrentLocationType == PLocationType.Canyon ? "fall" : "drown");
                if (CurrentGame.CurrentLocationType != PLocationType.Canyon)
                {
                    Messenger.Broadcast(PlayerActions.Drawn);
                }
                break;
            case PObstacleType.Point:
            case PObstacleType.HB:
                PlayerController.Die("hit_bottom");
                Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.CharacterSounds.HitObstacle);
                break;
            case PObstacleType.Luci:
                Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.CharacterSounds.ImpactAndDinosaurAndCharacter);
                PlayerController.Die("hit_bottom");
                break;
            case PObstacleType.HM:
            case PObstacleType.Vico:
                Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.CharacterSounds.ImpactAndDinosaurAndCharacter);
                PlayerController.Die("hit_top");
                break;
            case PObstacleType.V12:
            case PObstacleType.V2:
            case PObstacleType.V23:
                Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.CharacterSounds.HitObstacle);
                PlayerController.Die("hit_both");
                break;
            case PObstacleType.Trispike:
                Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.CharacterSounds.KickAboutTrispayka);
                PlayerController.Die("hit_top_camera");
                Messenger.Broadcast(PlayerActions.BumpTrispike);
                break;
        }
        Messenger.Broadcast("PlayerDied");
        stateContinue();
    }

    // игрок получил кристалик (дубликат статиса количества кристаликов, но это лучше чем каждую модельку кристаликаа запрашивать не менее 100 раз в секунду от текущей сцены
    private void OnGotCrystal()
    {
        Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.ItemSounds.SelectionOfCrystal);

        Messenger.Broadcast(AmuletManager.IsMagnet ? PlayerActions.GotCrystalWithMagnet : PlayerActions.GotCrystal);
        if (AmuletManager.IsScore2X)
        {
            CurrentGame.CrystalsCollected += 2;
        }
        else
        {
            CurrentGame.CrystalsCollected++;
        }
    }
    #endregion

    #region Public
    //продолжить игру
    public void Continue()
    {
        statePrepare();
    }

    //вернуться в главное меню
    [ContextMenu("Set Home")]
    public void Home()
    {
        stateHome();
    }


    //вернуть игру с главного меню
    [ContextMenu("Set Run")]
    public void Run()
    {
        statePrepare();
    }

    //Игра у нее свернута, а если вернулась - продолжить
    private void OnApplicationPause(bool paused)
    {
		if (paused)
		{
			if (State == GameState.TrainingRun)
			{
				stateFreeze();
			}
			else if (State == GameState.Run)
			{
				stateRunPause();
			}
		}
		else if (State == GameState.Freezed)
		{
			statePrepare();
		}
    }

    // бежит, крутит все
    void Update()
    {
        transform.Translate(0, 0, 0);

        //Дополняем длину по тому, насколько быстро бежит игрок
        if (State == GameState.Run)
        {
            CurrentGame.Distance += _platformController.MoveSpeed*Time.deltaTime;
        }


		if (State == GameState.TrainingPause)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (_wantTypeAction == TipType.MoveLeft)
                {
                    stateTrainingRun(global::PlayerController.ControlDirection.Left);
                }
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (_wantTypeAction == TipType.MoveRight)
                {
                    stateTrainingRun(global::PlayerController.ControlDirection.Right);
                }
            }
            else if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                if (_wantTypeAction == TipType.Jump)
                {
                    stateTrainingRun(global::PlayerController.ControlDirection.Up);
                }
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (_wantTypeAction == TipType.Crouch)
                {
                    stateTrainingRun(global::PlayerController.ControlDirection.Down);
                }

            }
        }
    }

    public int PrepareTimeLast
    {
        get
        {
            return _prepareTimeLast;
        }
    }



    // начать игру через 3 секунды
    private IEnumerator StartGame()
    {
        _prepareTimeLast = 3;
        yield return new WaitForSeconds(1);
        _prepareTimeLast = 2;
        yield return new WaitForSeconds(1);
        _prepareTimeLast = 1;
        yield return new WaitForSeconds(1);
        Messenger.Broadcast("Start");
        if (CurrentUser.IsTraining)
        {
            stateTrainingRun();
        }
        else
        {
            stateRun();
        }
    }

    //Когда сработал тригер для активации подсказки, должна быть нажата кнопка управления тут подходящая, но уже не для взаимодействия с дополнительными элементами управления, иначе переиграх :3
    private void OnTipTrigger(TipType type)
    {
        print("OnTipTrigger " + type);
        stateTrainingPause(type);
    }

    //Игра окончена
    public void GameOver()
    {
        stateGameOver();
    }

    //Рестарт игры
    public void Restart()
    {
        Messenger.Broadcast("Restart");
        statePrepare();
    }

    //Игра на паузе
    public void Pause()
    {
        switch (State)
        {   // тренировочную игру на паузу не ставим
            case GameState.Run:
                stateRunPause();
                break;
        }
    }

    //перезапуск игры
    public void Resume()
    {
        statePrepare();
    }

    //получить/задать состояние игры
    public GameState State
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
            Messenger.Broadcast("ChangeState", _state);
        }
    }
    #endregion

    #region States
    //Состояние: домашнее
    private void stateHome()
    {
        _platformController.Reset();
        PlayerController.Restart();
        _playerCamera.enabled = false;
        _cameraContainer.SetActive(false);
        this.HomeCamera.enabled = true;
        State = GameState.Home;
    }


    //Подготовка
    private void statePrepare()
    {
        Messenger.Broadcast("Prepare", PrepareTime - 1);
        StartCoroutine(StartGame());
        switch (State)
        {
            case GameState.Home:
                this.HomeCamera.enabled = false;
                _playerCamera.enabled = true;
                _cameraContainer.SetActive(true);
                _platformController.Reset();
                CurrentGame.Reset();
                _lastMovieIndex = -1;
                break;
            case GameState.Continue:
                PlayerController.Restart();
                _platformController.Continue();
                break;
            case GameState.GameOver:
                PlayerController.Restart();
                Messenger.Broadcast("Restart");
                _platformController.Reset();
                CurrentGame.Reset();
                _lastMovieIndex = -1;
                break;
        }
        State = GameState.Prepare;
    }


    //Начать тренировочный бег
    private void stateTrainingRun()
    {
        Gesture.onSwipeE -= OnSwipeE;
        PlayerController.TrainingRun();
        _bumped = false;
        _platformController.Run();
        State = GameState.TrainingRun;
    }


    //состояние: бежать
    private void stateRun()
    {
        switch (State)
        {
            case GameState.Prepare:
            case GameState.TrainingRun:
            case GameState.RunPause:
            case GameState.Freezed:
                PlayerController.Run();
                break;
            case GameState.TrainingPause:
                Gesture.onSwipeE -= OnSwipeE;
                PlayerController.Run();
                break;
            default:
                Debug.LogError("Unknown transition from " + State + " state to Run State");
                break;

        }
        _bumped = false;
        _platformController.Run();
        State = GameState.Run;
    }

    //состояние: продолжить бег
    private void stateContinue()
    {
        State = GameState.Continue;
    }


    //состояние: игра закончена
    private void stateGameOver()
    {
        Messenger.Broadcast("GameOver");
        CurrentUser.AddCrystals(CurrentGame.CrystalsCollected);
        CurrentUser.CommitScore(CurrentGame.Score);
        State = GameState.GameOver;
    }

    //состояние: останавливаемся во время тренировочного забега, ждем действий игрока
    private void stateTrainingPause(TipType type)
    {
        if (type == TipType.EnterTrainingOff)
        {
            return;
        }

        if (type == TipType.ExitTrainingOff)
        {
            stateRun();          // включить обычный бег
            CurrentUser.IsTraining = false;   //закончили тренировку
            return;
        }

        Gesture.onSwipeE += OnSwipeE;  // вешаем на событие OnSwipeE движение пальцем по экрану
        _wantTypeAction = type;
        PlayerController.Pause();		//ставим игрока на паузу выполнения скрипта, аниматинирования, не полная остановка
        _platformController.Pause();	//ставим игровой контроллер на паузу без остановки, иначе - задержка основных действий
        State = GameState.TrainingPause; //состояние - пауза при выполнения тренировки
    }

    /// <summary>
    /// Игрок задал движение пальцем по экрану
    /// </summary>
    /// <param name="sw"></param>
    private void OnSwipeE(SwipeInfo sw)        // Инфо о сваипе
    {
        if (sw.index != 0) // Многопальцевые свайпы игнорируются
            return;

        PlayerController.ControlDirection cd = global::PlayerController.GetPlayerSwipeDirection(sw.direction); // Определяет куда свайпнул игрок, и возвращет направление

        PlayerController.ControlDirection playerTrainingDirection = global::PlayerController.ControlDirection.None;  // направление для тренировки

        switch (cd)
        {
            case global::PlayerController.ControlDirection.Left:
                if (_wantTypeAction == TipType.MoveLeft)
                {
                    playerTrainingDirection = global::PlayerController.ControlDirection.Left;
                }
                break;
            case global::PlayerController.ControlDirection.Right:
                if (_wantTypeAction == TipType.MoveRight)
                {
                    playerTrainingDirection = global::PlayerController.ControlDirection.Right;
                }
                break;
            case global::PlayerController.ControlDirection.Up:
                if (_wantTypeAction == TipType.Jump)
                {
                    playerTrainingDirection = global::PlayerController.ControlDirection.Up;
                }
                break;
            case global::PlayerController.ControlDirection.Down:
                if (_wantTypeAction == TipType.Crouch)
                {
                    playerTrainingDirection = global::PlayerController.ControlDirection.Down;
                }
                break;
        }
        if (playerTrainingDirection != global::PlayerController.ControlDirection.None)
        {
            stateTrainingRun(playerTrainingDirection);
        }
    }
    /// <summary>
    /// запускаем бег во время тренировки
    /// </summary>
    /// <param name="controlDirection">направление управления</param>
    private void stateTrainingRun(PlayerController.ControlDirection controlDirection)
    {
        PlayerController.MoveControl(controlDirection);
        Messenger.Broadcast(GameEvents.OnTipPassed);
        stateTrainingRun();
    }

    //состояние: заморозка игры во время обучения
    private void stateFreeze()
    {
        PlayerController.Pause();			//ставим игрока на паузу выполнения скрипта, аниматинирования, не полная остановка
        _platformController.Pause();		//ставим игровой контроллер на паузу без остановки, иначе - задержка основных действий
        State = GameState.Freezed;
    }





    //состояние: пауза при беге
    private void stateRunPause()
    {
        PlayerController.Pause();			//ставим игрока на паузу выполнения скрипта, аниматинирования, не полная остановка
        _platformController.Pause();		//ставим игровой контроллер на паузу без остановки, иначе - задержка основных действий
        Messenger.Broadcast("RunPause");
        State = GameState.RunPause;
    }
    #endregion
}
