/*
 * Amulet upgrade shop: it shows the crystal balance and, for each of three amulets, its level on a
 * slider and the cost of the next level. Each purchase method checks the level cap, asks
 * CurrentUser to pay the cost, then raises the level, refreshes the display and broadcasts
 * BuyUpgrade. _count holds the balance last shown, and UpdateInfo tweens the label from it to the
 * stored balance, with the completion callback syncing it again.
 */
using System;
using Utils;
using UnityEngine;

[Serializable]
public class AmuletShopItem
{
	public UILabel PriceLabel;

	public UISlider Slider;

	public UISprite Crystal;
}

public class ShopPage : MainPageBase
{
	public AmuletShopItem MagnetItem;
	public AmuletShopItem InvincibleItem;
	public AmuletShopItem X2Item;

	public UILabel CrystalCollected;

	/// <summary>
	/// The crystal count currently shown; it differs from CurrentUser.CrystalsCollected only while
	/// the label tween runs.
	/// </summary>
	private int _count;

	private int _magnetLevel;
	private int _x2Level;
	private int _invincibilityLevel;

	/// <summary>
	/// Slider fraction per level; with MaxAmuletLevel 5 each level adds 0.2.
	/// </summary>
	private float _stepValue;

	protected override void OnEnable()
	{
		base.OnEnable();

		// The cast applies to 1 before the division, so this is float division rather than integer
		// division, which would give 0.
		_stepValue = (float) 1/AppSettings.MaxAmuletLevel;

		// Syncing before UpdateInfo means opening the page shows the balance at once, with no
		// tween.
		_count = CurrentUser.CrystalsCollected;
		UpdateCrystalsCount(CurrentUser.CrystalsCollected);
		UpdateInfo();
	}

	void OnUpdateCrystalsComplete()
	{
		_count = CurrentUser.CrystalsCollected;
	}

	void UpdateCrystalsCount(int value)
	{
		CrystalCollected.text = value.ToString(value > 1000 ? "### ### ###" : string.Empty);
	}

	void UpdateInfo()
	{
		if (_count != CurrentUser.CrystalsCollected)
		{
			// Counts the label from the old balance to the new one over 0.75 s;
			// UpdateCrystalsCount runs each frame and OnUpdateCrystalsComplete syncs _count at the
			// end.
			iTween.ValueTo(gameObject, iTween.Hash("time", 0.75f, "from", _count, "to", CurrentUser.CrystalsCollected, "onupdatetarget",
			                                       gameObject, "onupdate", "UpdateCrystalsCount", "oncompletetarget", gameObject, "oncomplete", "OnUpdateCrystalsComplete"));
		}

		_magnetLevel = CurrentUser.MagnetLevel;
		if (_magnetLevel < AppSettings.MaxAmuletLevel)
		{
			// Shows the cost of the next level; at max level the text is left as is and hidden
			// below.
			MagnetItem.PriceLabel.text = AmuletManager.GetAmuletLevelCost(_magnetLevel + 1).ToString();
		}
		MagnetItem.PriceLabel.gameObject.SetActive(_magnetLevel < AppSettings.MaxAmuletLevel);
		MagnetItem.Crystal.gameObject.SetActive(_magnetLevel < AppSettings.MaxAmuletLevel);
		// Level 3 with max 5 fills the slider to 0.6.
		MagnetItem.Slider.value = (float) _magnetLevel*_stepValue;

		_x2Level = CurrentUser.X2Level;
		if (_x2Level < AppSettings.MaxAmuletLevel)
		{
			X2Item.PriceLabel.text = AmuletManager.GetAmuletLevelCost(_x2Level + 1).ToString();
		}
		X2Item.Crystal.gameObject.SetActive(_x2Level < AppSettings.MaxAmuletLevel);
		X2Item.PriceLabel.gameObject.SetActive(_x2Level < AppSettings.MaxAmuletLevel);
		X2Item.Slider.value = (float) _x2Level*_stepValue;

		
		_invincibilityLevel = CurrentUser.InvincibilityLevel;
		if (_invincibilityLevel < AppSettings.MaxAmuletLevel)
		{
			InvincibleItem.PriceLabel.text = AmuletManager.GetAmuletLevelCost(_invincibilityLevel + 1).ToString();
		}
		InvincibleItem.Crystal.gameObject.SetActive(_invincibilityLevel < AppSettings.MaxAmuletLevel);
		InvincibleItem.PriceLabel.gameObject.SetActive(_invincibilityLevel < AppSettings.MaxAmuletLevel);
		InvincibleItem.Slider.value = (float) _invincibilityLevel*_stepValue;
	}

	void Start()
	{
	}

	void Update()
	{
	}

	public void BuyMagnet()
	{
		int level = CurrentUser.MagnetLevel;
		// A maxed amulet ends here, before any cost is looked up or charged.
		if (level >= AppSettings.MaxAmuletLevel) return;

		print("BuyMagnet " + level);

		int cost = AmuletManager.GetAmuletLevelCost(level + 1);

		// The level rises only when this returns true, so a failed payment changes nothing.
		if (CurrentUser.GetCrystalsForPurchase(cost))
		{
			CurrentUser.MagnetLevel++;
			UpdateInfo();
			Messenger.Broadcast(PlayerActions.BuyUpgrade);
		}

	}

	public void BuyX2()
	{
		int level = CurrentUser.X2Level;
		if (level >= AppSettings.MaxAmuletLevel) return;

		print("BuyX2 " + level);
		int cost = AmuletManager.GetAmuletLevelCost(level + 1);
		if (CurrentUser.GetCrystalsForPurchase(cost))
		{
			CurrentUser.X2Level++;
			UpdateInfo();

			Messenger.Broadcast(PlayerActions.BuyUpgrade);
		}
	}

	public void BuyInvincibility()
	{
		int level = CurrentUser.InvincibilityLevel;
		if (level >= AppSettings.MaxAmuletLevel) return;

		print("BuyInvincibility " + level);
		int cost = AmuletManager.GetAmuletLevelCost(level + 1);
		if (CurrentUser.GetCrystalsForPurchase(cost))
		{
			// Here the broadcast runs before the level is raised and the display refreshed.
			Messenger.Broadcast(PlayerActions.BuyUpgrade);
			CurrentUser.InvincibilityLevel ++;
			UpdateInfo();

		}
	}
}
