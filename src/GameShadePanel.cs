/*
 * Fades this object in or out on "ChangeState" game-state messages using 0.2-second alpha tweens.
 * Continue fades it in after a one-second delay, RunPause and GameOver fade it in at once, and any
 * other state fades it out.
 */
using UnityEngine;

public class GameShadePanel : MonoBehaviour {

    void Start()
    {
        Messenger.AddListener<PGameController.GameState>("ChangeState", OnGameStateChanged);
    }

    void OnGameStateChanged(PGameController.GameState gameState)
    {
        switch (gameState)
        {
            case PGameController.GameState.Continue:

                ShowShadePanel(1.0f);

                break;

            case PGameController.GameState.RunPause:

            case PGameController.GameState.GameOver:

                ShowShadePanel(0.0f);

                break;

            default:

                HideShadePanel();

                break;
        }
    }

    void ShowShadePanel(float delay)
    {
        TweenAlpha tween = TweenAlpha.Begin(this.gameObject, 0.2f, 1.0f);

        tween.method = UITweener.Method.EaseOut;

        // The delay holds back the start of the tween, so after Continue the shade appears one
        // second after the message.
        tween.delay = delay;
    }

    void HideShadePanel()
    {
        TweenAlpha tween = TweenAlpha.Begin(this.gameObject, 0.2f, 0);

        tween.method = UITweener.Method.EaseIn;
    }
}
