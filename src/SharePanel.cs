/*
 * Shares the run's score through Facebook, Google+ or a VK share page. Facebook posts through the
 * SDK, logging in first when needed, and broadcasts the share result straight after posting.
 * Google+ and VK leave the app, so they set a flag and the share result is broadcast when the app
 * next resumes. Localized title and description are loaded on enable, and the description's
 * {SCORE} placeholder is filled with the current score.
 */
using UnityEngine;

public class SharePanel : MonoBehaviour
{

    public GameObject CancelButton;
    public GameObject FbButton;
    public GameObject GPlusButton;
    public GameObject VkButton;
    bool _isSharing;
    public Texture2D ShareImage;
    string _share_title, _share_description;

    void Awake()
    {
        UIEventListener.Get(CancelButton).onClick += OnClick;
        UIEventListener.Get(FbButton).onClick += OnClick;
        UIEventListener.Get(GPlusButton).onClick += OnClick;
        UIEventListener.Get(VkButton).onClick += OnClick;
    }


    void OnEnable()
    {
        // Clears any share still pending from an earlier opening, so a later resume does not
        // report it.
        _isSharing = false;
        _share_title = LangStringsManager.GetString(LangStringNames.share_title);
        _share_description = LangStringsManager.GetString(LangStringNames.share_description);
    }



    void OnApplicationPause(bool isPaused)
    {

        // Fires once, on the first resume after a Google+ or VK share, and then clears the flag.
        if (_isSharing && !isPaused)
        {
            Messenger.Broadcast(PlayerActions.ShareResult);
            _isSharing = false;
        }
    }


    void FBShare()
    {
        print("FbButton");
        if (FB.IsLoggedIn)
        {
            PostToFacebook();
        }
        else
        {
            CallFBLogin();
        }
    }


    void PostToFacebook()
    {
        WWWForm wwwForm = new WWWForm();
        byte[] bytes = ShareImage.EncodeToPNG();
        wwwForm.AddField("message", GetDescriptionWithScore(CurrentGame.Score));
        wwwForm.AddField("link", AppSettings.ShareUrl);
        FB.API("me/feed", Facebook.HttpMethod.POST, FBCallback, wwwForm);
        AnalyticsClient.LogEvent(AnalyticsEvents.PressShareWithFbButton);

        // Broadcast right after the request is sent, without waiting for the outcome in
        // FBCallback.
        Messenger.Broadcast(PlayerActions.ShareResult);
    }


    void CallFBLogin()
    {
        print("CallFBLogin");
        FB.Login("email,publish_actions", LoginCallback);
    }


    void LoginCallback(FBResult result)
    {
        if (result.Error != null)
        {
            print("Error Response:\n" + result.Error);
        }
        else if (!FB.IsLoggedIn)
        {
            print("Login cancelled by Player");
        }
        else
        {
            print("Login was successful!");
            Messenger.Broadcast<string>(PlayerActions.SocialAuth, MissionTypes.social_auth_fb);
            Messenger.Broadcast(AppEvent.FBLoggedSuccess);
            CurrentUser.FacebookID = FB.UserId;

            // After a successful login the post goes ahead without another click.
            PostToFacebook();
        }
    }


    void OnClick(GameObject go)
    {
        if (go == CancelButton)
        {
            print("CancelButton");
            Messenger.Broadcast(GameEvents.OnShareCancelButtonClick);
        }
        else if (go == FbButton)
        {
            FBShare();

        }
        else if (go == GPlusButton)
        {
            print("GPlusButton");
            GooglePlusPlugin.Share(GetDescriptionWithScore(CurrentGame.Score), AppSettings.ShareUrl);
            AnalyticsClient.LogEvent(AnalyticsEvents.PressShareWithGPlusButton);
            _isSharing = true;
        }
        else if (go == VkButton)
        {
            print("VkButton");
            string url_to_share = @"http://m.vk.com/share.php?url={URL}&title={TITLE}&description={DESCRIPTION}&image={IMAGE}&noparse=true";

            url_to_share = url_to_share.Replace("{URL}", AppSettings.ShareUrl);
            // The title and description are URL-escaped before insertion; the share URL and image
            // URL are inserted as they are.
            url_to_share = url_to_share.Replace("{TITLE}", WWW.EscapeURL(_share_title));
            url_to_share = url_to_share.Replace("{DESCRIPTION}", WWW.EscapeURL(GetDescriptionWithScore(CurrentGame.Score)));
            url_to_share = url_to_share.Replace("{IMAGE}", AppSettings.ShareImageUrl1);

            Application.OpenURL(url_to_share);
            print("vk_share_url\n" + url_to_share);
            AnalyticsClient.LogEvent(AnalyticsEvents.PressShareWithVkButton);
            _isSharing = true;
        }
    }


    public string GetDescriptionWithScore(int score)
    {
        string description = _share_description;
        // Needs OnEnable to have loaded _share_description. Without a {SCORE} placeholder the text
        // is returned unchanged; with one, a score of 1200 puts "1200" in its place.
        if (description.IndexOf("{SCORE}") >= 0)
        {
            description = description.Replace("{SCORE}", score.ToString());
        }

        return description;
    }


    void FBCallback(FBResult result)
    {
        print("FBCallback Text: " + result.Text);
        print("FBCallback Error: " + result.Error);

        // Failures are only printed; the player sees a message only on success.
        if (string.IsNullOrEmpty(result.Error))
        {
            Singleton<MainController>.Instance.ShowMessage("Facebook", LangStringsManager.GetString(LangStringNames.facebook_success));
        }
    }


    void Update()
    {

    }
}
