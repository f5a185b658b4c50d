/*
 * Fetches a list of cartoon videos from the app's server and lays out one preview button per video
 * in a grid of three columns. Init clears the error label and starts the GetData coroutine. A
 * network error is shown on that label, while a server error flag or an empty list ends the
 * coroutine with nothing built. The remaining handlers open fixed store and video-channel pages.
 */
using UnityEngine;
using System.Collections;

public class CartoonsPage : MainPageBase
{
	public Transform MovieButtonPrefab;
	public Transform Container;
	public VideoData[] _videoDatas;
	public UILabel ErrorLabel;
	
	public override void Init ()
	{
		base.Init ();
		ErrorLabel.text = string.Empty;
		StartCoroutine(GetData());
	}
	
	IEnumerator GetData()
	{
		WWWForm form = new WWWForm();
		form.AddField("action", "getParameters");
		// Posts action=getParameters to AppSettings.ServerUrl and waits for the reply before
		// parsing it as a JSON object.
		WWW www = new WWW(AppSettings.ServerUrl, form);
		yield return www;

		if(!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError(www.error);
			ErrorLabel.text = www.error;
		}
		else
		{
			print("data " + www.text);
			Hashtable data = Utils.MiniJSON.jsonDecode(www.text) as Hashtable;
			if(data["error"].ToString() == "1")
			{
				yield break;
			}
			
			Hashtable response = data["response"] as Hashtable;
			ArrayList videos = response["videos"] as ArrayList;
			
			if(videos.Count == 0)
			{
				yield break;
			}
			
			_videoDatas = new VideoData[videos.Count];				
			
			for(int i = 0; i < videos.Count; i++)
			{
				Hashtable vData = videos[i] as Hashtable;
				
				_videoDatas[i] = new VideoData
				{
					Url = vData["url"].ToString(),
					Preview = vData["preview"].ToString(),
					Title = vData["title"].ToString(),
					Description = vData["description"].ToString(),
				};
				
				Transform videoButton = Instantiate(MovieButtonPrefab) as Transform;
				
				if(videoButton != null)
				{
					videoButton.parent = Container;
					videoButton.localScale = Vector3.one;
					// Columns sit at x -137, 0 and 137, and rows step down 181 from y 193; for i =
					// 4, column 1 and row 1 give (0, 12).
					videoButton.localPosition = new Vector3(- 137 + 137 * (i % 3), 193 - 181 * Mathf.FloorToInt(i / 3), 0);
					VideoButton vbComponent = videoButton.GetComponent<VideoButton>();
					vbComponent.PreviewUrl = vData["preview"].ToString();
					vbComponent.VideoUrl = vData["url"].ToString();
				}
			}
		}
	}
	
	public void OnAppStoreClick()
	{
		Application.OpenURL("https://itunes.apple.com/app/example-app/id000000000?mt=8");
	}
	
	public void OnGooglePlayClick()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
	}
	
	public void OnYoutubeClick()
	{
		Application.OpenURL("http://www.youtube.com/user/ExampleChannel");
	}
}
