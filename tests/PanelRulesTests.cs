/*
 * Builds panels and pages on bare GameObjects, wiring only the fields each test reads. It then
 * checks localized string lookup, the amulet shop at its top level, the Continue panel when the
 * price is out of reach, and the training hints. Each component is added while its GameObject is
 * inactive, and the object is activated only after its fields are set, so Unity's start-up
 * callbacks on the component see a complete setup. Logged errors are checked through Errors, and
 * player actions through the counters that Count returns.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Strings by language and a missing key, the shop at the top level, Continue without enough
/// crystals, one training hint at a time.
/// </summary>
public class PanelRulesTests : TestBase
{
    [Fact]
    public void StringsFollowTheLanguageAndAMissingKeyIsEmpty()
    {
        bool loaded = false;
        // Loading is asserted right after Init returns, so the test expects the callback to have
        // run by then.
        LangStringsManager.Init("Data/strings", () => loaded = true);
        Assert.True(loaded);
        string english = LangStringsManager.GetString(LangStringNames.prompt_message_title);
        // The same key is read before and after AppSettings.Language is switched, and the two
        // texts must both be non-empty and must differ.
        AppSettings.Language = SystemLanguage.Russian;
        string russian = LangStringsManager.GetString(LangStringNames.prompt_message_title);
        Assert.NotEmpty(english);
        Assert.NotEmpty(russian);
        Assert.NotEqual(english, russian);

        // An undefined enum value stands for a missing key: the lookup returns an empty string,
        // and the error it logs must mention the key's number.
        Assert.Equal(string.Empty, LangStringsManager.GetString((LangStringNames)12345));
        Assert.Contains(Errors, e => e.Contains("12345"));
    }

    [Fact]
    public void ShopAtTheTopLevelShowsNoPriceAndSellsNothing()
    {
        CurrentUser.AddCrystals(100000);
        // The magnet is at the top level while X2 is at level 2, with crystals to spare, so only
        // the top level can explain a missing price.
        CurrentUser.MagnetLevel = AppSettings.MaxAmuletLevel;
        CurrentUser.X2Level = 2;
        var upgrades = Count(PlayerActions.BuyUpgrade);
        var go = new GameObject("Shop");
        go.SetActive(false);
        var shop = go.AddComponent<ShopPage>();
        shop.MagnetItem = ShopItem();
        shop.X2Item = ShopItem();
        shop.InvincibleItem = ShopItem();
        shop.CrystalCollected = Make<UILabel>();
        go.SetActive(true);

        Assert.False(shop.MagnetItem.PriceLabel.gameObject.activeSelf);
        Assert.False(shop.MagnetItem.Crystal.gameObject.activeSelf);
        // A full slider (1 within three decimals), no price and no crystal icon mark the maxed
        // magnet, while X2 at level 2 shows the cost of level 3.
        Assert.Equal(1f, shop.MagnetItem.Slider.value, 3);
        Assert.True(shop.X2Item.PriceLabel.gameObject.activeSelf);
        Assert.Equal(AmuletManager.GetAmuletLevelCost(3).ToString(), shop.X2Item.PriceLabel.text);

        // Buying at the top level must leave the level, the crystals and the BuyUpgrade count
        // unchanged.
        shop.BuyMagnet();

        Assert.Equal(AppSettings.MaxAmuletLevel, CurrentUser.MagnetLevel);
        Assert.Equal(100000, CurrentUser.CrystalsCollected);
        Assert.Equal(0, upgrades());
    }

    [Fact]
    public void ContinueWithoutEnoughCrystalsShowsTheMessage()
    {
        // At 2300 distance the continue price is 750, which is above the 700 crystals the player
        // holds.
        CurrentGame.Distance = 2300;
        CurrentUser.AddCrystals(700);
        // The message is expected on this MainController's panel, so the controller is built and
        // activated before the Continue panel. Pages is empty, so no page needs wiring.
        var mainGo = new GameObject("Main");
        mainGo.SetActive(false);
        var main = mainGo.AddComponent<MainController>();
        main.MessagePanel = new GameObject("Message");
        main.MessagePanel.SetActive(false);
        main.MessageTitleLabel = Child<UILabel>(main.MessagePanel, "Title");
        main.MessageTextLabel = Child<UILabel>(main.MessagePanel, "Text");
        main.Pages = new MainPageBase[0];
        mainGo.SetActive(true);

        var go = new GameObject("Continue");
        go.SetActive(false);
        var panel = go.AddComponent<ContinuePanel>();
        panel.YesButton = new GameObject("Yes");
        panel.NoButton = new GameObject("No");
        panel.CrystalsLabel = Make<UILabel>();
        panel.CrystalsCount = Make<UILabel>();
        panel.SeconsLeftLabel = Make<UILabel>();
        panel.Countdown = Make<UISprite>();
        go.SetActive(true);
        Assert.Equal("750", panel.CrystalsCount.text);
        Assert.Equal(LangStringsManager.GetString(LangStringNames.crystals_5), panel.CrystalsLabel.text);

        // The click goes through SendMessage, as a UI click would. The 700 crystals must stay
        // untouched, and the prompt title and the not-enough-crystals text must appear.
        panel.YesButton.SendMessage("OnClick");

        Assert.Equal(700, CurrentUser.CrystalsCollected);
        Assert.True(main.MessagePanel.activeSelf);
        Assert.Equal(LangStringsManager.GetString(LangStringNames.prompt_message_title), main.MessageTitleLabel.text);
        Assert.Equal(LangStringsManager.GetString(LangStringNames.continue_not_enough_crystals), main.MessageTextLabel.text);
        Assert.NotEmpty(main.MessageTextLabel.text);
    }

    [Fact]
    public void ANewTipHidesTheHintLeftFromTheLastOne()
    {
        var go = new GameObject("Train");
        go.SetActive(false);
        var panel = go.AddComponent<GameTrainPanel>();
        panel.SwipeLeft = new GameObject("SwipeLeft");
        panel.SwipeRight = new GameObject("SwipeRight");
        panel.SwipeUp = new GameObject("SwipeUp");
        panel.SwipeDown = new GameObject("SwipeDown");
        panel.Go = new GameObject("Go");
        go.SetActive(true);
        // One step lets the activated panel run a frame before any tips are broadcast.
        Host.Step();

        // The Go hint of EnterTrainingOff is never passed: the run does not stop for it.
        Messenger.Broadcast("OnTipTrigger", TipType.EnterTrainingOff);
        Messenger.Broadcast("OnTipTrigger", TipType.MoveLeft);

        // Only the newest tip's hint stays visible: the Go hint from the first tip is hidden, and
        // SwipeLeft from MoveLeft is shown.
        Assert.False(panel.Go.activeSelf);
        Assert.True(panel.SwipeLeft.activeSelf);
    }

    /// <summary>
    /// Builds a shop item with just the price label, slider and crystal icon that the shop test
    /// asserts on.
    /// </summary>
    static AmuletShopItem ShopItem()
    {
        return new AmuletShopItem { PriceLabel = Make<UILabel>(), Slider = Make<UISlider>(), Crystal = Make<UISprite>() };
    }
}
