/*
 * Dims the screen with this sprite, starting at 0.6 alpha and fading between that value and zero
 * over 0.35 seconds as the app state changes. Home fades it in, Game fades it out, and other app
 * states leave it as it is.
 */
using UnityEngine;

public class HomeShadePanel : MonoBehaviour {

    private float _alpha = 0.6f;

	void Start ()
    {
        GetComponent<UISprite>().alpha = _alpha;

        Messenger.AddListener<MainController.AppState>(MainController.AppStateChanged, OnAppStateChanged);
    }

    /// <summary>
    /// Unsubscribing here stops the messenger from calling back into this component after it has
    /// been destroyed.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener<MainController.AppState>(MainController.AppStateChanged, OnAppStateChanged);
    }

    void OnGameStateChanged(PGameController.GameState gameState)
    {
        switch (gameState)
        {
            case PGameController.GameState.RunPause:

            case PGameController.GameState.TrainingPause:
            
            case PGameController.GameState.Continue:
            
            case PGameController.GameState.GameOver:
            
                ShowShadePanel();

                break;

            default:

                HideShadePanel();

                break;
        }
    }

    void OnAppStateChanged(MainController.AppState appState)
    {
        switch (appState)
        {
            case MainController.AppState.Home:

                ShowShadePanel();

                break;
     
            case MainController.AppState.Game:

                HideShadePanel();

                break;
        }
    }

    void ShowShadePanel()
    {
        // Showing tweens back to _alpha, not to full opacity, so the shade stays partly
        // see-through.
        TweenAlpha tween = TweenAlpha.Begin(this.gameObject, 0.35f, _alpha);

        tween.method = UITweener.Method.EaseOut;
    }

    void HideShadePanel()
    {
        TweenAlpha tween = TweenAlpha.Begin(this.gameObject, 0.35f, 0);

        tween.method = UITweener.Method.EaseIn;
    }
}
