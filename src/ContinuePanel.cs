/*
 * Offers a paid continue after a run ends, with a five-second countdown that ends the run if the
 * player does nothing. OnEnable starts the countdown tween and shows the price, and
 * UpdateCountdown drives the ring and the seconds label. Yes and No both stop the tween before
 * acting, so the timeout cannot fire after a choice. Yes spends crystals and resumes the game
 * controller, or shows a message when the purchase fails.
 */
using UnityEngine;

public class ContinuePanel : MonoBehaviour
{
    public GameObject YesButton;
    public GameObject NoButton;
    public UILabel CrystalsLabel;
    public UISprite Countdown;
    public UILabel SeconsLeftLabel;
    public UILabel CrystalsCount;


    void Awake()
    {
        // Both buttons share one handler, which tells them apart by object identity.
        UIEventListener.Get(YesButton).onClick += OnClick;
        UIEventListener.Get(NoButton).onClick += OnClick;
    }


    void Start()
    {
    }


    private void OnClick(GameObject go)
    {
        if (go == YesButton)
        {
            Yes();
        }
        else if (go == NoButton)
        {
            No();
        }
    }


    void OnDisable()
    {
        // Stops the countdown so a hidden panel never reaches its completion callback and ends the
        // game.
        iTween.Stop(gameObject);
    }


    void OnEnable()
    {
        SeconsLeftLabel.gameObject.SetActive(true);
        Countdown.gameObject.SetActive(true);

        SeconsLeftLabel.enabled = true;
        // Tweens a value from 1 to 0 over 5 seconds, calling UpdateCountdown each step and No on
        // completion, so letting the time run out counts as declining.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 5, "onupdate", "UpdateCountdown", "onupdatetarget", gameObject, "oncomplete", "No", "oncompletetarget", gameObject));

        CrystalsCount.text = CurrentGame.ContinuePrice.ToString();
        CrystalsLabel.text = StringUtil.Ending(CurrentGame.ContinuePrice, LangStringsManager.GetString(LangStringNames.crystals_1), LangStringsManager.GetString(LangStringNames.crystals_2), LangStringsManager.GetString(LangStringNames.crystals_5));
    }


    void UpdateCountdown(float value)
    {
        // Dividing by 0.2 turns the 0..1 fill into whole seconds rounded up: 1 gives 5, 0.5 gives
        // 3 (2.5 rounded up), and 0 gives 0.
        SeconsLeftLabel.text = Mathf.CeilToInt(value / 0.2f).ToString();
        Countdown.fillAmount = value;
    }


    public void Yes()
    {
        iTween.Stop(gameObject);
        AnalyticsClient.LogEvent(AnalyticsEvents.PushContinueForCrystalsButton);

        SeconsLeftLabel.gameObject.SetActive(false);
        Countdown.gameObject.SetActive(false);

        bool isSuccess = CurrentUser.GetCrystalsForPurchase(CurrentGame.ContinuePrice);

        if (isSuccess)
        {
            if (Singleton<PGameController>.Instance)
            {
                Singleton<PGameController>.Instance.Continue();
            }
        }
        else
        {
            if (Singleton<MainController>.Instance)
            {
                Singleton<MainController>.Instance.ShowMessage(LangStringsManager.GetString(LangStringNames.prompt_message_title),
                                LangStringsManager.GetString(LangStringNames.continue_not_enough_crystals));
            }
        }
    }


    public void No()
    {
        iTween.Stop(gameObject);
        // This event is logged also when No runs from the countdown's completion, not only from
        // the button.
        AnalyticsClient.LogEvent(AnalyticsEvents.PushDoNotContinueForCrystalsButton);
        SeconsLeftLabel.enabled = false;
        Singleton<PGameController>.Instance.GameOver();
    }
}
