/*
 * Runs an endless track. Platforms are queued along z, each with a ZOffset equal to the summed
 * lengths of those queued before it, and every LateUpdate places each one at its ZOffset minus the
 * travelled _distance. When the front platform is fully behind the origin it is dropped and a
 * replacement is appended: a transition platform every PlatformsToChange removals, and a safe
 * platform before the next regular one when the location changes. Update switches level at
 * AppSettings.CutSceneDistances and queues safe_platform_2, whose trigger plays a movie while the
 * game is paused. Reset and Continue rebuild the queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PPlatformController : Singleton<PPlatformController> {

    public float MoveSpeed = 15;
    public int PlatformsToChange = 5;

    /// <summary>
    /// Candidates for the next regular platform; a platform is taken out of this list while it is
    /// in _movingPlatforms.
    /// </summary>
    private List<PPlatform> _availablePlatforms;
    /// <summary>
    /// Platforms on the track in z order; index 0 is the nearest and is the only one LateUpdate
    /// checks for removal.
    /// </summary>
    private List<PPlatform> _movingPlatforms;

    //Платформы которые уже были проигнорированны, перенесены в конец очереди
    private List<PPlatform> _disabledPlatforms;

    private PLevel _currLevel;

    private Queue<PPlatform> _lastPlatforms = new Queue<PPlatform>();
    /// <summary>
    /// Distance travelled since the last reset, advanced in Update; it is static, so every instance
    /// shares it.
    /// </summary>
    private static float _distance;

    private PLevel[] _levels;

    //Важный момент: тип локации меняется только тогда когда загружается новая платформа
    public PLocationType StartLocation;

    private bool _isMoving;
    /// <summary>
    /// Track position where the next appended platform starts; it only grows until a reset sets it
    /// back to 0.
    /// </summary>
    private float _zOffset;
    /// <summary>
    /// Counts down the regular platforms leaving the track; at zero a transition platform is
    /// inserted.
    /// </summary>
    private int _lastPlatformsCount;
    /// <summary>
    /// Location chosen for the coming stretch. It is copied into CurrentGame.CurrentLocationType
    /// only when the next regular platform is queued.
    /// </summary>
    private PLocationType _currLocationType;
    private PPlatform _safePlatform;
    private PPlatform _safePlatform2;
    private bool _started;
    private int _currLevelIndex;

    private readonly PLocationType[] _locationTypes = new[] { PLocationType.Jungle, PLocationType.Cave, PLocationType.Canyon};
    private TriggerObject _triggerObject;


    //Поскольку равномерная загрузка платформ не разрабатывалась, а просто прикручена
    //Приходится подставлять эту булево переменну, чтобы платформы не грузились когда у нас платформа с таймером
    private bool _isTransitionPlatform;

    void Awake() {
        CurrentGame.CurrentLocationType = StartLocation;

        //Оба безопасные платформы одинаковые(гребанное говно код)
        _safePlatform = CreateSafePlatform("safe_platform");
        // _triggerObject keeps this second platform's TriggerObject, because each call overwrites
        // it; SetCurrentLevelIndex subscribes to that one.
        _safePlatform2 = CreateSafePlatform("safe_platform_2");
    }
    
	void Start () {
        CurrentGame.MoveSpeed = MoveSpeed;
        _levels = new PLevel[5];
        _availablePlatforms = new List<PPlatform>();
        _movingPlatforms = new List<PPlatform>();
        _disabledPlatforms = new List<PPlatform>();

        //Количество уровней не изменялся после прототипа (Вырезаные летные платформы по назначению)
        for (int i = 0; i < _levels.Length; i++) {
            // Mathf.Min caps the tag at Lv3, so slots 3 and 4 both hold the Lv3 level. A missing
            // tag leaves the slot null.
            var go = GameObject.FindGameObjectWithTag("Lv" + Mathf.Min(i, 3));
            if (go != null) {
                _levels[i] = go.GetComponent<PLevel>();
            }
        }

        _currLevel = CurrentUser.IsTraining ? _levels[0] : _levels[1];

        _currLevelIndex = CurrentUser.IsTraining ? 0 : 1;

        // StartLocation must be Jungle, Cave or Canyon; for any other value IndexOf returns -1 and
        // the array access throws.
        _currLocationType = _locationTypes[Array.IndexOf(_locationTypes, StartLocation)];
        _lastPlatformsCount = PlatformsToChange;
        PreparePlatforms();

        _started = true;
    }

    /// <summary>
    /// Fills an empty queue, accumulating ZOffset values from the current _zOffset, which is 0 at
    /// start and after a reset.
    /// </summary>
    private void PreparePlatforms() {
        _movingPlatforms.Clear();
        _availablePlatforms.Clear();

        //Если не обучение, то первый уровень заменен безопасной боновой площадкой
        if (!CurrentUser.IsTraining) {
            // Outside training, the safe platform takes ZOffset 0. Its four 14-long segments make
            // it 56 long, so the first regular platform gets ZOffset 56.
            AddSafePlatform(_safePlatform);
        }

        for (int i = 0; i < _currLevel.Platforms.Count; i++) {
            _currLevel.Platforms[i].LevelIndex = _currLevelIndex;
            _availablePlatforms.Add(_currLevel.Platforms[i]);
        }

        int count = CurrentUser.IsTraining ? 1 : 3;
        for (int i = 0; i < count; i++) {
            // Level 0 always takes its first remaining platform, so training order is fixed; other
            // levels pick at random.
            int index = _currLevelIndex == 0 ? 0 : UnityEngine.Random.Range(0, _availablePlatforms.Count);
            var platform = _availablePlatforms[index];
            // This position is provisional; MovePlatforms overwrites it from ZOffset on the next
            // LateUpdate.
            platform.transform.position = new Vector3(0, 0, platform.Length * _movingPlatforms.Count);
            platform.gameObject.SetActive(true);
            platform.ZOffset = _zOffset;
			

			_availablePlatforms.Remove(platform);
            _movingPlatforms.Add(platform);
            _zOffset += platform.Length;
        }

        // Training queues one level-0 platform, then merges level 1's platforms into the pool
        // still tagged with index 0 and queues two random picks.
        if (_currLevelIndex == 0 && CurrentUser.IsTraining) {
            _currLevel = _levels[1];
            for (int k = 0; k < _currLevel.Platforms.Count; k++) {
                _currLevel.Platforms[k].LevelIndex = _currLevelIndex;
                _availablePlatforms.Add(_currLevel.Platforms[k]);
            }

            AddNextPlatform();
            AddNextPlatform();
        }
    }

    /// <summary>
    /// Appends a random pooled platform, refilling the pool from _disabledPlatforms when it is
    /// empty. Position is applied by the next MovePlatforms; until then, PPlatform.OnEnable parks a
    /// platform left behind the origin at z = 100.
    /// </summary>
    private void AddNextPlatform() {
		if (_availablePlatforms.Count == 0) {
			print("Platform: refill");

            while (_disabledPlatforms.Count > 0) {
				_availablePlatforms.Add(_disabledPlatforms[0]);
				_disabledPlatforms.RemoveAt(0);
			}
        }

        var platform = _availablePlatforms[UnityEngine.Random.Range(0, _availablePlatforms.Count)];
        platform.gameObject.SetActive(true);
        platform.ZOffset = _zOffset;
        _zOffset += platform.Length;
        
        _availablePlatforms.Remove(platform);
        _movingPlatforms.Add(platform);
		print("Platform: " + platform.name);
    }

    /// <summary>
    /// Redraws until the pick differs from the active location; with three choices, each draw
    /// succeeds two times in three.
    /// </summary>
    private PLocationType GetNewRandomLocation() {
        PLocationType locationType = CurrentGame.CurrentLocationType;
        while (locationType == CurrentGame.CurrentLocationType) {
            locationType = _locationTypes[UnityEngine.Random.Range(0, _locationTypes.Length)];
        }
        return locationType;
    }

    public PPlatform GetCurrentPlatform() {
        if (_movingPlatforms != null && _movingPlatforms.Count > 0) {
            return _movingPlatforms[0];
        }
        return null;
    }

    private void OnEnable() {
        Messenger.AddListener("PlayerDied", OnPlayerDied);
    }

    private void OnPlayerDied() {
        _isMoving = false;
    }

    public void Run() {
        _isMoving = true;
    }

    /// <summary>
    /// Builds an inactive platform with four Simple segments 14 apart (Length 56) and a trigger box
    /// at z = 28. PPlatform is added after the segments child exists, so its OnEnable finds that
    /// child on first activation.
    /// </summary>
    private PPlatform CreateSafePlatform(string platformName) {
        GameObject go = new GameObject(platformName);
        go.tag = Tags.SafePlatform;
        go.SetActive(false);
        go.CreateBoxCollider(new Vector3(0, 3, 28), new Vector3(10, 8, 2), true);
        _triggerObject = go.AddComponent<TriggerObject>();

        GameObject segments = new GameObject("segments");
        segments.transform.parent = go.transform;
        segments.transform.localPosition = Vector3.zero;

        for (int i = 0; i < 4; i++) {
            GameObject segment = new GameObject("segment_" + i);
            segment.transform.parent = segments.transform;
            segment.transform.localPosition = new Vector3(0, 0, PSegment.SegmentLength * i);
            segment.AddComponent<PSegment>().Type = PSegmentType.Simple;
        }

        return go.AddComponent<PPlatform>();
    }

    //При наступлении дистанции запускаем видео и следим чтобы платформа не перестала панятся
    private void SafePlatformOnTriggerEvent(Collider other, GameObject trigger) {
        if (MovieController.Instance != null) {
            PGameController.Instance.Pause();
            MovieController.Instance.PlayMovie(_currLevelIndex, OnMovieEnded);
            _triggerObject.OnTriggerEvent -= SafePlatformOnTriggerEvent;
        }
    }

    private void OnMovieEnded() {
        PGameController.Instance.Resume();
    }

    /// <summary>
    /// Keeps _currLevelIndex, so cut-scene thresholds already passed are not replayed even though
    /// _distance restarts from 0.
    /// </summary>
    public void Continue() {
        print("Platform Continue");
        ResetPlatforms(false);
    }

    /// <summary>
    /// Also rewinds CurrentGame.Distance and the location, then starts again from the training or
    /// first level.
    /// </summary>
    public void Reset() {
        CurrentGame.Distance = 0;
        CurrentGame.CurrentLocationType = StartLocation;
        ResetPlatforms(true);
    }

    private void ResetPlatforms(bool IsResetLevel = true) {
        // Before Start the lists and levels do not exist, so the call is ignored.
        if (!_started) {
            return;
        }

        _distance = 0;
        _zOffset = 0;
        // Deactivating each queued platform also triggers OnDisable on its segments, which
        // deactivates their pooled visuals.
        if (_movingPlatforms != null) {
            for (int i = 0; i < _movingPlatforms.Count; i++) {
                _movingPlatforms[i].gameObject.SetActive(false);
            }

            _movingPlatforms.Clear();
        }
        _availablePlatforms.Clear();
        _disabledPlatforms.Clear();
        _isTransitionPlatform = false;

        _currLocationType = _locationTypes[Array.IndexOf(_locationTypes, StartLocation)];

        if (IsResetLevel) {
            _currLevel = CurrentUser.IsTraining ? _levels[0] : _levels[1];
            _currLevelIndex = CurrentUser.IsTraining ? 0 : 1;
        }

        _lastPlatformsCount = PlatformsToChange;
        PreparePlatforms();
    }

    /// <summary>
    /// Replaces the pool with the new level's platforms, dropping recycled ones from the old level,
    /// and queues safe_platform_2 at the end. Removing the handler before adding it keeps exactly
    /// one subscription.
    /// </summary>
    private void SetCurrentLevelIndex(int index) {
        print("SetCurrentLevelIndex " + index);
        _currLevelIndex = index;
        _disabledPlatforms.Clear();
        _availablePlatforms.Clear();

        _currLevel = _levels[_currLevelIndex];
        for (int i = 0; i < _currLevel.Platforms.Count; i++) {
            _currLevel.Platforms[i].LevelIndex = _currLevelIndex;
            _availablePlatforms.Add(_currLevel.Platforms[i]);
        }

        _triggerObject.OnTriggerEvent -= SafePlatformOnTriggerEvent;
        _triggerObject.OnTriggerEvent += SafePlatformOnTriggerEvent;
        AddSafePlatform(_safePlatform2);
    }

    void Update () {
        if (_isMoving) {
            // At MoveSpeed 15 and 60 frames per second, this adds 0.25 per frame.
            _distance += MoveSpeed * Time.deltaTime;

            // No level switch happens while a transition platform is queued; LateUpdate clears the
            // flag when it leaves.
            if (_isTransitionPlatform)
                return;

            // Each check fires once because it also requires a lower level. If level 1 has passed
            // several thresholds, level 2 is set this frame and level 3 the next.
            if (_distance > AppSettings.CutSceneDistances[0] && _currLevelIndex < 2) {
                SetCurrentLevelIndex(2);
                return;
            }

            if (_distance > AppSettings.CutSceneDistances[1] && _currLevelIndex < 3) {
                SetCurrentLevelIndex(3);
                return;
            }

            if (_distance > AppSettings.CutSceneDistances[2] && _currLevelIndex < 4) {
                SetCurrentLevelIndex(4);
                return;
            }
        }
    }

    //Движение платформ(или оптимизация)
    private void MovePlatforms() {
        if (_movingPlatforms == null)
            return;

        for (int i = 0; i < _movingPlatforms.Count; i++) {
            var p = _movingPlatforms[i];
            // Example: ZOffset 56 at _distance 20 puts the platform at z = 36.
            p.transform.position = new Vector3(0, 0, -_distance + p.ZOffset);
        }
    }

	void LateUpdate () {
        MovePlatforms();

        if (_movingPlatforms == null || _movingPlatforms.Count == 0)
            return;

        var platform = _movingPlatforms[0];
        // True once the platform's far end is behind the origin; a 56-long platform with ZOffset
        // 56 leaves when _distance exceeds 112.
        if (platform.transform.position.z < -platform.Length) {
            _movingPlatforms.RemoveAt(0);
            platform.gameObject.SetActive(false);

            // Only regular platforms of the current level are recycled, so platforms from an
            // earlier level drop out of rotation.
            if(platform.tag == "Platform" && platform.LevelIndex == _currLevelIndex) {
                _disabledPlatforms.Add(platform);
            }

            if(platform.tag == "TransitionPlatform") {
                _isTransitionPlatform = false;
            }

            // A safe platform that leaves gets no replacement and does not count toward
            // PlatformsToChange.
            if (platform.tag == Tags.SafePlatform) {
                return;
            }

            // Training never counts down, so it never reaches the transition branch.
            if (!CurrentUser.IsTraining) {
                _lastPlatformsCount--;
            }

            if (_lastPlatformsCount <= 0) {
                _lastPlatformsCount = PlatformsToChange;

                PPlatform availablePlatform;
                //Отбивочны платформи которые создают два переключения. Предыдущая уходит из памяти, новый уровень загружается равномерно
                if (_currLevel.TransitionPlatforms.Count > 0) {
                    // Blocks level switches in Update until this platform leaves the track.
                    _isTransitionPlatform = true;
                    availablePlatform = _currLevel.TransitionPlatforms[UnityEngine.Random.Range(0, _currLevel.TransitionPlatforms.Count)];
                }
                else {
                    if (_availablePlatforms.Count == 0) {
                        _availablePlatforms.AddRange(_disabledPlatforms);
                        _disabledPlatforms.Clear();
                    }
                    // Without transitions, the first pooled platform is taken rather than a random
                    // one.
                    availablePlatform = _availablePlatforms[0];
                }

                availablePlatform.gameObject.SetActive(true);
                availablePlatform.ZOffset = _zOffset;
                _zOffset += availablePlatform.Length;

                // The location is only chosen here; it takes effect when the next regular platform
                // is queued after a safe platform.
                _currLocationType = GetNewRandomLocation();

                _availablePlatforms.Remove(availablePlatform);
                _movingPlatforms.Add(availablePlatform);

                print("Platform: " + availablePlatform.name);
            }
            else {
                //Добавляем безопасную платформу преидк каждой дмоб-платформой (и движением меняем тип локации)
                if (CurrentGame.CurrentLocationType != _currLocationType) {
                    CurrentGame.CurrentLocationType = _currLocationType;
                    AddSafePlatform(_safePlatform);
                }

                // In training, level 1's platforms are merged in once level 0's pool runs dry.
                // They keep index 0, so they continue to be recycled.
                if (_currLevelIndex == 0 && System.Math.Abs(_availablePlatforms.Count) == 0) {
                    _currLevel = _levels[1];
                    for (int i = 0; i < _currLevel.Platforms.Count; i++) {
                        _currLevel.Platforms[i].LevelIndex = _currLevelIndex;
                        _availablePlatforms.Add(_currLevel.Platforms[i]);
                    }
                }

                AddNextPlatform();
            }
        }
	}

    /// <summary>
    /// ZOffset is set before activation, so the platform takes its place on the next MovePlatforms.
    /// </summary>
    private void AddSafePlatform(PPlatform platform) {
        _movingPlatforms.Add(platform);
        platform.ZOffset = _zOffset;
        _zOffset += platform.Length;
        platform.gameObject.SetActive(true);
    }

    public void Pause() {
        _isMoving = false;
    }

    public void Resume() {
        _isMoving = true;
    }
}
