/*
 * Handles the pause screen: resuming the game, asking for exit confirmation before leaving, and
 * saving the music and sound toggles to the user's settings before broadcasting the change.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour
{

    public GameObject ContinueButton;
    public GameObject MainMenuButton;

    void Awake()
    {
        UIEventListener.Get(ContinueButton).onClick += OnClick;
        UIEventListener.Get(MainMenuButton).onClick += OnClick;
    }


    void OnClick(GameObject go)
    {
        if (go == ContinueButton)
        {
            OnResumeClick();
        }

        if (go == MainMenuButton)
        {
            OnMenuClick();
        }
    }


    void Update()
    {
    }

    void OnEnable()
    {
    }


    public void ChangeMusic()
    {
        // Reads the toggle through UIToggle.current, so this relies on being called from a
        // UIToggle change notification.
        CurrentUser.IsMusic = UIToggle.current.value;
        Messenger.Broadcast(AppEvent.ChangeMusic);
    }

    public void ChangeEffects()
    {
        CurrentUser.IsSound = UIToggle.current.value;
        Messenger.Broadcast(AppEvent.ChangeSound);
    }


    public void OnMenuClick()
    {
        // The menu button opens the confirmation dialog instead of leaving at once.
        Singleton<GameUIController>.Instance.ShowExitConfirm();
    }


    public void OnResumeClick()
    {
        Singleton<PGameController>.Instance.Resume();
    }
}
