using System.Collections;
using UnityEngine;

/// <summary>
/// The app's start and navigation: loads the strings, plays the intro, then switches between Home
/// and the run, opens the menu pages and shows messages.
/// </summary>
public class MainController : Singleton<MainController>
{
	public enum AppState
	{
		Home,
		Game,
	}

	/// <summary>
	/// Broadcast with the new AppState.
	/// </summary>
	public const string AppStateChanged = "AppStateChanged";

	public HomePanel HomePanel;
	/// <summary>
	/// One page for each PageType, inactive until shown.
	/// </summary>
	public MainPageBase[] Pages;

	/// <summary>
	/// Inactive until a message is shown; a click on it closes it.
	/// </summary>
	public GameObject MessagePanel;
	public UILabel MessageTitleLabel;
	public UILabel MessageTextLabel;

	private AppState _state;
	private MainPageBase _currPage;

	void Awake()
	{
		Messenger.AddListener(NavigationEvent.Back, Back);
		Messenger.AddListener(NavigationEvent.Menu, OnMenu);
		UIEventListener.Get(MessagePanel).onClick += OnMessageClick;

		// Labels fill their text in Start, so the strings are loaded before any Start runs.
		LangStringsManager.Init("Data/strings", OnStringsLoaded);
	}

	private void OnStringsLoaded()
	{
		StartCoroutine(PlayIntro());
	}

	private IEnumerator PlayIntro()
	{
		// One frame later every Start has run: the movie controller knows its language and the
		// AppStateChanged listeners are in place.
		yield return null;

		if (MovieController.Instance != null)
		{
			MovieController.Instance.PlayIntro(GoHome);
		}
		else
		{
			GoHome();
		}
	}

	private void GoHome()
	{
		HomePanel.gameObject.SetActive(true);
		AnalyticsClient.LogEvent(AnalyticsEvents.LoadHomeScreen);
		SetState(AppState.Home);
	}

	private void SetState(AppState state)
	{
		_state = state;
		Messenger.Broadcast(AppStateChanged, _state);
	}

	/// <summary>
	/// Only the game is started from here: the home panel slides out, then the run begins.
	/// </summary>
	public void OnTitleSceneSelect(Scenes scene)
	{
		if (scene != Scenes.Game)
		{
			return;
		}

		SetState(AppState.Game);
		HomePanel.Hide(StartRun);
	}

	private void StartRun()
	{
		HomePanel.gameObject.SetActive(false);
		Singleton<PGameController>.Instance.Run();
	}

	/// <summary>
	/// Leaves the run (game over or pause menu) for the home panel.
	/// </summary>
	private void OnMenu()
	{
		if (_state != AppState.Game)
		{
			return;
		}

		Singleton<PGameController>.Instance.Home();
		Singleton<GameUIController>.Instance.Hide();
		HomePanel.gameObject.SetActive(true);
		HomePanel.Show(null);
		AnalyticsClient.LogEvent(AnalyticsEvents.LoadHomeScreen);
		SetState(AppState.Home);
	}

	/// <summary>
	/// Opens the page of that type in place of the open one; Init runs once it is active.
	/// </summary>
	public void ShowPage(PageType pageType)
	{
		for (int i = 0; i < Pages.Length; i++)
		{
			if (Pages[i].PageType == pageType)
			{
				Back();
				_currPage = Pages[i];
				_currPage.gameObject.SetActive(true);
				_currPage.Init();
				return;
			}
		}

		Debug.LogError("Page " + pageType + " not found.");
	}

	/// <summary>
	/// Closes the open page, if any.
	/// </summary>
	public void Back()
	{
		if (_currPage != null)
		{
			_currPage.gameObject.SetActive(false);
			_currPage = null;
		}
	}

	public void ShowMessage(string title, string text)
	{
		MessageTitleLabel.text = title;
		MessageTextLabel.text = text;
		MessagePanel.SetActive(true);
	}

	public void ShowError(string text)
	{
		ShowMessage(LangStringsManager.GetString(LangStringNames.error), text);
	}

	public void ShowError(string title, string text)
	{
		ShowMessage(title, text);
	}

	private void OnMessageClick(GameObject go)
	{
		MessagePanel.SetActive(false);
	}
}
