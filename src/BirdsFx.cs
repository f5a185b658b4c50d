/*
 * While sound is on at enable time, picks one random clip and plays it every 5 seconds after a
 * random 0 to 5 second delay. It stops when the object is disabled.
 */
using UnityEngine;

public class BirdsFx : MonoBehaviour
{
    public AudioClip[] AudioClips;

    int _clipIndex;

    void OnEnable ()
    {
	if (CurrentUser.IsSound) {
	    _clipIndex = Random.Range (0, AudioClips.Length);

	    InvokeRepeating ("BirdSong", Random.Range (0f, 5f), 5f);
	}
    }

    void OnDisable ()
    {
	CancelInvoke ("BirdSong");
    }

    void BirdSong ()
    {
	audio.PlayOneShot (AudioClips [_clipIndex]);
    }
}
