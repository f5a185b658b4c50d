/*
 * Runs the endless track: the player stays put while a short row of fixed-length platforms slides
 * back by the distance travelled, and each platform that passes is swapped for the next one from a
 * pool. Init builds platform data from the children of the tagged forest and training objects,
 * then fills the pools. Distance grows with the game controller's speed while moving, and the
 * start, continue, death and restart messages switch movement on and off. In training the pool
 * holds the training pieces, and the forest pieces follow once those run out.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformManager : Singleton<PlatformManager>
{

    public int PlatformLength = 30;
    public PlatformData[] TrainingPlatforms;
    public PlatformData[] Location1;
    public PlatformData[] Location2;
    public PlatformData[] Location3;

    Transform _currPlatform;

    PlatformData _startPlatform;

    List<PlatformData> _disabledPlatforms = new List<PlatformData>();
    List<PlatformData> _movingPlatforms = new List<PlatformData>();
    float _speed;
    public int PlatformVisibleCount = 2;
    /// <summary>
    /// Static so Distance and DistanceInMeters can be read without an instance; only a restart sets
    /// it back to zero.
    /// </summary>
    static float _distance = 0;
    int _currPlatformIndex;

    bool _isTraining;
    bool _isMoving;

    Transform _trainingTransform;

    public static int DistanceInMeters {
        get {
            return Mathf.FloorToInt(_distance);
        }

    }
    // in float
    public static float Distance {
        get {
            return _distance;
        }
    }

    // Use this for initialization
    void Start() {
        Messenger.AddListener("PlayerDied", OnPlayerDied);
        Messenger.AddListener("Restart", OnGameRestart);
        Messenger.AddListener("Start", OnGameStart);
        Messenger.AddListener("Continue", OnContinue);

        // Read before Init so that the first layout uses the training pieces when the game starts
        // in training.
        _isTraining = Singleton<GameController>.Instance.IsTraining;

        Init();
    }


    /// <summary>
    /// Инициализация
    /// </summary>
    void Init() {
        int length;

        // forest
        GameObject forest = GameObject.FindWithTag("Location_1");
        if (forest) {
            Transform forestTransform = forest.transform;
            forestTransform.localPosition = Vector3.zero;
            length = forestTransform.childCount;
            Location1 = new PlatformData[length];
            for (int i = 0; i < length; i++) {
                PlatformData data = new PlatformData();
                data.PlatformGO = forestTransform.GetChild(i).gameObject;
                data.PlatformGO.SetActive(false);
                // Groups under an "objects" child are stored and hidden; a platform without one
                // keeps null Groups.
                Transform objects = data.PlatformGO.transform.FindChild("objects");
                if (objects != null) {
                    data.Groups = new GameObject[objects.childCount];
                    for (int j = 0; j < objects.childCount; j++) {
                        GameObject group = objects.GetChild(j).gameObject;
                        group.SetActive(false);
                        data.Groups[j] = group;
                    }
                }
                Location1[i] = data;
            }
        } else {
            Debug.LogError("forest not found on this scene!");
        }

        // Training
        GameObject training = GameObject.FindWithTag("Training");
        if (training) {
            _trainingTransform = training.transform;
            _trainingTransform.localPosition = Vector3.zero;
            length = _trainingTransform.childCount;
            TrainingPlatforms = new PlatformData[length];
            for (int i = 0; i < length; i++) {
                TrainingPlatforms[i] = new PlatformData();
                TrainingPlatforms[i].PlatformGO = _trainingTransform.GetChild(i).gameObject;
                TrainingPlatforms[i].PlatformGO.SetActive(false);
            }
        }

        // Runs only after both arrays are built; PlatformsReady then tells listeners that the
        // track exists.
        InitPlatforms(_isTraining ? TrainingPlatforms : Location1);
        Messenger.Broadcast("PlatformsReady");
    }


    public void StartTraining() {
        // The pieces Init laid out leave the track, and the pools take the training pieces alone.
        for (int i = 0; i < _movingPlatforms.Count; i++) {
            _movingPlatforms[i].PlatformGO.SetActive(false);
        }
        _disabledPlatforms.Clear();
        _movingPlatforms.Clear();
        _isTraining = true;
        InitPlatforms(TrainingPlatforms);
    }


    void OnGameStart() {
        _isMoving = true;
    }


    void OnContinue() {
        _isMoving = true;
    }


    void OnGameRestart() {
        _isMoving = true;
        _disabledPlatforms.Clear();
        _movingPlatforms.Clear();
        _currPlatformIndex = 0;
        _distance = 0;


        // InitPlatforms hides every forest piece and lays out the first ones again from distance
        // zero.
        InitPlatforms(Location1);
    }


    void OnPlayerDied() {
        _isMoving = false;
    }


    void InitPlatforms(PlatformData[] currPlatforms) {
        for (int i = 0; i < currPlatforms.Length; i++) {
            _disabledPlatforms.Add(currPlatforms[i]);
            currPlatforms[i].PlatformGO.SetActive(false);
        }

        // The start platform is always Location1[0], even when training pieces are laid out, and
        // LateUpdate never returns it to the pool, so once it leaves the row it does not come back
        // until the next layout.
        _startPlatform = Location1[0];
        for (int i = 0; i < PlatformVisibleCount; i++) {
            // Takes the pool head each time, so the pieces are laid out in array order at z = 0,
            // 30, ... for a length of 30.
            PlatformData newData = _disabledPlatforms[0];
            newData.PlatformGO.SetActive(true);
            newData.PlatformGO.transform.localPosition = new Vector3(0, 0, PlatformLength * i);
            _movingPlatforms.Add(newData);
            _disabledPlatforms.Remove(newData);
        }
    }


    // Update is called once per frame
    void Update() {
        if (_isMoving) {
            // Adds the distance at the speed read on the previous frame, since the speed is
            // refreshed only afterwards.
            _distance += _speed * Time.deltaTime;

            _speed = Singleton<GameController>.Instance.CurrentSpeed;
        }
    }


    void FixedUpdate() {
        MovePlatforms();
    }


    void MovePlatforms() {
        for (int i = 0; i < _movingPlatforms.Count; i++) {
            PlatformData data = _movingPlatforms[i];
            // The C# remainder keeps the dividend's sign: with length 30 and distance 45, -45 % 30
            // is -15, so the platforms sit at -15 and 15 and slide back as the distance grows.
            data.PlatformGO.transform.localPosition = new Vector3(0f, 0f, -_distance % PlatformLength + (PlatformLength * i));
        }
    }


    void LateUpdate() {
        // The index changes once at each multiple of PlatformLength; the front platform has then
        // left the view and is recycled.
        int currPlatformIndex = Mathf.FloorToInt(_distance / PlatformLength);

        if (currPlatformIndex != _currPlatformIndex) {
            _currPlatformIndex = currPlatformIndex;
            PlatformData data = _movingPlatforms[0];
            _movingPlatforms.RemoveAt(0);
            data.PlatformGO.SetActive(false);
            if (_isTraining) {
                AddNextTrainingPlatform();
            } else {
                // Only forest pieces other than the start platform go back to the end of the pool,
                // so the pool cycles in order and training pieces are dropped.
                if (data != _startPlatform && System.Array.IndexOf(Location1, data) != -1) {
                    _disabledPlatforms.Add(data);
                }
                AddNewPlatform();
            }
        }
    }


    void AddNewPlatform() {
        // Needs a non-empty pool; the chosen piece joins the far end of the row.
        PlatformData newData = _disabledPlatforms[0];
        newData.Init();
        _disabledPlatforms.Remove(newData);
        _movingPlatforms.Add(newData);
    }


    void AddNewRandomPlatform() {
        // Same steps as AddNewPlatform: it takes the pool head, not a random piece.
        PlatformData newData = _disabledPlatforms[0];
        newData.Init();
        _disabledPlatforms.Remove(newData);
        _movingPlatforms.Add(newData);
    }


    /// <summary>
    /// When the training pieces run out, the pool is filled with Location1 without its first piece,
    /// which is kept as the start platform, and the run carries on there out of training mode; the
    /// training pieces still on the track are dropped as they pass.
    /// </summary>
    void AddNextTrainingPlatform() {
        if (_disabledPlatforms.Count > 0) {
            PlatformData newData = _disabledPlatforms[0];
            newData.PlatformGO.SetActive(true);
            _disabledPlatforms.Remove(newData);
            _movingPlatforms.Add(newData);
        } else {
            _isTraining = false;
            int length = Location1.Length;
            for (int i = 1; i < length; i++) {
                _disabledPlatforms.Add(Location1[i]);
            }
            AddNewRandomPlatform();
        }
    }
}
