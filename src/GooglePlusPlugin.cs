/*
 * Bridges Unity to Google Plus and Google Games calls on the Android activity. Start looks up the
 * current activity through UnityPlayer and passes it this object's name. The static methods then
 * forward share, auth, friends and players requests to that activity. The On* handlers take string
 * messages, log them, split list results on ';' and pass them to the callback stored by the
 * matching request. Each callback fires at most once and is then cleared.
 */
using System;
using UnityEngine;

public class GooglePlusPlugin : Singleton<GooglePlusPlugin>
{
	private string authText = string.Empty;
	private string friendsText = string.Empty;
	
	public string title;
	public string description;
	public string imageURL;
	public string googleID;
	
	void Start()
	{
		InitPlugin(this.name, this.googleID);
	}
	

	private void InitPlugin(string gameObjectName, string googleID)
	{
		AndroidJNI.AttachCurrentThread();
		AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		mCurrentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		mCurrentActivity.Call("_GoogleInit", gameObjectName);
	}

	/// <summary>
	/// Only assigned in InitPlugin, so the static methods depend on Start having run on some
	/// instance first.
	/// </summary>
	static AndroidJavaObject mCurrentActivity = null;
	public static void Share (string prefix, string url)
	{
		mCurrentActivity.Call("_GooglePlusShare", prefix, url);
	}

	private static Action<string> _authCallback;
	private static Action<string[]> _getFriendsCallback;
	
	/// <summary>
	/// Replaces both pending callbacks; a later GetFriendsIDs call overwrites the friends one.
	/// </summary>
	public static void Auth(Action<string> callback, Action<string[]> getFriendsCallback)
	{
		_authCallback = callback;
		_getFriendsCallback = getFriendsCallback;
		mCurrentActivity.Call("_GooglePlusAuth");
	}


	public static void GetFriendsIDs(Action<string[]> callback)
	{
		_getFriendsCallback = callback;
		mCurrentActivity.Call("_GooglePlusGetFriends");
	}
	
	void OnGetFriends(string message)
	{
		Debug.Log("OnGetFriends " + message);
		// Split always yields at least one entry, so an empty message reaches the callback as one
		// empty string.
		string[] friendsInfo = message.Split(';');
		
		if (_getFriendsCallback != null)
		{
			_getFriendsCallback(friendsInfo);
			_getFriendsCallback = null;
		}
	}
	
	void OnAuthentication(string message)
	{
		Debug.Log ("OnAuthentication: " + message);
		if (_authCallback != null)
		{
			_authCallback(message);
			_authCallback = null;
		}
	}
	
	void OnError(string message)
	{
		Debug.Log (message);
	}

	public static void GetPlayersIDs(Action<string[]> callback)
	{
		_getPlayersCallback = callback;
		mCurrentActivity.Call("_GoogleGamesGetPlayers");
	}
	
	private static Action<string[]> _getPlayersCallback;
	void OnGetPlayers(string message)
	{
		Debug.Log("OnGetPlayers: " + message);
		string[] friendsInfo = message.Split(';');
		
		if (_getPlayersCallback != null)
		{
			_getPlayersCallback(friendsInfo);
			_getPlayersCallback = null;
		}
	}
}
