/*
 * On each enable, shows only the sprite that matches the stored hero choice.
 */
using UnityEngine;

public class CharSpriteSwitcher : MonoBehaviour
{
    public UISprite Max;
    public UISprite Lina;

    void OnEnable ()
    {
	Max.enabled = (CurrentUser.HeroType == HeroType.Max);
	Lina.enabled = (CurrentUser.HeroType == HeroType.Lina);
    }
}
