/*
 * Scrolls an endless track by placing a short queue of platforms along z from one shared distance
 * counter, and moves on to the next location after a set number of recycled platforms. Init
 * gathers safepoints, the Location objects and any training groups. PreparePlatforms then fills
 * the moving queue, and Init broadcasts PlatformsReady. Messenger events only switch _isMoving.
 * Update adds to _distance, FixedUpdate places platforms from it, and LateUpdate swaps the front
 * platform for a new one whenever _distance crosses a PlatformLength boundary. Restart rebuilds
 * the queues from StartsFrom with distance zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class LocationsManager : Singleton<LocationsManager> {
#region Parameters

    /// <summary>
    /// Длина платформы
    /// </summary>
    public int PlatformLength = 30;
    /// <summary>
    /// С какой локации начинается игра
    /// </summary>
    public StartLocation StartsFrom;
    /// <summary>
    /// Неактивные платформы. Еще неиспользованные в текущей локации
    /// </summary>
    private readonly List<Platform> _disabledPlatforms = new List<Platform>();
    /// <summary>
    /// Платформы которые двигаются по сцене
    /// </summary>
    private readonly List<Platform> _movingPlatforms = new List<Platform>();
    /// <summary>
    /// Кол-во платформ видимых на сцене
    /// </summary>
    public int PlatformVisibleCount = 2;

    /// <summary>
    /// Игровые платформы в обучающем режиме
    /// </summary>
    public PlatformData[] TrainingPlatforms;
    /// <summary>
    /// Список всех локаций этой сессии
    /// </summary>
    public List<Location> Locations;

    private Transform _currPlatform;
    private Platform _startPlatform;
    /// <summary>
    /// Refreshed from GameController.CurrentSpeed each moving frame after that frame's distance
    /// step, so _distance advances by the previous frame's speed.
    /// </summary>
    private float _speed;
    /// <summary>
    /// Текущая платформа
    /// </summary>
    private int _currPlatformIndex;
    /// <summary>
    /// Read once in Start; when true, LateUpdate refills from the pool in order and never switches
    /// location.
    /// </summary>
    private bool _isTraining;
    /// <summary>
    /// True - локации бегут
    /// </summary>
    private bool _isMoving;
    private Location _currLocation;
    /// <summary>
    /// Index into Locations; it wraps to 0 after the last location.
    /// </summary>
    private int _currLocationIndex;
    /// <summary>
    /// Кол-во платформ, оставшихся до смены локации
    /// </summary>
    private int _lastPlatformsCount;
    /// <summary>
    /// Static and shared by every instance; it sets all platform positions, the recycle index and
    /// the Distance properties, and only OnGameRestart zeroes it.
    /// </summary>
    private static float _distance = 0;
    private Transform _trainingTransform;
    /// <summary>
    /// Filled by Init from objects tagged Safepoint; MoveToSafePoint reads it.
    /// </summary>
    private Transform[] _safepoints;

    #endregion

    #region Public

    /// <summary>
    /// Скорость перемещения платформ.
    /// </summary>
    public float Speed {
        get { return _speed; }
    }
    #endregion

    void Start() {
        // Read only here, so later changes to GameController.IsTraining do not change how
        // platforms are recycled.
        _isTraining = Singleton<GameController>.Instance.IsTraining;
    }

    /// <summary>
    /// Подготовка игры
    /// </summary>
    public void Init() {
        // Safepoint transforms are cached once per Init; objects tagged afterwards are not seen.
        GameObject[] safepoints = GameObject.FindGameObjectsWithTag("Safepoint");
        _safepoints = new Transform[safepoints.Length];
        for (int i = 0; i < safepoints.Length; i++) {
            _safepoints[i] = safepoints[i].transform;
        }
        // Locations keep the order of the three tags below, so StartsFrom indexes this order, and
        // a missing tag shifts later locations down by one.
        Locations = new List<Location>();
        SetupLocation("Location_1");
        SetupLocation("Location_2");
        SetupLocation("Location_3");

        // Without any location, Init stops here: no platforms are queued and PlatformsReady is not
        // broadcast.
        if (Locations.Count == 0) {
            Debug.LogException(new Exception("Объекты с типом Loсation на сцене не найдены!"));
            return;
        }

        // StartsFrom is used directly as a list index, so its value must be below Locations.Count.
        _currLocationIndex = (int)StartsFrom;
        _currLocation = Locations[_currLocationIndex];//Выбираем первую локацию
        // The starting location lasts three replacements: AddNewPlatform counts 3 down to 2, 1,
        // then 0, and the third replacement is the transition.
        _lastPlatformsCount = 3;

        //Если в игре есть тераировочная зона
        GameObject training = GameObject.FindWithTag("Training");
        // The training area is optional; each of its children becomes a PlatformData entry and
        // stays hidden until used.
        if (training) {
            _trainingTransform = training.transform;
            _trainingTransform.localPosition = Vector3.zero;
            int groupsCount = _trainingTransform.childCount;
            TrainingPlatforms = new PlatformData[groupsCount];
            for (int i = 0; i < groupsCount; i++) {
                TrainingPlatforms[i] = new PlatformData { PlatformGO = _trainingTransform.GetChild(i).gameObject };
                TrainingPlatforms[i].PlatformGO.SetActive(false);
            }
        }

        // PlatformsReady is sent only after the first platforms are active and placed.
        PreparePlatforms();
        Messenger.Broadcast("PlatformsReady");
    }

    /// <summary>
    /// Hides every location's platforms, makes the current location's platforms the pool, then
    /// takes PlatformVisibleCount of them from the pool front, so the location needs at least that
    /// many platforms.
    /// </summary>
    private void PreparePlatforms() {
        for (int i = 0; i < Locations.Count; i++) {
            Locations[i].Reset();
        }

        for (int i = 0; i < _currLocation.Platforms.Count; i++) {
            _disabledPlatforms.Add(_currLocation.Platforms[i]);
        }
        for (int i = 0; i < PlatformVisibleCount; i++) {
            Platform platform = _disabledPlatforms[0];
            platform.gameObject.SetActive(true);
            // With PlatformVisibleCount 2 and PlatformLength 30, the platforms start at z 0 and
            // 30, which matches what MovePlatforms computes at distance 0.
            platform.transform.localPosition = new Vector3(0, 0, PlatformLength * i);
            platform.Init();
            _movingPlatforms.Add(platform);
            // Removing it from the pool keeps a visible platform from being picked again while it
            // is on screen.
            _disabledPlatforms.Remove(platform);
        }
    }

    /// <summary>
    /// A tag with no object in the scene is skipped without a log.
    /// </summary>
    private void SetupLocation(string locationTag) {
        GameObject location = GameObject.FindWithTag(locationTag);
        if (location) {
            Location locationController = location.AddComponent<Location>();
            Locations.Add(locationController);
        }
    }

    /// <summary>
    /// Subscribes on every enable; these handlers only flip _isMoving, except Restart, which
    /// rebuilds the track.
    /// </summary>
    void OnEnable() {
        Messenger.AddListener("PlayerDied", OnPlayerDied);
        Messenger.AddListener("Restart", OnGameRestart);
        Messenger.AddListener("Start", OnGameStart);
        Messenger.AddListener("Continue", OnContinue);
        Messenger.AddListener("RunPause", OnPause);
        Messenger.AddListener("Resume", OnResume);
    }

    void OnDisable() {
    }

    private void OnPause() {
        _isMoving = false;
    }

    private void OnResume() {
        _isMoving = true;
    }

    void OnGameStart() {
        _isMoving = true;
    }

    void OnContinue() {
        _isMoving = true;
    }

    /// <summary>
    /// Advances _distance by the lowest safepoint z minus 6, then places platforms at once instead
    /// of waiting for FixedUpdate.
    /// </summary>
    public void MoveToSafePoint() {
        print("_safepoints " + _safepoints.Length);
        if (_safepoints == null || _safepoints.Length == 0) {
            return;
        }
        // Subtracting 6 on both sides leaves the comparison unchanged, so this finds the safepoint
        // with the smallest z.
        Transform safepoint = _safepoints[0];
        for (int i = 0; i < _safepoints.Length; i++) {
            Transform sp = _safepoints[i];
            float d = sp.position.z - 6;
            if (d < safepoint.position.z - 6) {
                safepoint = sp;
            }
        }
        // Example: a nearest safepoint at z 20 adds 14; if that crosses a multiple of
        // PlatformLength, the next LateUpdate recycles the front platform.
        _distance += safepoint.position.z - 6;
        MovePlatforms();
    }

    /// <summary>
    /// Both queues are emptied before PreparePlatforms refills them, so no platform from the old
    /// run stays in the pool or in the moving queue.
    /// </summary>
    void OnGameRestart() {
        _disabledPlatforms.Clear();
        _movingPlatforms.Clear();
        _currLocationIndex = (int)StartsFrom;
        _currLocation = Locations[_currLocationIndex];//Выбираем первую локацию
        _currPlatformIndex = 0;
        _distance = 0;
        PreparePlatforms();
    }

    void OnPlayerDied() {
        _isMoving = false;
    }

    public void Run() {
        _isMoving = true;
    }

    /// <summary>
    /// The distance step uses the speed stored last frame, then picks up the current speed for the
    /// next step.
    /// </summary>
    void Update() {
        if (_isMoving) {
            _distance += _speed * Time.deltaTime;
            _speed = Singleton<GameController>.Instance.CurrentSpeed;
        }
    }

    /// <summary>
    /// Placement runs at the physics rate from whatever _distance Update last produced.
    /// </summary>
    void FixedUpdate() {
        MovePlatforms();
    }

    /// <summary>
    /// Each queued platform sits one PlatformLength ahead of the one before it, and all of them are
    /// shifted back by the distance covered within the current length.
    /// </summary>
    private void MovePlatforms() {
        for (int i = 0; i < _movingPlatforms.Count; i++) {
            Platform platform = _movingPlatforms[i];
            // C# % keeps the sign of the left side: at _distance 65 and length 30, -65 % 30 is -5,
            // so the front platform is at z -5 and the next one at 25.
            platform.transform.localPosition = new Vector3(0, 0, -_distance % PlatformLength + PlatformLength * i);
        }
    }

    void LateUpdate() {
        // Example: _distance 61 with length 30 gives index 2; if the stored index is 1, the front
        // platform is retired.
        int platformIndex = Mathf.FloorToInt(_distance / PlatformLength);
        // Only one platform is recycled per frame, even if the index moved by more than one.
        if (platformIndex != _currPlatformIndex) {
            _currPlatformIndex = platformIndex;
            Platform platform = _movingPlatforms[0];
            _movingPlatforms.RemoveAt(0);
            platform.gameObject.SetActive(false);
            if (_isTraining) {
                AddNextTrainingPlatform();
            } else {
                // Only platforms of the current location go back to the pool; a transition, or a
                // platform left over from the previous location, is just hidden.
                if (_currLocation.Platforms.IndexOf(platform) != -1) {
                    _disabledPlatforms.Add(platform);
                }
                AddNewPlatform();
            }
        }
    }
    /// <summary>
    /// Each call counts down toward a location switch; with a single location the count keeps
    /// falling and every platform is a random pick.
    /// </summary>
    private void AddNewPlatform() {
        _lastPlatformsCount--;
        Platform platform = null;
        //Если платформы локации кончились - переходим на другую локацию
        if (_lastPlatformsCount <= 0 && Locations.Count > 1) {
            var lastLocation = _currLocation;
            // After the first switch, every location lasts five replacements.
            _lastPlatformsCount = 5;
            // The pool is replaced by the new location's platforms; old-location platforms still
            // on screen are later hidden by LateUpdate and not returned to the pool.
            _disabledPlatforms.Clear();
            //Переходим на следующую локацию
            _currLocationIndex++;
            if (_currLocationIndex >= Locations.Count) {
                _currLocationIndex = 0;
            }
            _currLocation = Locations[_currLocationIndex];
            for (int i = 0; i < _currLocation.Platforms.Count; i++) {
                _disabledPlatforms.Add(_currLocation.Platforms[i]);
            }
            // The transition comes from the location being left, and the following platforms come
            // from the new one. A location without a transition goes straight on to the new one.
            platform = lastLocation.Transition;
            if (platform != null) {
                platform.Init();
            } else {
                Debug.LogError("No new platform");
                // Without a transition, a random platform of the new location takes its place.
                platform = GetRandomPlatform();
                platform.Init();
            }
        } else {
            platform = GetRandomPlatform();
            platform.Init();
        }
        // Removing the transition does nothing because it is never in the pool; for a random pick
        // it keeps the platform from being chosen twice.
        _disabledPlatforms.Remove(platform);
        _movingPlatforms.Add(platform);
    }

    private Platform GetNextPlatform() {
        return _disabledPlatforms[0];
    }

    private Platform GetRandomPlatform() {
        // The int overload excludes the upper bound, so the index lies between 0 and Count - 1.
        int platformIndex = UnityEngine.Random.Range(0, _disabledPlatforms.Count);
        return _disabledPlatforms[platformIndex];
    }

    /// <summary>
    /// Takes the front of the pool, not a random entry, and calls Init to activate it with a fresh
    /// obstacle group.
    /// </summary>
    private void AddNewRandomPlatform() {
        Platform platform = _disabledPlatforms[0];
        platform.Init();
        _disabledPlatforms.Remove(platform);
        _movingPlatforms.Add(platform);
    }

    //Добавление следующей платформы для обучающего режима
    private void AddNextTrainingPlatform() {
        //Если есть доступные платформы
        if (_disabledPlatforms.Count > 0) {
            // Training keeps the pool order, so platforms appear in the order they were queued.
            Platform platform = _disabledPlatforms[0];
            _disabledPlatforms.Remove(platform);
            _movingPlatforms.Add(platform);
            //Если все платформы закончились - активирую рандомную
        } else {
            AddNewRandomPlatform();
        }
    }

    /// <summary>
    /// Пройдено метров с начала сессии
    /// </summary>
    public static int DistanceInMeters {
        get {
            // Rounds down, so 12.9 becomes 12.
            return Mathf.FloorToInt(_distance);
        }
    }

    public static float Distance {
        get {
            return _distance;
        }
    }
}
