/*
 * Drives the main menu. It marks the selected hero, switches hero, and sends each menu button to a
 * MainController page or the game scene, logging an analytics event for each. Hide and Show slide
 * the center group with iTween and store a callback that OnAnimComplete runs when the move ends.
 * GoOut and GoIn tween the settings and info buttons away and back to positions captured on first
 * use.
 */
using UnityEngine;
using System;

public class HomePanel : MonoBehaviour
{
	public GameObject MaxSelectedSprite, LinaSelectedSprite;
	public GameObject Navigation, SettingButton, InfoButton;
	public GameObject PlayButton, ArtifactsButton, MissionsButton, ShopButton, CartoonsButton;
	
	private Transform _center;
	private Vector3 _settingButtonStartPos;
	private Vector3 _infoButtonStartPos;
	private Action _callback;
	
	void Awake()
	{
		// The child named center is the group that Hide and Show slide.
		_center = transform.FindChild("center");
		
		UIEventListener.Get(PlayButton).onClick += OnPlayClick;
		UIEventListener.Get(ArtifactsButton).onClick += OnArtifactsClick;
		UIEventListener.Get(MissionsButton).onClick += OnMissionsClick;
		UIEventListener.Get(ShopButton).onClick += OnShopClick;
		UIEventListener.Get(CartoonsButton).onClick += OnCartoonsClick;
	}
	
	void OnEnable()
	{
		UpdateHeroSprites();
	}
	
	private void GoOut()
	{
		// A zero vector marks positions not yet captured, so the start points are read once,
		// before any tween has moved the buttons, and later calls reuse them.
		if(_settingButtonStartPos == Vector3.zero)
		{
			_settingButtonStartPos = SettingButton.transform.localPosition;
			_infoButtonStartPos = InfoButton.transform.localPosition;
		}
		
		// Settings slides 200 left and 200 down, and info slides 200 right and 200 down, both
		// easing in over 0.35 s from their start points.
		TweenPosition tweenPos = TweenPosition.Begin(SettingButton, 0.35f, _settingButtonStartPos - new Vector3(200, 200, 0));
		tweenPos.from = _settingButtonStartPos;
		tweenPos.method = UITweener.Method.EaseIn;
		
		tweenPos = TweenPosition.Begin(InfoButton, 0.35f, _infoButtonStartPos - new Vector3(-200, 200, 0));
		tweenPos.from = _infoButtonStartPos;
		tweenPos.method = UITweener.Method.EaseIn;
	}
	
	private void GoIn()
	{
		// Returns both buttons to the captured start points after a 0.1 s delay; it needs GoOut to
		// have captured them first.
		TweenPosition tweenPos = TweenPosition.Begin(SettingButton, 0.35f, _settingButtonStartPos);
		tweenPos.delay = 0.1f;
		tweenPos.method = UITweener.Method.EaseInOut;
		
		tweenPos = TweenPosition.Begin(InfoButton, 0.35f, _infoButtonStartPos);
		tweenPos.delay = 0.1f;
		tweenPos.method = UITweener.Method.EaseInOut;
	}
	
	public void SelectMax()
	{
		AnalyticsClient.LogEvent(AnalyticsEvents.PushChooseAnotherPlayerButton);
		// Stores the choice on CurrentUser, refreshes the selection marks, then has the player
		// controller update its hero.
		CurrentUser.HeroType = HeroType.Max;
		UpdateHeroSprites();
		PlayerController.instance.UpdateHero();
	}
	
	public void SelectLina()
	{
		AnalyticsClient.LogEvent(AnalyticsEvents.PushChooseAnotherPlayerButton);
		CurrentUser.HeroType = HeroType.Lina;
		UpdateHeroSprites();
		PlayerController.instance.UpdateHero();
	}
	
	public void Hide(Action callback)
	{
		// Overwrites any callback still waiting from an earlier Hide or Show.
		_callback = callback;
		// Slides the center group to local x -750 over 0.75 s; Show brings it back to x 0 in the
		// same way.
		iTween.MoveTo
		(
			_center.gameObject, 
			iTween.Hash("x", -750, 
				"islocal", true,
				"time", 0.75f, 
				"easetype", iTween.EaseType.easeInOutSine,
				"oncomplete", "OnAnimComplete",
				"oncompletetarget", gameObject
			)
		);
	}
	
	public void Show(Action callback)
	{
		_callback = callback;
		iTween.MoveTo
		(
			_center.gameObject, 
			iTween.Hash("x", 0, 
				"islocal", true,
				"time", 0.75f, 
				"easetype", iTween.EaseType.easeInOutSine,
				"oncomplete", "OnAnimComplete",
				"oncompletetarget", gameObject
			)
		);
	}
	
	/// <summary>
	/// Runs through iTween's oncomplete on this object; the callback is cleared before it runs, so
	/// it fires once and a callback it sets in turn is kept.
	/// </summary>
	private void OnAnimComplete()
	{
		Action callback = _callback;
		_callback = null;
		
		if(callback != null)
		{
			callback();
		}
	}
	
	private void UpdateHeroSprites()
	{
		MaxSelectedSprite.SetActive(CurrentUser.HeroType == HeroType.Max);
		LinaSelectedSprite.SetActive(CurrentUser.HeroType == HeroType.Lina);
	}
	
	public void OnSettingsClick()
	{
		AnalyticsClient.LogEvent(AnalyticsEvents.PushSettingsButton);
		MainController.Instance.ShowPage(PageType.Settings);
	}
	
	public void OnAboutClick()
	{
		AnalyticsClient.LogEvent(AnalyticsEvents.PushAboutButton);
		MainController.Instance.ShowPage(PageType.About);
	}
	
	public void OnPlayClick(GameObject go)
	{
		AnalyticsClient.LogEvent(AnalyticsEvents.PushPlaybutton);
		MainController.Instance.OnTitleSceneSelect(Scenes.Game);
	}
	
	public void OnShopClick(GameObject go)
	{
		AnalyticsClient.LogEvent(AnalyticsEvents.PushShopButton);
		MainController.Instance.ShowPage(PageType.Shop);
	}
	
	public void OnArtifactsClick(GameObject go)
	{
		AnalyticsClient.LogEvent(AnalyticsEvents.PushArtefactsButton);
		MainController.Instance.ShowPage(PageType.Artefacts);
	}
	
	public void OnMissionsClick(GameObject go)
	{
		AnalyticsClient.LogEvent(AnalyticsEvents.PushMissionsButton);
		MainController.Instance.ShowPage(PageType.Missions);
	}
	
	public void OnCartoonsClick(GameObject go)
	{
		AnalyticsClient.LogEvent(AnalyticsEvents.PushCartoonsButton);
		MainController.Instance.ShowPage(PageType.Cartoons);
	}
}
