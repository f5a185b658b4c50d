/*
 * Runs the home-screen jobs end to end through JobTestBase: Start boots the game, Play runs a
 * semicolon-separated script of clicks, waits and show commands and returns what it printed, and
 * Line picks the printed line that begins with a given prefix. The hero test expects the choice to
 * survive Restart. The error test points the server address at a host under the reserved .invalid
 * domain, which never resolves, so the request has to fail.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1-5: start, hero choice, pages, messages, localization.
/// </summary>
public class HomeJobTests : JobTestBase
{
	[Fact]
	public void Job01_StartShowsHomeWithMusicShadeAndAnalytics()
	{
		Start();
		string shown = Play("show; show HomeShadePanel");

		Assert.Equal("app: Home", Line(shown, "app:"));
		Assert.Equal("screens: HomePanel", Line(shown, "screens:"));
		Assert.StartsWith("audio: music home_music", Line(shown, "audio:"));
		// The home shade's sprite must be drawn at alpha 0.6.
		Assert.Contains("alpha 0.6", Line(shown, "UISprite:"));
		Assert.Contains("trackEvent main Load Home Screen", AppsFlyer.Events);
	}

	[Fact]
	public void Job01_HomeCameraKeepsItsPitch()
	{
		Start();
		// A 20-degree pitch set by hand must still read 20 after a second of play, so the camera's
		// own update must not reset its rotation about X.
		Commands.Find("HomeCamera").transform.localRotation = Quaternion.Euler(20f, 0f, 0f);
		Play("wait 1");
		Assert.Equal(20f, Commands.Find("HomeCamera").transform.localEulerAngles.x, 2);
	}

	[Fact]
	public void Job02_HeroChoiceIsMarkedAndKeptAcrossARestart()
	{
		Start();
		string shown = Play("click Lina; show LinaSelected; show MaxSelected; show Hero Lina");

		Assert.Contains("LinaSelected: active", shown);
		Assert.Contains("MaxSelected: inactive", shown);
		Assert.Contains("Hero Lina: active", shown);

		// After the restart, Lina's marks must come back while Max's hero object stays inactive.
		Restart();
		shown = Play("show; show Hero Max; show LinaSelected");
		Assert.Contains("hero Lina", Line(shown, "player:"));
		Assert.Contains("Hero Max: inactive", shown);
		Assert.Contains("LinaSelected: active", shown);
	}

	[Theory]
	[InlineData("About")]
	[InlineData("Missions")]
	[InlineData("Shop")]
	[InlineData("Artefacts")]
	[InlineData("Cartoons")]
	[InlineData("Settings")]
	public void Job03_HomeButtonsOpenPagesWithThePopupBackgroundAndBackClosesThem(string page)
	{
		Prefs();
		Start();
		string opened = Play("click " + page + "; wait 0.5; show; show " + page + "Page");
		string closed = Play("click " + page + "Page/Back; wait 0.5; show");

		Assert.Equal("screens: HomePanel, " + page + "Page", Line(opened, "screens:"));
		// The Settings page must use the second popup background and every other page the first;
		// "(Clone)" is the name of the instantiated copy.
		Assert.Contains("Popup Bg " + (page == "Settings" ? 2 : 1) + "(Clone): sprite popup_bg", opened);
		Assert.Equal("screens: HomePanel", Line(closed, "screens:"));
	}

	[Fact]
	public void Job04_AServerErrorShowsAMessageThatCloses()
	{
		// (The not-enough-crystals message is PanelRulesTests' path.)
		Prefs();
		Start(seed: 2);
		AppSettings.ServerUrl = "http://no-such-host.invalid/api";
		// After the scripted run the player declines to continue, and opening Rating then needs
		// the server, which cannot be reached.
		string shown = Play(VicoDeath + "; click ContinueNo; click Rating; wait 0.5; show");

		Assert.Contains("MessagePanel", Line(shown, "screens:"));
		// The bare prefix is what an empty label prints, so these asserts require a non-empty
		// title and text.
		Assert.NotEqual("MessageTitle:", Line(shown, "MessageTitle:"));
		Assert.NotEqual("MessageText:", Line(shown, "MessageText:"));
		// A click on the message must close it.
		Assert.DoesNotContain("MessagePanel", Line(Play("click MessagePanel; show"), "screens:"));
	}

	[Fact]
	public void Job05_RussianGivesRussianStringsAtlasAndTextures()
	{
		Prefs();
		// With the Russian language, the logo texture, the atlas and the about text must all
		// switch to their Russian versions.
		Start(lang: "ru");
		string shown = Play("show Logo; show AtlasSwitcher; click About; show AboutText");

		Assert.Contains("texture logo_ru", shown);
		Assert.Contains("atlas Atlas RU", shown);
		Assert.Contains("Беги по джунглям", Line(shown, "UILabel:"));
	}
}
