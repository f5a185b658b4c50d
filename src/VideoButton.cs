/*
 * Shows a video's preview downloaded from PreviewUrl and opens VideoUrl externally on click. When
 * the app resumes after that click, it broadcasts ShowVideo once.
 */
using UnityEngine;
using System.Collections;

public class VideoButton : MonoBehaviour 
{
	public string PreviewUrl;
	public string VideoUrl;
	
	private UITexture _texture;
	private bool _isWatch;
	
	void Start () 
	{
		_texture = GetComponent<UITexture>();
		StartCoroutine(LoadPreview());
	}
	
	IEnumerator LoadPreview()
	{
		WWW www = new WWW(PreviewUrl);
		yield return www;
		
		// A failed preview download leaves the texture unchanged.
		if(string.IsNullOrEmpty(www.error))
		{
			_texture.mainTexture = www.texture;
			_texture.MakePixelPerfect();
		}
	}
	
	void OnEnable()
	{
		_isWatch = false;
	}
	
	void OnApplicationPause(bool isPaused)
	{
		if(!isPaused && _isWatch)
		{
			_isWatch = false;
			Messenger.Broadcast(PlayerActions.ShowVideo);
		}
	}
	
	void OnClick()
	{
		Application.OpenURL(VideoUrl);
		_isWatch = true;
	}
}
