/*
 * Shows footstep dust and plays a step sound for a running character when animation events report
 * a foot touching the ground. Awake caches the animator, the audio source and the clip count.
 * OnEnable sets the step volume from the user's sound setting each time the object is enabled.
 */
using UnityEngine;

public class TraxController : MonoBehaviour
{
    public Transform LeftLeg;
    public Transform RightLeg;
    public ParticleSystem LeftLegDustPS;
    public ParticleSystem RightLegDustPS;

    public AudioClip[] StepSounds;

    private AudioSource _audioSource;
    private int _stepSoundsCount;
    private Animator _animator;
    private Vector3 _legPos;

	// Use this for initialization
    void Awake()
    {
        _animator = gameObject.GetComponent<Animator>();

        _stepSoundsCount = StepSounds.Length;
        _audioSource = GetComponent<AudioSource>();
	}

    private void OnEnable()
    {
        _audioSource.volume = CurrentUser.IsSound ? 1 : 0;
    }

    /// <summary>
    /// Вызывается через AnimationEvents
    /// </summary>
    /// <param name="index"></param>
    private void OnRunLegGround(int index)
    {
        // The clip index falls in the range from 0 to the clip count minus 1, because the int
        // overload excludes the maximum.
        var rnd = UnityEngine.Random.Range(0, _stepSoundsCount);

        // Index 1 means the left foot; any other value is handled as the right foot.
        if (index == 1)
        {
            if (LeftLeg != null)
            {
                _legPos = LeftLeg.position;
                // Setting y to zero puts the dust on the ground under the foot instead of at the
                // foot's height.
                _legPos.y = 0;
                LeftLegDustPS.transform.position = _legPos;
                LeftLegDustPS.Play();
                _audioSource.PlayOneShot(StepSounds[rnd]);
            }
        }
        else
        {
            if (RightLeg != null)
            {
                _legPos = RightLeg.position;
                _legPos.y = 0;
                RightLegDustPS.transform.position = _legPos;
                RightLegDustPS.Play();
            }
            _audioSource.PlayOneShot(StepSounds[rnd]);
        }
    }
}
