/*
 * Covers the services the game calls out to, and the older scenes. Each test checks the recorded
 * requests: FB.Requests, AndroidJNI.Calls, Application.OpenedUrls and the analytics event lists.
 * Replies come back through send commands that are routed to GooglePlusPlugin, so callback order
 * and how many times a callback fires can be checked. The older scenes are started by name, in
 * editor or edit mode where a test needs it. Host.Logged is hooked around the steps whose logs are
 * asserted, and unhooked after them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 24-30: sharing, the Google+ plugin, analytics, and the older scenes (Title, Prototype,
/// Constructor, Debug).
/// </summary>
public class ServicesJobTests : JobTestBase
{
	[Fact]
	public void Job24_ShareTheScoreToFacebookGooglePlusAndVk()
	{
		Prefs();
		Start(seed: 2);
		Play(VicoDeath + "; click ContinueNo; click Share");
		// shares() reads how many ShareResult broadcasts the Count helper has seen.
		var shares = Count(PlayerActions.ShareResult);

		Play("click ShareFacebook; wait 0.5");
		// Facebook sends one feed post request.
		Assert.Equal(new[] { "POST me/feed" }, FB.Requests);
		Play("click ShareGooglePlus");
		var call = AndroidJNI.Calls.Last();
		Assert.Equal("_GooglePlusShare", call.Method);
		// The Google+ share goes through the Android bridge, with the score of 103 in its first
		// argument.
		Assert.Contains("103", (string)call.Args[0]);
		Play("click ShareVK");
		Assert.StartsWith("http://m.vk.com/share.php?", Assert.Single(Application.OpenedUrls));
		// The VK share opens one URL whose text is form-encoded, with spaces as +.
		Assert.Contains("I+scored+103+points", Application.OpenedUrls[0]);

		// Facebook counts at once; Google+ and VK when the player comes back to the game.
		Assert.Equal(1, shares());
		Play("pause; resume");
		// One pause and resume raises the count from 1 to 2.
		Assert.Equal(2, shares());
	}

	[Fact]
	public void Job25_GooglePlusRequestsReachTheBridgeAndTheirCallbacksFireOnce()
	{
		Start();
		var auth = new List<string>();
		var friends = new List<string[]>();
		var players = new List<string[]>();
		// Auth takes two callbacks: one for the authentication reply and one for the friends list.
		GooglePlusPlugin.Auth(auth.Add, friends.Add);
		GooglePlusPlugin.GetPlayersIDs(players.Add);
		// The last two bridge calls are the auth request and then the players request.
		Assert.Equal(new[] { "_GooglePlusAuth", "_GoogleGamesGetPlayers" }, AndroidJNI.Calls.Skip(AndroidJNI.Calls.Count - 2).Select(c => c.Method));

		// The replies as the device sends them (the friends list is ';'-separated, so one line each).
		foreach (var reply in new[] { "OnAuthentication 42", "OnAuthentication 43", "OnGetFriends gp001;gp003", "OnGetPlayers pg002" })
			Commands.Run("send GooglePlusPlugin " + reply, TextWriter.Null);
		// Two authentication replies lead to only one callback call, with the first id, 42.
		Assert.Equal(new[] { "42" }, auth);
		// The ';'-separated friends reply is split into two ids.
		Assert.Equal(new[] { "gp001", "gp003" }, Assert.Single(friends));
		Assert.Equal(new[] { "pg002" }, Assert.Single(players));

		GooglePlusPlugin.GetFriendsIDs(friends.Add);
		Assert.Equal("_GooglePlusGetFriends", AndroidJNI.Calls.Last().Method);
		Play("send GooglePlusPlugin OnGetFriends gp009; send GooglePlusPlugin OnGetFriends gp010");
		// The new friends request takes only the first of the two replies. The gp010 reply adds
		// nothing, so friends holds two lists.
		Assert.Equal(new[] { "gp009" }, friends[1]);
		Assert.Equal(2, friends.Count);
	}

	[Fact]
	public void Job26_ButtonsLogToTheAnalyticsOnAPhoneAndNotInTheEditor()
	{
		Prefs();
		Start(platform: "Android");
		// The intro movie plays first; the game goes on when the player comes back from it.
		Play("resume; click Shop");
		// On the phone, one Shop click is logged by all three analytics services.
		Assert.Contains("LogEvent Push Shop button", NerdFlurry.Events);
		Assert.Contains("LogEvent main Push Shop button", AnalyticsPlugin.Events);
		Assert.Contains("trackEvent main Push Shop button", AppsFlyer.Events);

		// The reset keeps the first start's events out of the second start's checks.
		Host.Reset();
		Prefs();
		Start(editor: true, platform: "Android");
		Play("resume; click Shop");
		// In the editor the click still opens the shop, but no analytics event is logged.
		Assert.Equal("screens: HomePanel, ShopPage", Line(Play("show"), "screens:"));
		Assert.DoesNotContain(NerdFlurry.Events, e => e.StartsWith("LogEvent"));
		Assert.DoesNotContain(AnalyticsPlugin.Events, e => e.StartsWith("LogEvent"));
		Assert.Empty(AppsFlyer.Events);
	}

	[Fact]
	public void Job27_TitleAndCharacterPagesOpenSlideInSwipeAndGoBack()
	{
		Prefs();
		Start("Title");
		// Before any wait, the title camera sits to the left, below x -500. Within a second it
		// slides to 0.
		Assert.True(Commands.Find("TitlePage/UI Root/Camera").transform.localPosition.x < -500f);
		string shown = Play("wait 1; show Camera; show TitlePage");
		Assert.Contains("Camera: active position (0, 0, 0)", shown);
		Assert.Contains("Popup Bg 1(Clone): sprite popup_bg", shown);

		// The character page takes the title page's place with its own background and back button.
		shown = Play("click Characters; wait 1; show");
		Assert.Equal("screens: CharSelectPage", Line(shown, "screens:"));
		// The Back Button sits under the character page's own popup background.
		Assert.NotNull(Commands.Find("CharSelectPage/UI Root/Popup Bg 1(Clone)/Back Button"));

		// A swipe of -150 moves the container by one page, to x -1024.
		Assert.Contains("local (-1024, 0, 0)", Play("swipe -150 0; wait 2; show Characters Container"));
		// Back leaves no page listed.
		Assert.Equal("screens:", Line(Play("click Back Button; wait 0.6; show"), "screens:"));
	}

	[Fact]
	public void Job28_PrototypeRunsTrainsBumpsAndContinuesFromASafePoint()
	{
		Start("Prototype", editor: true);
		// Return starts the prepare countdown. After it, the first tip waits for its matching key.
		Assert.Equal("game: Prepare", Line(Play("key Return; show"), "game:"));
		Assert.Equal("game: TrainingPause", Line(Play("wait 3.5; key RightArrow; show"), "game:"));
		Assert.Equal("game: Training", Line(Play("key LeftArrow; show"), "game:"));

		string shown = Play("wait 4.5; show; show Location_1_Platform_2");
		Assert.Equal("game: Continue", Line(shown, "game:"));
		Assert.StartsWith("player: Dead", Line(shown, "player:"));
		// The platform's z is kept so it can be compared after the continue.
		float before = Commands.Find("Location_1_Platform_2").transform.position.z;

		Assert.Equal("game: Prepare", Line(Play("click Continue; show"), "game:"));
		// Continue moves the platform back by more than 10 along z.
		Assert.True(Commands.Find("Location_1_Platform_2").transform.position.z < before - 10f);
		shown = Play("wait 3.05; show");
		Assert.Equal("game: Run", Line(shown, "game:"));
		Assert.StartsWith("player: Run", Line(shown, "player:"));

		// A continue keeps the distance run before the fall.
		shown = Play("wait 3; show");
		Assert.Equal("game: Continue", Line(shown, "game:"));
		// The run line read at the fall equals the run line after Continue.
		Assert.Equal(Line(shown, "run:"), Line(Play("click Continue; show"), "run:"));
	}

	// A run past 500 speeds the game up; the next run starts at normal speed again.
	[Fact]
	public void ARestartAfterAFastRunStartsAtNormalSpeed()
	{
		Start("Prototype", editor: true);
		Play("key Return; wait 3.1");
		// The distance is set past 500 directly instead of running there.
		CurrentGame.Distance = 600f;
		Play("wait 3.5");
		// The time scale is 1.25, checked to two decimals. After the restart it is back at 1.
		Assert.Equal(1.25f, Time.timeScale, 2);
		Play("click GameOver; click Restart; wait 7");
		Assert.Equal(1f, Time.timeScale, 2);
	}

	// A location without a transition platform hands over straight to the next location's platforms.
	[Fact]
	public void ALocationWithoutATransitionGoesOnToTheNext()
	{
		Start("Prototype", editor: true);
		var locations = Object.FindObjectOfType<LocationsManager>();
		// With the first location's transition removed, the hand-over goes straight to the second
		// location.
		locations.Locations[0].Transition = null;
		var log = new List<string>();
		System.Action<string, string, LogType> logged = (text, stack, type) => log.Add(text);
		Host.Logged += logged;
		locations.Run();
		Play("wait 10");
		Host.Logged -= logged;
		Assert.DoesNotContain(log, text => text.Contains("Exception"));
		// At least one platform of the second location is active after 10 s.
		Assert.Contains(locations.Locations[1].Platforms, p => p.gameObject.activeSelf);
	}

	[Fact]
	public void Job29_ConstructorPartsSnapToTheGridInTheEditor()
	{
		// With edit: true, the parts end on positions in steps of 0.5.
		Start("Constructor", edit: true);
		string shown = Play("wait 0.1; show CrystalGroup; show ObstacleV2; show Amulet_Magnet; show StaticHM; show Safepoint");
		Assert.Contains("CrystalGroup: active position (0.5, 0, 3)", shown);
		Assert.Contains("ObstacleV2: active position (0, 0, 10.5)", shown);
		Assert.Contains("Amulet_Magnet: active position (0.5, 1, 5.5)", shown);
		Assert.Contains("StaticHM: active position (0, 0, 24.5)", shown);
		Assert.Contains("Safepoint: active position (1, 0, 2.5)", shown);

		Host.Reset();
		Start("Constructor");
		// Outside edit mode, StaticHM stays at (1.3, 0.5, 24.2), off the 0.5 steps.
		Assert.Contains("StaticHM: active position (1.3, 0.5, 24.2)", Play("wait 0.1; show StaticHM"));
	}

	[Fact]
	public void Job30_DebugSceneShowsStatesSwitchesPanelsAndMovesTestPlatforms()
	{
		Prefs();
		var log = new List<string>();
		System.Action<string, string, LogType> logged = (text, stack, type) => log.Add(text);
		// The handler collects logs only while Start runs. The finally block removes it even if
		// Start throws.
		Host.Logged += logged;
		try
		{
			Start("Debug", editor: true);
		}
		finally
		{
			Host.Logged -= logged;
		}
		// Starting the Debug scene logs the current location type as Jungle.
		Assert.Contains("CurrentGame.CurrentLocationType Jungle", log);
		Assert.Equal(1, Commands.Find("TestObstacle").transform.childCount);

		string shown = Play("wait 5; show; show Dot4");
		Assert.Equal("GameState: Run", Line(shown, "GameState:"));
		// The PlayerState label holds a literal backslash and n between its title and the state.
		Assert.Equal("PlayerState: player_state:\\nRun", Line(shown, "PlayerState:"));
		Assert.StartsWith("UISprite: dot alpha 1", Line(shown, "UISprite:"));

		// RightArrow switches to test panel 2.
		Assert.Contains("TestPanel2: panel 2", Line(Play("key RightArrow; show"), "TestPanel"));
		Play("axis Vertical 1; wait 1");
		// One second with the Vertical axis at 1 moves the first test platform to between 82 and
		// 84.
		Assert.InRange(Commands.Find("TestPlatform1").transform.localPosition.z, 82f, 84f);

		// Past one platform length the platforms cycle on.
		log.Clear();
		Host.Logged += logged;
		Play("wait 7");
		Host.Logged -= logged;
		Assert.DoesNotContain(log, text => text.Contains("Exception"));
		// After 7 more seconds it has moved below 0 with no exception logged. Key R then puts it
		// back at 98.
		Assert.True(Commands.Find("TestPlatform1").transform.localPosition.z < 0f);
		Play("axis Vertical 0; key R");
		Assert.Equal(98f, Commands.Find("TestPlatform1").transform.localPosition.z);
	}
}
