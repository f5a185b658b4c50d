/*
 * Fades the single FadeSprite object's alpha with TweenAlpha. Show targets 1 and Hide targets 0,
 * either at once or over the given time.
 */
using UnityEngine;

public class FadeSprite : Singleton<FadeSprite>
{
    public static void Show()
    {
        TweenAlpha.Begin(Singleton<FadeSprite>.Instance.gameObject, 0f, 1f);
    }

	public static void Show(float time)
	{
		TweenAlpha.Begin(Singleton<FadeSprite>.Instance.gameObject, time, 1f);
	}

    public static void Hide()
    {
        TweenAlpha.Begin(Singleton<FadeSprite>.Instance.gameObject, 0f, 0f);
    }

	public static void Hide(float time)
	{
		TweenAlpha.Begin(Singleton<FadeSprite>.Instance.gameObject, time, 0f);
	}
}
