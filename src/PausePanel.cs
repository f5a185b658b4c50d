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


    /// <summary>
    /// The checks are not chained with else, but one object can match only one button.
    /// </summary>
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
        print("ChangeMusic: " + UIToggle.current.value);
    }

    public void ChangeEffects()
    {
        print("ChangeEffects: " + UIToggle.current.value);
    }


    public void OnMenuClick()
    {
        Singleton<GameUIController>.Instance.ShowExitConfirm();
    }


    public void OnResumeClick()
    {
        Singleton<PGameController>.Instance.Resume();
    }
}
