/*
 * When it receives OnFell, plays the ground-impact clip through SoundController.
 */
using UnityEngine;

public class CharacterFx : MonoBehaviour
{
    void OnFell ()
    {
	Singleton<SoundController>.Instance.PlaySound (Singleton<SoundController>.Instance.CharacterSounds.ImpactOnTheGround);
    }
}
