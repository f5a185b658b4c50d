/*
 * Drives a three-lane runner character. It turns swipes and arrow keys into lane changes, jumps
 * and crouches, keeps the jockey and horse animators in step, and moves a follow camera each
 * frame. Lane changes, the jump arc and the crouch camera dip run as iTween value tweens. Their
 * update callbacks (Move, RotateBody, JumpProgress, SetCameraHeight) write into shared fields or
 * the transform, and Update applies the rest. The State property decides which input is honoured
 * and whether Update moves anything; it is set through the private state methods, and each
 * assignment is broadcast. Death effects are picked by a trigger-name string, and a debug panel
 * that drives every state by hand appears only in scenes whose name contains "playground".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Amulets;
using UnityEngine;

#region bumps class

/// <summary>
/// Three particle systems for impact effects, one per bump kind, assigned in the inspector.
/// </summary>
[Serializable]
public class Bumps
{
    public ParticleSystem TopPS;
    public ParticleSystem BottomPS;
    public ParticleSystem BothPS;

    public enum BumpType
    {
        Top,
        Bottom,
        Both
    }

    /// <summary>
    /// Plays the system that matches the kind. Each case calls Play directly, so the matching
    /// system must be assigned.
    /// </summary>
    public void Bump(BumpType bumpType)
    {
        switch (bumpType)
        {
            case (BumpType.Both):
                BothPS.Play();
                break;
            case (BumpType.Top):
                TopPS.Play();
                break;
            case (BumpType.Bottom):
                BottomPS.Play();
                break;
        }
    }
}

#endregion

/// <summary>
/// The player's footprint in grid cells, used to scale the jump arc height and to size the editor
/// gizmo boxes.
/// </summary>
[Serializable]
public class PlayerCellSettings
{
    public Vector3 SizeInCells = new Vector3(1f, 2, 1);
    public float CellSize = 1.5f;
}

public class PlayerController : MonoBehaviour
{
    public Bumps Bumps;
    public Transform PlayerCamera;

    public PlayerCellSettings PlayerCellSettings;

    /// <summary>
    /// None is what a swipe shorter than the threshold yields; MoveControl ignores it.
    /// </summary>
    public enum ControlDirection
    {
        Up,
        Down,
        Left,
        Right,
        None,
    }

    public enum PlayerState
    {
        Idle,
        Pause,
        Run,
        TrainingRun,
        Dead
    }

    /// <summary>
    /// Awake sets this to the last controller that woke. PlayerPosition is a world-position
    /// snapshot taken once in Start.
    /// </summary>
    public static PlayerController instance;
    public static Vector3 PlayerPosition;

    /// <summary>
    /// Update treats a jump as peaked once the local height comes within 0.1 of this value.
    /// </summary>
    public float JumpHeight = 2f;
    public float DodgeAngle = 10f;
    public float DodgeDelay = 0.25f;
    /// <summary>
    /// Sets the iTween speed of the sideways move; the lean tween runs at half this speed.
    /// </summary>
    public float DodgeSpeed = 10f;
    public float RestoreAnlgeSpeed = 5f;

    public GameObject MaxGO;
    public GameObject LinaGO;

    [HideInInspector] public Color GizmosColor = Color.green;
    public float JumpsDistance = 5f;
    /// <summary>
    /// The default curve rises from 0 to 1 at mid-jump and falls back to 0. Awake turns its keys
    /// into _jumpPoints.
    /// </summary>
    public AnimationCurve JumpsCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));

    /// <summary>
    /// Reads base layer 0 only; HandWave and HandBonus use it so gestures play only during the run
    /// state.
    /// </summary>
    private bool IsRunState
    {
        get { return JockeyAnimator.GetCurrentAnimatorStateInfo(0).nameHash == runState; }
    }

    public Amulets.Shield Shield;
    public Amulets.Owl Owl;

    public GameObject DrawnParticles;

    public Animator JockeyAnimator;
    public Animator HorseAnimator;
    public TriggerObject TopCollider;
    public TriggerObject BottomCollider;

    /// <summary>
    /// How far the camera drops, in local units, at the deepest point of a crouch dip.
    /// </summary>
    public float CameraHeightThreshold = 1f;

    /// <summary>
    /// Hashes of full state paths, compared against nameHash. The "Base." states are read on layer
    /// 0 and the "Gestures." states on layer 1.
    /// </summary>
    private static readonly int crouchState1 = Animator.StringToHash("Base.crouch1");
    private static readonly int crouchState2 = Animator.StringToHash("Base.crouch2");
    private static readonly int runState = Animator.StringToHash("Base.run");
    private static readonly int jumpState = Animator.StringToHash("Base.jump");
    private static readonly int waveState = Animator.StringToHash("Gestures.wave");
    private static readonly int turnbackState = Animator.StringToHash("Gestures.turnback");
    private static readonly int bonusState = Animator.StringToHash("Gestures.bonus");

    /// <summary>
    /// Lane index from -1 to 1 (left, middle, right). _lastTrackIndex keeps the lane before the
    /// last change so the lean direction can be picked.
    /// </summary>
    private int _trackIndex;
    private int _lastTrackIndex;

    /// <summary>
    /// Time.time at which the crouch began; Update ends the crawl once a clip length has passed
    /// since then.
    /// </summary>
    private float _lastDownTime;

    private bool _isCrawling;
    private bool _isJumping;

    /// <summary>
    /// The move tween writes only x, and Update copies that x onto the transform each frame.
    /// </summary>
    private Vector3 _targetPosition;

    /// <summary>
    /// Local-space points built in Awake from the JumpsCurve keys; JumpProgress reads only their y
    /// along the path.
    /// </summary>
    private Vector3[] _jumpPoints;

    private float _sinAngleCoef;
    private float _targetSinAngle;
    private float _rotateCoef;

    private Vector3 _playerCamStartPos;
    private Vector3 _playerCamStartRot;

    private float _jumpActionTime;
    /// <summary>
    /// Real time of the last turnback gesture. Update triggers another after 10 seconds of running,
    /// and stateRun resets it.
    /// </summary>
    private float _lastTurnbackTime;
    private float moveTime;

    /// <summary>
    /// Current phase of the crouch camera dip, from 0 to PI. A new crouch tweens on from this
    /// value, so an interrupted dip continues smoothly.
    /// </summary>
    private float _cameraHeight;

    private PlayerState _playerState;

    public delegate void SwipeGestureEvent(ControlDirection direction);

    /// <summary>
    /// Raised by OnSwipe with the recognised direction before the move is applied. Each call site
    /// checks it for null, because it may have no subscribers.
    /// </summary>
    public event SwipeGestureEvent OnSwipeGesture;

    private int TrackIndex
    {
        get { return _trackIndex; }
        set
        {
            // Clamping means a swipe past the edge lane leaves the value unchanged, so the early
            // return skips the sound and the tweens.
            value = Mathf.Clamp(value, -1, 1);
            if (_trackIndex == value)
                return;
            _lastTrackIndex = _trackIndex;

            _trackIndex = value;
            Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.CharacterSounds.ChangeLanes);

            // Stops any running lane move by name, so a quick second swipe restarts from the
            // current x instead of two tweens fighting.
            iTween.StopByName("move");
            // Tweens x from where it is now to lane times 2 (lane spacing 2, so lane 1 is x 2,
            // lane -1 is x -2) at constant speed, feeding Move.
            iTween.ValueTo(gameObject, iTween.Hash("name", "move", "from", _targetPosition.x, "to", _trackIndex * 2f, "speed", DodgeSpeed, "easetype", iTween.EaseType.linear, "onupdate", "Move", "onupdatetarget", gameObject));

            iTween.StopByName("rotate");
            // Tweens 0 to +1 when moving right and 0 to -1 when moving left; RotateBody turns this
            // into a lean that returns to straight.
            iTween.ValueTo(gameObject, iTween.Hash("name", "rotate", "from", 0, "to", _trackIndex > _lastTrackIndex ? 1 : -1, "speed", DodgeSpeed / 2f, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "RotateBody", "onupdatetarget", gameObject));
        }
    }

    /// <summary>
    /// Builds the jump path. For each key, y is value*2*CellSize and z is time*JumpsDistance,
    /// offset by the starting local position. With the defaults, the middle key (0.5, 1) gives (0,
    /// 3, 2.5) plus the start position.
    /// </summary>
    private void Awake()
    {
        instance = this;

        Vector3 startPos = transform.localPosition;
        _jumpPoints = new Vector3[JumpsCurve.keys.Length];
        for (int i = 0; i < _jumpPoints.Length; i++)
        {
            Keyframe keyframe = JumpsCurve.keys[i];
            _jumpPoints[i] = new Vector3(0f, keyframe.value * 2f * PlayerCellSettings.CellSize, keyframe.time * JumpsDistance) + startPos;
        }

        // An amulet pickup plays the bonus gesture and a crystal pickup plays the wave; both play
        // only while running.
        Messenger.AddListener<AmuletType>("GameGotAmulet", OnGotAmulet);
        Messenger.AddListener("GameGotCrystal", OnGotCrystal);
    }

    private void OnGotCrystal()
    {
        HandWave();
    }

    /// <summary>
    /// Fires the turnback trigger unless gesture layer 1 already plays it. The timer is reset only
    /// when the trigger actually fires.
    /// </summary>
    private void TurnBack()
    {
        if (JockeyAnimator.GetCurrentAnimatorStateInfo(1).nameHash != turnbackState)
        {
            JockeyAnimator.SetTrigger("turnback");
            _lastTurnbackTime = Time.realtimeSinceStartup;
        }
    }

    private void OnGotAmulet(AmuletType amuletType)
    {
        HandBonus();
    }

    /// <summary>
    /// Captures the camera's starting pose. Reset restores the position from it, SetCameraHeight
    /// offsets y from it, and Update tilts relative to its rotation.
    /// </summary>
    private void Start()
    {
        PlayerPosition = transform.position;
        _playerCamStartPos = PlayerCamera.localPosition;
        _playerCamStartRot = PlayerCamera.localEulerAngles;
        _trackIndex = _lastTrackIndex = 0; // default track
        _targetPosition = transform.localPosition;
    }

    public void Restart()
    {
        stateIdle();
    }

    /// <summary>
    /// Shows the model for the current hero and points JockeyAnimator at its Animator. Any other
    /// hero type leaves models and animator as they were.
    /// </summary>
    public void UpdateHero()
    {
        switch (CurrentUser.HeroType)
        {
            case HeroType.Max:
                MaxGO.SetActive(true);
                LinaGO.SetActive(false);
                JockeyAnimator = MaxGO.GetComponent<Animator>();
                break;
            case HeroType.Lina:
                LinaGO.SetActive(true);
                MaxGO.SetActive(false);
                JockeyAnimator = LinaGO.GetComponent<Animator>();
                break;
        }
    }

    /// <summary>
    /// UpdateHero runs before stateIdle so the idle animation plays on the selected hero's
    /// animator. OnDisable removes the same three handlers.
    /// </summary>
    private void OnEnable()
    {
        UpdateHero();
        Gesture.onSwipeE += OnSwipe;
        TopCollider.OnTriggerEvent += OnCustomTriggerEvent;
        BottomCollider.OnTriggerEvent += OnCustomTriggerEvent;
        stateIdle();
    }

    public void Run(bool isTraining)
    {
        if (isTraining)
            stateTrainingRun();
        else
            stateRun();
    }

    public void Run()
    {
        stateRun();
    }

    public void Die(string type)
    {
        stateDead(type);
    }

    public void Pause()
    {
        statePause();
    }

    /// <summary>
    /// Goes through stateRun, which restores the animator speeds that statePause set to zero.
    /// </summary>
    public void Resume()
    {
        stateRun();
    }

    public void HandWave()
    {
        // The wave fires only while the base layer runs and the gesture layer is not already
        // waving, so repeated crystals don't restart it mid-wave.
        if (IsRunState)
            if (JockeyAnimator.GetCurrentAnimatorStateInfo(1).nameHash != waveState)
                JockeyAnimator.SetTrigger("wave");
    }

    public void HandBonus()
    {
        if (IsRunState)
            if (JockeyAnimator.GetCurrentAnimatorStateInfo(1).nameHash != bonusState)
                JockeyAnimator.SetTrigger("bonus");
    }

    private void OnCustomTriggerEvent(Collider other, GameObject trigger)
    {
    }

    /// <summary>
    /// The onupdate target of the "move" tween. It only records x; Update moves the transform.
    /// </summary>
    private void Move(float value)
    {
        _targetPosition.x = value;
    }

    private void RotateBody(float value)
    {
        // value runs from 0 to ±1, so sin(value*PI) is 0 at both ends and peaks halfway. With
        // DodgeAngle 10, a right move leans the body to 10 degrees at value 0.5 and back to 0; a
        // left move leans to -10.
        transform.localRotation = Quaternion.Euler(0, Mathf.Sin(value * Mathf.PI) * DodgeAngle, 0);
    }

    private void MoveLeft()
    {
        TrackIndex--;
    }

    private void MoveRight()
    {
        TrackIndex++;
    }

    /// <summary>
    /// Maps a direction to the same action a swipe would trigger. Unlike OnSwipe, it checks no
    /// state and does not broadcast ChangeTrack.
    /// </summary>
    public void MoveControl(ControlDirection direction)
    {
        switch (direction)
        {
            case (ControlDirection.Left):
                MoveLeft();
                break;
            case (ControlDirection.Right):
                MoveRight();
                break;
            case (ControlDirection.Down):
                Crouch();
                break;
            case (ControlDirection.Up):
                Jump();
                break;
        }
    }

    public static ControlDirection GetPlayerSwipeDirection(Vector2 direction)
    {
        // The dominant axis decides the kind of swipe. A tie (|x| equal to |y|) counts as
        // vertical.
        bool isHorizontalSwipe = Mathf.Abs(direction.x) > Mathf.Abs(direction.y);

        if (isHorizontalSwipe)
        {
            // Needs at least 30 along the dominant axis. Examples: (40, 10) gives Right, (20, 5)
            // gives None, and (-10, -35) gives Down.
            if (Mathf.Abs(direction.x) >= 30)
            {
                if (direction.x > 0)
                {
                    return ControlDirection.Right;
                }
                else
                {
                    return ControlDirection.Left;
                }
            }
        }
        else
        {
            if (Mathf.Abs(direction.y) >= 30)
            {
                if (direction.y > 0)
                {
                    return ControlDirection.Up;
                }
                else
                {
                    return ControlDirection.Down;
                }
            }
        }

        return ControlDirection.None;
    }

    private void OnSwipe(SwipeInfo sw)
    {
        // Only the first finger counts, and only in Run, so a training run ignores swipes here.
        if (sw.index != 0)
            return;

        if (State != PlayerState.Run)
            return;

        bool isHorizontalSwipe = Mathf.Abs(sw.direction.x) > Mathf.Abs(sw.direction.y);
        print(string.Format("Swipe: direction {0}", sw.direction));

        if (isHorizontalSwipe)
        {
            if (Mathf.Abs(sw.direction.x) >= 30)
            {
                // Snapshot of the lane, so ChangeTrack is broadcast only when the setter actually
                // moved and not on a swipe against the edge.
                int trackIndex = _trackIndex;
                if (sw.direction.x > 0)
                {
                    if (OnSwipeGesture != null) OnSwipeGesture(ControlDirection.Right);
                    MoveRight();
                }
                else
                {
                    if (OnSwipeGesture != null) OnSwipeGesture(ControlDirection.Left);
                    MoveLeft();
                }

                if (trackIndex != _trackIndex)
                {
                    Messenger.Broadcast(PlayerActions.ChangeTrack);
                }
            }
        }
        else
        {
            if (Mathf.Abs(sw.direction.y) >= 30)
            {
                if (sw.direction.y > 0)
                {
                    if (OnSwipeGesture != null) OnSwipeGesture(ControlDirection.Up);
                    Jump();
                }
                else
                {
                    if (OnSwipeGesture != null) OnSwipeGesture(ControlDirection.Down);
                    Crouch();
                }
            }
        }
    }

    private void OnDisable()
    {
        Gesture.onSwipeE -= OnSwipe;
        TopCollider.OnTriggerEvent -= OnCustomTriggerEvent;
        BottomCollider.OnTriggerEvent -= OnCustomTriggerEvent;
    }

    private void Update()
    {
        // While paused, nothing below runs: no input, no shield check, no movement.
        if (State == PlayerState.Pause)
            return;

        if (Shield.IsActive && Singleton<AmuletManager>.Instance != null)
        {            
            // The shield's Out is called on each frame that the invincibility time coefficient is
            // strictly between 0.9 and 1 while the shield still reports active.
            float t = Singleton<AmuletManager>.Instance.GetAmuletTimeCoef(AmuletType.Invincibility); // Shield Amulet Time coef
            if (t < 1f && t > 0.9f) {
                Shield.Out();
            }
        }

        if (State == PlayerState.Run)
        {
            // Jump and crouch exclude each other in one frame; crouch wins if both keys go down.
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                Crouch();
            }
            else if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                Jump();
            }

            // Same snapshot as in OnSwipe, so ChangeTrack is broadcast only on a real lane change.
            int trackIndex = _trackIndex;

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                MoveRight();
            }
            else if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                MoveLeft();
            }

            if (trackIndex != _trackIndex)
            {
                Messenger.Broadcast(PlayerActions.ChangeTrack);
            }

            // Plays a turnback gesture after 10 seconds of real time since the last one or since
            // running began.
            if (Time.realtimeSinceStartup - _lastTurnbackTime > 10f)
            {
                TurnBack();
            }
        }

        if (_isCrawling)
        {
            var currentState = JockeyAnimator.GetCurrentAnimatorStateInfo(0);
            // Compares against the length of whatever base-layer state plays now, not the one from
            // the crouch. Once that time has passed, the top collider that Crouch disabled comes
            // back.
            if (Time.time - _lastDownTime >= currentState.length)
            {
                _isCrawling = false;
                TopCollider.collider.enabled = true;
            }
        }

        if (_isJumping)
        {
            // The flag clears once the height is within 0.1 of JumpHeight or above it.
            if (JumpHeight - transform.localPosition.y < 0.1f)
            {
                _isJumping = false;
                _targetPosition.y = 0f;
            }
        }

        // The bottom collider is active only while the player is within 0.1 of the ground, so it
        // is off for most of a jump.
        BottomCollider.collider.enabled = !(transform.localPosition.y > 0.1f);

        // Only Run, TrainingRun and Dead keep applying the lane x and the camera follow; Idle
        // stops here.
        if (State != PlayerState.Run && State != PlayerState.TrainingRun && State != PlayerState.Dead)
            return;

        {
            moveTime += Time.deltaTime * DodgeSpeed;

            // Only x is driven here. y comes from the JumpProgress tween, and z is left as it is.
            Vector3 playerHorPos = transform.localPosition;
            playerHorPos.x = _targetPosition.x;

            transform.localPosition = playerHorPos;

            // move camera relative to player
            var cameraPos = PlayerCamera.localPosition;
            // The camera eases toward the player's world x by a fraction of 10*deltaTime per
            // frame, so it trails behind lane changes.
            cameraPos.x = Mathf.Lerp(cameraPos.x, transform.position.x, Time.deltaTime * 10f); // Camera X Lerp Time coef
            PlayerCamera.localPosition = cameraPos;

            // laneOffset is how far the player still is from the target lane, in lanes (lane spacing
            // 2). Example: heading to lane 1 (x 2) from x 0 gives 1, and the sine roll is zero at
            // both ends and peaks halfway.
            float laneOffset = (2f * _trackIndex - transform.localPosition.x) / 2f;
            laneOffset = Mathf.Clamp(laneOffset, -1f, 1f);

            // Pitch drops by 1.5 degrees per unit of the player's world height. Roll adds the sine
            // of the lane offset, scaled to at most 2 degrees either way.
            Quaternion targetCamRot = Quaternion.Euler(_playerCamStartRot.x - (transform.position.y * 1.5f),
                _playerCamStartRot.y, (_playerCamStartRot.z + Mathf.Sin(-laneOffset * Mathf.PI) * 2));
            PlayerCamera.localRotation = targetCamRot;
        }
    }

    /// <summary>
    /// Previews the jump arc in the editor. It uses the same formula as Awake, but from the world
    /// position at ground level, with one box per curve key plus a red forward ray.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawRay(transform.position + new Vector3(0f, 1f, 0f), Vector3.forward * 3f);

        Gizmos.color = GizmosColor;
        Vector3 startPos = transform.position;
        startPos.y = 0f;

        for (int i = 0; i < JumpsCurve.keys.Length; i++)
        {
            Keyframe keyframe = JumpsCurve.keys[i];
            Vector3 pos = new Vector3(0f, keyframe.value * 2 * PlayerCellSettings.CellSize, keyframe.time * JumpsDistance) + startPos;
            // Lifts each box by half its height so its bottom rests on the key's point. With the
            // defaults, the offset is 2/2*1.5 = 1.5 and the box is 1.5 by 3 by 1.5.
            float pHeight = (PlayerCellSettings.SizeInCells.y / 2) * PlayerCellSettings.CellSize;
            Gizmos.DrawCube(pos + new Vector3(0f, pHeight, 0f), PlayerCellSettings.SizeInCells * PlayerCellSettings.CellSize);
        }
    }

    public void ShieldState(bool isShow)
    {
        // Checks IsActive first, so asking for the current state again does not replay the In or
        // Out transition.
        if (isShow)
        {
            if (!Shield.IsActive)
                Shield.In();
        }
        else
        {
            if (Shield.IsActive)
                Shield.Out();
        }
    }

    public void OwlState(bool isShow)
    {
        // Unlike ShieldState, this calls In or Out without checking whether the owl is already
        // shown.
        if (isShow)
            Owl.In();
        else
            Owl.Out();
    }

    /// <summary>
    /// Puts the root at the local origin in the centre lane, stops iTweens on the horse and jockey
    /// objects, and zeroes their local positions, the jockey parent's position and both rotations.
    /// </summary>
    private void Reset()
    {
        transform.localPosition = Vector3.zero;
        _targetPosition = transform.localPosition;
        _lastTrackIndex = _trackIndex = 0;

        // A zero start position means Start has not captured the camera pose yet, so the camera is
        // left where it is.
        if (_playerCamStartPos != Vector3.zero)
            PlayerCamera.localPosition = _playerCamStartPos;

        iTween.Stop(HorseAnimator.gameObject);
        iTween.Stop(JockeyAnimator.gameObject);

        var jockeysTransform = JockeyAnimator.transform.parent;
        var vec = Vector3.zero;

        HorseAnimator.transform.localPosition = vec;
        vec = Vector3.zero;

        JockeyAnimator.transform.localPosition = vec;

        jockeysTransform.localPosition = vec;
        JockeyAnimator.transform.localRotation = HorseAnimator.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// value runs from 0 to 1 from the jump tween. PointOnPath interpolates along _jumpPoints, and
    /// only its y is used, so the lane x and the z stay put.
    /// </summary>
    private void JumpProgress(float value)
    {
        Vector3 pos = transform.localPosition;
        pos.y = iTween.PointOnPath(_jumpPoints, value).y;

        transform.localPosition = pos;
    }

    private void Jump()
    {        
        // Refuses while the player is higher than 0.2, which blocks a second jump in mid-air.
        if (transform.localPosition.y > 0.2f)
            return;

        JockeyAnimator.SetTrigger("jump");
        HorseAnimator.SetTrigger("jump");

        _isJumping = true;
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0,
            "to", 1,
            "time", 0.7f,
            "onupdatetarget", gameObject,
            "onupdate", "JumpProgress",
            "easetype", iTween.EaseType.linear));
        // The landing sound is timed to the 0.7-second tween above; the two durations need to stay
        // equal.
        Invoke("JumpLanded", 0.7f);

        Messenger.Broadcast(PlayerActions.Jump);

        Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.CharacterSounds.JumpStart);
    }

    private void JumpLanded()
    {
        Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.CharacterSounds.landingAfterJump);
    }

    private void Crouch()
    {
        AnimatorStateInfo stateInfo = JockeyAnimator.GetCurrentAnimatorStateInfo(0);
        // Ignores the request while the base layer is already in either crouch state.
        if (stateInfo.nameHash == crouchState1 || stateInfo.nameHash == crouchState2)
            return;

        JockeyAnimator.SetTrigger("crouch");
        HorseAnimator.SetTrigger("crouch");
        // Turns off only the top collider's Collider; Update turns it back on when the crawl time
        // runs out.
        TopCollider.collider.enabled = false;

        _lastDownTime = Time.time;
        _isCrawling = true;
        Messenger.Broadcast(PlayerActions.Crouch);

        iTween.StopByName("cameraHeight");
        // The phase goes from its current value to PI over one second. SetCameraHeight takes its
        // sine, so the camera sinks by CameraHeightThreshold at PI/2 and is back at start height
        // at PI. From 0, after about half a second the camera sits one threshold below its start.
        iTween.ValueTo(gameObject, iTween.Hash(
            "name", "cameraHeight",
            "from", _cameraHeight,
            "to", Math.PI,
            "time", 1,
            "onupdatetarget", gameObject,
            "onupdate", "SetCameraHeight",
            "easetype", iTween.EaseType.easeInOutSine,
            "oncomplete", "OnSetCameraHeightComplete"));
    }

    private void OnSetCameraHeightComplete()
    {
        // Resets the phase so the next crouch plays a full dip from 0.
        _cameraHeight = 0f;
    }

    private void SetCameraHeight(float value)
    {
        _cameraHeight = value;
        Vector3 pos = PlayerCamera.localPosition;
        // Offsets from the start height rather than the current one, so the dip never accumulates
        // drift.
        pos.y = _playerCamStartPos.y - Mathf.Sin(value) * CameraHeightThreshold;
        PlayerCamera.localPosition = pos;
    }

    /// <summary>
    /// Dies first, so State becomes Dead before the player slides to the given world z over half a
    /// second.
    /// </summary>
    public void Drown(Vector3 pos)
    {
        Die("drown");
        iTween.MoveTo(gameObject, iTween.Hash("z", pos.z, "time", 0.5f));
    }

    public void Fall()
    {
        Die("fall");
        // Sinks to local y -2 over 1.5 seconds after the death state is set.
        iTween.MoveTo(gameObject, iTween.Hash("y", -2f, "time", 1.5f, "islocal", true));
    }

    /// <summary>
    /// Started from the "drown" death case; shows the drowning particles for 1.5 seconds and then
    /// hides them.
    /// </summary>
    private IEnumerator DrowningPlayer()
    {
        DrawnParticles.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        DrawnParticles.SetActive(false);
    }

    private void OnGUI()
    {
        // The scene name is compared case-insensitively, so any scene containing "playground"
        // shows the panel and accepts its key shortcuts.
        if (Application.loadedLevelName.ToLower().IndexOf("playground") == -1)
            return;

        // Main Actions
        GUILayout.Label("Main Actions");

        GUILayout.BeginHorizontal();

        if (GUILayout.Button("Idle (I)") || Input.GetKeyDown(KeyCode.I))
        {
            stateIdle();
        }

        if (GUILayout.Button("Pause (P)") || Input.GetKeyDown(KeyCode.P))
        {
            statePause();
        }

        if (GUILayout.Button("Run (R)") || Input.GetKeyDown(KeyCode.R))
        {
            stateRun();
        }

        if (GUILayout.Button("Jump"))
        {
            Jump();
        }

        if (GUILayout.Button("Crouch (C)") || Input.GetKeyDown(KeyCode.C))
        {
            Crouch();
        }

        GUILayout.EndHorizontal();

        // Death Actions
        DeathActionsGUI();

        // Other Actions
        GUILayout.Label("Other Actions");

        GUILayout.BeginHorizontal();

        if (GUILayout.Button("Wave (W)") || Input.GetKeyDown(KeyCode.W))
        {
            HandWave();
        }
        if (GUILayout.Button("Bonus (B)") || Input.GetKeyDown(KeyCode.B))
        {
            HandBonus();
        }
        if (GUILayout.Button("Turnback (T)") || Input.GetKeyDown(KeyCode.T))
        {
            TurnBack();
        }

        // The button label, and the action it takes, flip with the shield's current state.
        if (Shield.IsActive)
        {
            if (GUILayout.Button("Shield Off (S)") || Input.GetKeyDown(KeyCode.S))
            {
                ShieldState(false);
            }
        }
        else
        {
            if (GUILayout.Button("Shield On (S)") || Input.GetKeyDown(KeyCode.S))
            {
                ShieldState(true);
            }
        }
        if (Owl.IsActive)
        {
            if (GUILayout.Button("Owl Off (O)") || Input.GetKeyDown(KeyCode.O))
            {
                OwlState(false);
            }
        }
        else
        {
            if (GUILayout.Button("Owl On (O)") || Input.GetKeyDown(KeyCode.O))
            {
                OwlState(true);
            }
        }

        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Each button calls Reset before dying, so every death animation starts from the centre lane
    /// in a clean pose.
    /// </summary>
    private void DeathActionsGUI()
    {
        GUILayout.Label("Death Actions");

        GUILayout.BeginHorizontal();

        if (GUILayout.Button("hit_top (1)") || Input.GetKeyDown(KeyCode.Alpha1))
        {
            Reset();
            stateDead("hit_top");
        }

        if (GUILayout.Button("hit_both (2)") || Input.GetKeyDown(KeyCode.Alpha2))
        {
            Reset();
            stateDead("hit_both");
        }

        if (GUILayout.Button("hit_bottom (3)") || Input.GetKeyDown(KeyCode.Alpha3))
        {
            Reset();
            stateDead("hit_bottom");
        }

        if (GUILayout.Button("drown (4)") || Input.GetKeyDown(KeyCode.Alpha4))
        {
            Reset();
            stateDead("drown");
        }

        if (GUILayout.Button("hit_top_camera (5)") || Input.GetKeyDown(KeyCode.Alpha5))
        {
            Reset();
            stateDead("hit_top_camera");
            iTween.MoveTo(JockeyAnimator.transform.parent.gameObject, iTween.Hash("y", 2f, "z", -1.78f, "time", 0.45f, "easetype", iTween.EaseType.easeOutSine));
        }

        if (GUILayout.Button("fall (6)") || Input.GetKeyDown(KeyCode.Alpha6))
        {
            Reset();
            stateDead("fall");
        }

        GUILayout.EndHorizontal();
    }

    public void TrainingRun()
    {
        stateTrainingRun();
    }

    /// <summary>
    /// Every assignment broadcasts PlayerStateChanged, even when the value does not change.
    /// </summary>
    public PlayerState State
    {
        get { return _playerState; }
        set
        {
            _playerState = value;
            Messenger.Broadcast(GameEvents.PlayerStateChanged, _playerState);
        }
    }

    /// <summary>
    /// Resets the pose and turns both trigger components back on after a death, which disables
    /// them. It zeroes the positions again, plays Idle on both animators, returns to the centre
    /// lane and sets Idle.
    /// </summary>
    private void stateIdle()
    {
        Reset();
        TopCollider.enabled = true;
        BottomCollider.enabled = true;

        var jockeysTransform = JockeyAnimator.transform.parent;
        var vec = Vector3.zero;
        HorseAnimator.transform.localPosition = vec;

        vec = Vector3.zero;
        JockeyAnimator.transform.localPosition = vec;

        vec = Vector3.zero;
        transform.localPosition = vec;
        jockeysTransform.localPosition = vec;

        PlayAnimation("Idle");
        _trackIndex = 0;
        State = PlayerState.Idle;
    }

    private void PlayAnimation(string animationName)
    {
        // Both animators jump straight to a state of the same name, so horse and jockey restart
        // together.
        JockeyAnimator.Play(animationName);
        HorseAnimator.Play(animationName);
    }

    /// <summary>
    /// Turns off the shield and owl and disables both triggers so no more hits register. It fires
    /// the death trigger named by type on both animators and plays that type's effect; unknown
    /// types get only the trigger. State is set last, so listeners see Dead after the effects have
    /// started.
    /// </summary>
    private void stateDead(string type)
    {
        Shield.Off();
        OwlState(false);
        TopCollider.enabled = BottomCollider.enabled = false;

        JockeyAnimator.SetTrigger(type);
        HorseAnimator.SetTrigger(type);

        print("type " + type);
        switch (type)
        {
            case ("hit_both"):
                Bumps.Bump(Bumps.BumpType.Both);
                break;
            case ("fall"):
                Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.CharacterSounds.FlightBeforeTheFall);
                Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.CharacterSounds.FallingIntoTheAbyss);
                break;
            case ("drown"):
                Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.CharacterSounds.FellIntoTheWater);
                StartCoroutine(DrowningPlayer());
                break;
            case ("hit_top_camera"):
                Bumps.Bump(Bumps.BumpType.Top);
                // Moves the jockey's parent up and back in local space over 0.3 seconds.
                iTween.MoveTo(JockeyAnimator.transform.parent.gameObject, iTween.Hash("y", 2f, "z", -1.78f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
                break;
            case ("hit_top"):
                Bumps.Bump(Bumps.BumpType.Top);
                // Moves the horse forward to local z 10 at a constant speed of 5.
                iTween.MoveTo(HorseAnimator.gameObject, iTween.Hash("z", 10, "islocal", true, "easetype", iTween.EaseType.linear, "speed", 5));
                break;
            case ("hit_bottom"):
                Bumps.Bump(Bumps.BumpType.Bottom);
                iTween.MoveTo(JockeyAnimator.gameObject, iTween.Hash("z", 3, "islocal", true, "easetype", iTween.EaseType.easeOutSine, "time", 0.5f));
                break;
        }

        State = PlayerState.Dead;
    }

    private void stateTrainingRun()
    {
        // Unlike stateRun, this does not reset after a death or restart the turnback timer.
        JockeyAnimator.speed = 1f;
        HorseAnimator.speed = 1f;
        PlayAnimation("run");
        State = PlayerState.TrainingRun;
    }

    /// <summary>
    /// The context menu entry lets running be started from the inspector.
    /// </summary>
    [ContextMenu("state Run")]
    private void stateRun()
    {
        // Coming from Dead, the pose is reset first. Coming from Pause, restoring the animator
        // speeds below is enough.
        switch (State)
        {
            case (PlayerState.Pause):
                break;
            case (PlayerState.Dead):
                Reset();
                break;
        }

        JockeyAnimator.speed = 1f;
        HorseAnimator.speed = 1f;
        PlayAnimation("run");
        _lastTurnbackTime = Time.realtimeSinceStartup;
        State = PlayerState.Run;
    }

    private void statePause()
    {
        // Freezing both animators at speed 0 holds the current pose; stateRun and stateTrainingRun
        // set the speed back to 1.
        JockeyAnimator.speed = HorseAnimator.speed = 0f;
        State = PlayerState.Pause;
    }
}
