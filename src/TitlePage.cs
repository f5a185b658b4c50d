/*
 * Hero selection screen: it shows a marker sprite for whichever hero CurrentUser holds. Awake
 * syncs the markers with the stored choice, and each select method stores the new hero and then
 * refreshes the markers.
 */
using UnityEngine;

public class TitlePage : PageBase
{
	public UISprite MaxSelectedSprite;
	public UISprite LinaSelectedSprite;

	protected override void Awake()
	{
		base.Awake();

		UpdateHeroSprites();
	}
	void Start()
	{
	}

	void Update()
	{
	}

	public void SelectMax()
	{
		CurrentUser.HeroType = HeroType.Max;
		UpdateHeroSprites();
	}

	private void UpdateHeroSprites()
	{
		// Each sprite is on only when its hero is stored, so at most one marker shows; any other
		// hero value shows neither.
		MaxSelectedSprite.enabled = CurrentUser.HeroType == HeroType.Max;
		LinaSelectedSprite.enabled = CurrentUser.HeroType == HeroType.Lina;
	}

	public void SelectLina()
	{
		CurrentUser.HeroType = HeroType.Lina;
		UpdateHeroSprites();
	}
	public void OnSettingsClick()
	{
	}
	public void OnAboutClick()
	{
	}
	public void OnPlayClick()
	{
	}
	public void OnCharSelectClick()
	{
	}
	public void OnShopClick()
	{
	}
	public void OnArtefactsClick()
	{
	}
	public void OnMissionsClick()
	{
	}
	public void OnMaxAdventuresClick()
	{
	}
}
