/*
 * Routes the game-over screen's five buttons to restarting the run, returning to the menu,
 * sharing, or opening the shop or rating page. All buttons share one OnClick that matches the
 * sender by identity, and every action except the menu logs an analytics event first.
 */
using UnityEngine;

public class GameOverPanel : MonoBehaviour
{
    public GameObject ShareButton;
    public GameObject RatingButton;
    public GameObject ShopButton;
    public GameObject RestartButton;
    public GameObject MainMenuButton;

    void Awake()
    {
        UIEventListener.Get(ShareButton).onClick += OnClick;
        UIEventListener.Get(RatingButton).onClick += OnClick;
        UIEventListener.Get(ShopButton).onClick += OnClick;
        UIEventListener.Get(RestartButton).onClick += OnClick;
        UIEventListener.Get(MainMenuButton).onClick += OnClick;
    }


    void OnClick(GameObject go)
    {
        if (go == ShareButton)
        {
            OnSharingClick();
        }
        else if (go == RatingButton)
        {
            OnRatingClick();
        }
        else if (go == ShopButton)
        {
            OnShopClick();
        }
        else if (go == RestartButton)
        {
            OnRestartClick();
        }
        else if (go == MainMenuButton)
        {
            OnMenuClick();
        }
    }


    public void OnRestartClick()
    {
        AnalyticsClient.LogEvent(AnalyticsEvents.PushTryAgainButton);
        Singleton<PGameController>.Instance.Restart();
    }

    public void OnMenuClick()
    {
        Messenger.Broadcast(NavigationEvent.Menu);
    }

    public void OnSharingClick()
    {
        AnalyticsClient.LogEvent(AnalyticsEvents.PushShareButton);
        // No sharing happens here; the broadcast leaves it to whatever listens for the share-click
        // event.
        Messenger.Broadcast(GameEvents.OnShareButtonClick);
    }

    public void OnShopClick()
    {
        AnalyticsClient.LogEvent(AnalyticsEvents.PushShopButton);
        // The shop and rating pages open only when a MainController instance exists; otherwise the
        // click only logs its event.
        if (Singleton<MainController>.Instance)
        {
            Singleton<MainController>.Instance.ShowPage(PageType.Shop);
        }
    }

    public void OnRatingClick()
    {
        AnalyticsClient.LogEvent(AnalyticsEvents.PushRatingButton);
        if (Singleton<MainController>.Instance)
        {
            Singleton<MainController>.Instance.ShowPage(PageType.Rating);
        }
    }
}
