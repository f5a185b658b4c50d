/*
 * Plays music and sound effects in response to Messenger notifications. Awake subscribes to app
 * state, game state and the two settings toggles. App state picks the home or game music and
 * crossfades to it. Game state reapplies the user's volume settings, mutes everything on pause,
 * and starts or stops a timer that plays a random animal call for the current location. The
 * serializable clip groups only hold inspector-assigned clips; this class does not read them.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Serializable lets Unity show and save this group as a nested field of SoundController.
/// </summary>
[System.Serializable]
public class GUISounds
{
    public AudioClip AppearancePopups;
    public AudioClip ChangeScreens;
    public AudioClip PressingTheButton;
    public AudioClip PressingTheSecondary;
    public AudioClip AnotherOptionButtons;
    public AudioClip DestructionFiguresCountdown;
    public AudioClip MissionAccomplished;
    public AudioClip Loss;
}

[System.Serializable]
public class CharacterSounds
{
    public AudioClip JumpStart;
    public AudioClip landingAfterJump;
    public AudioClip Running;
    public AudioClip ChangeLanes;
    public AudioClip FellIntoTheWater;
    public AudioClip KickAboutTrispayka;
    public AudioClip ImpactAndDinosaurAndCharacter;
    public AudioClip HitObstacle;
    public AudioClip ImpactOnTheGround;
    public AudioClip FallingIntoTheAbyss;
    public AudioClip FlightBeforeTheFall;
}

[System.Serializable]
public class ItemSounds
{
    public AudioClip SelectionOfCrystal;
    public AudioClip SelectionAmulet;
    public AudioClip WorkAmulet;
    public AudioClip EndOfTheAmulet;
    public AudioClip ArtifactSelection;
}

/// <summary>
/// Has no fields, so its inspector group is empty.
/// </summary>
[System.Serializable]
public class DinoSounds
{
}

public class SoundController : Singleton<SoundController>
{
	public AudioClip HomeSound;
	public AudioClip GameSound;
	public AudioSource AmbientSource;
	public AudioSource FXSource;
    public AudioSource FXSource2;

    public GUISounds GUISounds;
    public CharacterSounds CharacterSounds;
    public ItemSounds ItemSounds;
    public DinoSounds DinoSounds;

    public AudioClip[] JungleClips;
    public AudioClip[] CaveClips;
    public AudioClip[] CanyonClips;

    public float AnimalFxPlayRate = 5f;

    /// <summary>
    /// Listeners are added here and never removed, so the messages keep targeting this object.
    /// </summary>
    void Awake()
    {
        Messenger.AddListener<MainController.AppState>(MainController.AppStateChanged, OnAppStateChanged);
        Messenger.AddListener<PGameController.GameState>(GameStateEvent.ChangeState, OnGameStateChanged);
        Messenger.AddListener(AppEvent.ChangeMusic, OnChangeMusic);
        Messenger.AddListener(AppEvent.ChangeSound, OnChangeSound);

        // Music ignores AudioListener.volume, so the sound toggle, which sets the listener volume,
        // mutes effects but not music; music gets its own volume.
        AmbientSource.ignoreListenerVolume = true;

        UpdateVolumes();
    }

    void UpdateVolumes()
    {
        // Both volumes are all or nothing: 1 when the user setting is on, 0 when it is off.
        AmbientSource.volume = CurrentUser.IsMusic ? 1 : 0;
        AudioListener.volume = CurrentUser.IsSound ? 1 : 0;
    }

    void OnGameStateChanged(PGameController.GameState gameState)
    {
        switch (gameState)
        {
            case PGameController.GameState.Prepare:
            case PGameController.GameState.Run:
            case PGameController.GameState.Home:
                UpdateVolumes();
                break;
            // Pause silences both music and effects; the next Prepare, Run or Home restores them
            // from the user settings.
            case PGameController.GameState.RunPause:
                AmbientSource.volume = 0;
                AudioListener.volume = 0;
                break;
            default:
                break;
        }

        // Taking the name from a delegate keeps the string given to InvokeRepeating and
        // CancelInvoke in step with the method name.
        var MethodName = new System.Action(PlayAnimalSound).Method.Name;

        if (gameState == PGameController.GameState.Run)
        {
            // The first animal call comes AnimalFxPlayRate seconds into Run and then repeats at
            // that interval; with the default of 5, calls play at 5 s, 10 s, 15 s and so on.
            InvokeRepeating(MethodName, AnimalFxPlayRate, AnimalFxPlayRate);
        }
        else
        {
            // Every state other than Run stops the calls, pause included.
            CancelInvoke(MethodName);
        }
    }

    void OnChangeSound()
    {
        UpdateVolumes();
    }

    void OnChangeMusic()
    {
        UpdateVolumes();
    }

    /// <summary>
    /// Any other app state leaves the current music playing.
    /// </summary>
    void OnAppStateChanged(MainController.AppState appState)
    {
        switch (appState)
        {
            case MainController.AppState.Home:
                StartCoroutine(SwitchAmbientSound(HomeSound));
                break;
            case MainController.AppState.Game:
                StartCoroutine(SwitchAmbientSound(GameSound));
                break;
        }
    }

    /// <summary>
    /// If the requested clip is already playing, nothing happens. Otherwise the music fades to
    /// volume 0 over half a second, the clip is swapped and restarted, and it fades back to 1 or 0
    /// according to the music setting. When nothing is playing, the clip starts at once at the
    /// source's current volume.
    /// </summary>
    IEnumerator SwitchAmbientSound(AudioClip audioClip)
	{
		if(AmbientSource.isPlaying)
		{
            if (AmbientSource.clip != audioClip)
            {
                iTween.AudioTo(AmbientSource.gameObject, 0, 1, 0.5f);

                yield return new WaitForSeconds(0.5f);

                AmbientSource.clip = audioClip;
                AmbientSource.Play();

                iTween.AudioTo(AmbientSource.gameObject, CurrentUser.IsMusic ? 1 : 0, 1, 0.5f);
            }
		}
		else
		{
			AmbientSource.clip = audioClip;
			AmbientSource.Play();
		}
	}

    public void PlaySound(AudioClip audioClip)
    {
        // PlayOneShot lets overlapping effects on FXSource play together instead of cutting each
        // other off.
        FXSource.PlayOneShot(audioClip);
    }

    public void PlayAnimalSound()
    {
        AudioClip clip = null;

        // A location type with no case here leaves clip null and reaches the error log.
        switch (CurrentGame.CurrentLocationType)
        {
            case PLocationType.Jungle:
                clip = GetRandomClipFromArray(JungleClips);
                break;
            case PLocationType.Cave:
                clip = GetRandomClipFromArray(CaveClips);
                break;
            case PLocationType.Canyon:
                clip = GetRandomClipFromArray(CanyonClips);
                break;
        }

        if (clip != null)
        {
            // Animal calls use their own source, separate from the effects played through
            // PlaySound.
            FXSource2.PlayOneShot(clip);
        }
        else
        {
            Debug.LogError("Для след. типа локации: " + CurrentGame.CurrentLocationType + " клип не найден.");
        }
    }

    static AudioClip GetRandomClipFromArray(AudioClip[] clipsArray)
    {
        // The int overload of Random.Range excludes the upper bound, so the index runs from 0 to
        // Length - 1; with three clips it is 0, 1 or 2.
        return clipsArray[Random.Range(0, clipsArray.Length)];
    }
}
