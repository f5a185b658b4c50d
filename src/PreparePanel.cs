/*
 * Shows the countdown before a run: whenever the game controller's remaining prepare seconds
 * change, it swaps in the matching numbered sprite, fades and shrinks it in over 0.35 seconds, and
 * plays the countdown sound.
 */
using UnityEngine;

public class PreparePanel : MonoBehaviour
{

    public UISprite PrepareSprite;
    int _lastSecond = 100;

    void Start()
    {
    }


    void OnEnable()
    {
        // 100 is outside the counted seconds, so the first Update after enabling always plays a
        // step.
        _lastSecond = 100;
    }

    // Update is called once per frame
    void Update()
    {
        if (Singleton<PGameController>.Instance == null)
        {
            return;
        }

        int second = Singleton<PGameController>.Instance.PrepareTimeLast;
        if (_lastSecond != second)
        {
            _lastSecond = second;
            // Only the sprite number is clamped, while _lastSecond keeps the raw value: 5 and 4
            // both show prepare_3 and each replays the animation, and 0 shows prepare_1.
            second = Mathf.Clamp(second, 1, 3);
            PrepareSprite.spriteName = "prepare_" + second;
            PrepareSprite.MakePixelPerfect();
            TweenAlpha tweenAlpha = TweenAlpha.Begin(PrepareSprite.gameObject, 0.35f, 1f);
            tweenAlpha.from = 0f;
            tweenAlpha.method = UITweener.Method.EaseOut;
            TweenScale tweenScale = TweenScale.Begin(PrepareSprite.gameObject, 0.35f, Vector3.one);
            tweenScale.from = Vector3.one * 1.5f;
            tweenScale.method = UITweener.Method.EaseOut;
            Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.GUISounds.DestructionFiguresCountdown);
        }
    }
}
