/*
 * Drives the menu pages by passing scripts of clicks, waits, swipes and shows to Play, then checks
 * lines of the shown text. Each test sets the saved prefs with Prefs before Start, so the pages
 * open on that data. The Rows and Buttons helpers keep only rating rows or button lines, in order,
 * so a test can compare whole lists or index one row.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 18-23: the shop, missions, artefacts, rating, cartoons and about pages.
/// </summary>
public class PagesJobTests : JobTestBase
{
	[Fact]
	public void Job18_BuyingAnAmuletLevelCostsItsPriceAndShowsTheNext()
	{
		// With 1000 crystals, buying the first magnet level leaves 500, so that level cost 500.
		// The next level is then listed at 1000.
		Prefs(crystals: 1000);
		Start();
		string shown = Play("click Shop; click BuyMagnet; wait 1; show");
		Assert.StartsWith("user: crystals 500 magnet 1 ", Line(shown, "user:"));
		Assert.Equal("ShopCrystals: 500", Line(shown, "ShopCrystals:"));
		Assert.Equal("MagnetPrice: 1000", Line(shown, "MagnetPrice:"));

		// 500 left for a 1000 level: nothing changes.
		Assert.StartsWith("user: crystals 500 magnet 1 ", Line(Play("click BuyMagnet; wait 1; show"), "user:"));
	}

	[Fact]
	public void Job19_JumpsCompleteAMissionThatPaysAndShowsOnThePage()
	{
		Prefs();
		Start(seed: 1);
		// After the 4 s countdown the player jumps five times, 0.8 s apart. This completes the
		// Jump 5 times mission, and the user's crystals then read 50.
		string shown = Play("click Play; wait 4" + string.Concat(Enumerable.Repeat("; key UpArrow; wait 0.8", 5)) + "; show");
		Assert.Equal("AchievementText: Jump 5 times.", Line(shown, "AchievementText:"));
		Assert.StartsWith("user: crystals 50 ", Line(shown, "user:"));

		shown = Play("click Pause; click MainMenu; click ExitYes; wait 1; click Missions; show MissionsList");
		var rows = shown.Split('\n').Select(l => l.Trim()).ToList();
		// Each mission's Complete row is the third row after its name in the show output, so the
		// checks index by that offset. A change to the row layout moves them. Kangaroo's mark
		// stays hidden because that mission is not done.
		int jumper = rows.IndexOf("MissionName: Jumper"), kangaroo = rows.IndexOf("MissionName: Kangaroo");
		Assert.Equal("Complete: sprite mission_complete", rows[jumper + 3]);
		Assert.Equal("Complete (hidden): sprite mission_complete", rows[kangaroo + 3]);
	}

	[Fact]
	public void Job20_ArtefactsPageShowsEachCollectedArtefactByButtonsAndSwipes()
	{
		// Three collected artefacts: the page opens on the first one, and Next, a leftward swipe
		// and Prev step through them.
		Prefs(artefacts: "[\"watch\",\"apple\",\"compass\"]");
		Start();
		Assert.Equal("ArtefactName: Watch", Line(Play("click Artefacts; show ArtefactsPage"), "ArtefactName"));
		Assert.Equal("ArtefactName: Apple", Line(Play("click Next; show ArtefactsPage"), "ArtefactName"));
		// A swipe of -150 moves one artefact forward, from Apple to Compass, as Next does.
		string shown = Play("swipe -150 0; wait 1; show ArtefactsPage");
		Assert.Equal("ArtefactName: Compass", Line(shown, "ArtefactName"));
		Assert.Equal("ArtefactDescription: Its needle always points north.", Line(shown, "ArtefactDescription"));
		Assert.Equal("ArtefactName: Apple", Line(Play("click Prev; show ArtefactsPage"), "ArtefactName"));
	}

	[Fact]
	public void Job20_ArtefactsPageWithNoneSaysSo()
	{
		Prefs();
		Start();
		string shown = Play("click Artefacts; show ArtefactsPage");
		Assert.Equal("NoArtefacts: Collect artefacts during your runs!", Line(shown, "NoArtefacts"));
		// With no artefacts the name label is hidden and holds no text.
		Assert.Equal("ArtefactName (hidden):", Line(shown, "ArtefactName"));
	}

	[Fact]
	public void Job20_ArtefactsPageLeavesOutANameOfNoArtefact()
	{
		// oldlamp matches no artefact, so only Watch is shown. With a single artefact, Next is
		// hidden.
		Prefs(artefacts: "[\"oldlamp\",\"watch\"]");
		Start();
		string shown = Play("click Artefacts; show ArtefactsPage");
		Assert.Equal("ArtefactName: Watch", Line(shown, "ArtefactName"));
		Assert.Equal("Next (hidden): sprite Next", Line(shown, "Next"));
	}

	[Fact]
	public void Job21_RatingListsTheServersBoardForFriendsOrAllByWeekOrMonth()
	{
		Prefs();
		// The friends are set before Start. The default board then shows two ranked rows, 1 and 2.
		CurrentUser.FacebookFriends = new[] { "fb001", "fb002" };
		Start(seed: 2);
		// The run ends on the death route and the continue is declined before the Rating page
		// opens.
		string shown = Play(VicoDeath + "; click ContinueNo; click Rating; wait 0.5; show RatingContainer");
		Assert.Equal(new[] { "RatingName: 1. Anna", "RatingName: 2. Boris" }, Rows(shown));
		Assert.Equal("RatingPoints: 870", Line(shown, "RatingPoints"));

		shown = Play("click All; wait 0.5; show RatingContainer");
		// All lists 12 rows, ranked from 1 to 12.
		Assert.Equal(12, Rows(shown).Length);
		Assert.Equal("RatingName: 1. Dmitry", Rows(shown)[0]);
		Assert.Equal("RatingName: 12. Hugo", Rows(shown)[11]);

		shown = Play("click Month; wait 0.5; show RatingContainer");
		Assert.Equal("RatingName: 2. Anna", Rows(shown)[1]);
		Assert.Equal("app: Home", Line(Play("click RatingPage/Back; click Menu; wait 1; show"), "app:"));
	}

	[Fact]
	public void Job21_ASecondFilterBeforeTheReplyShowsOnlyItsBoard()
	{
		Prefs();
		Start(seed: 2);
		Play(VicoDeath + "; click ContinueNo; click Rating; wait 0.5");
		// Both clicks in one frame: the Month request still waits when All is sent.
		Commands.Find("Month").SendMessage("OnClick");
		Commands.Find("All").SendMessage("OnClick");
		string shown = Play("wait 0.5; show RatingContainer");
		// Only the All board shows: 12 rows, with nothing from the Month reply.
		Assert.Equal(12, Rows(shown).Length);
		Assert.Equal("RatingName: 2. Anna", Rows(shown)[1]);
	}

	static string[] Rows(string shown)
	{
		// Trims each line and keeps only the rating rows in show order, so other lines of the
		// container do not shift the indexes.
		return shown.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("RatingName:")).ToArray();
	}

	[Fact]
	public void Job22_CartoonsListTheServersVideosAndAClickOpensOne()
	{
		Prefs();
		Start();
		Play("click Cartoons; wait 1");
		// The page adds one VideoButton clone per video: three here.
		Assert.Equal(3, Host.AllObjects().Count(g => g.name == "VideoButton(Clone)"));

		Play("click VideoButton(Clone)");
		Assert.Single(Application.OpenedUrls);
		// A click on the first clone opens exactly one URL, the video ending in /video/1.mp4.
		Assert.EndsWith("/video/1.mp4", Application.OpenedUrls[0]);
	}

	[Fact]
	public void Job23_AboutScrollArrowsFollowTheBarAndFeedbackOpensAMail()
	{
		Prefs();
		Start();
		string shown = Play("click About; show AboutText; show AboutUp; show AboutDown");
		Assert.StartsWith("UILabel: \"Run through jungles", Line(shown, "UILabel:"));
		// At the top of the text, Up is disabled and Down is enabled.
		Assert.Equal(new[] { "UIButton: disabled", "UIButton: enabled" }, Buttons(shown));

		shown = Play("click AboutDown; wait 1; show AboutScroll; show AboutUp; show AboutDown");
		// One Down step moves the bar to 0.2, away from both ends, so both arrows are enabled.
		Assert.Equal("UIProgressBar: value 0.2", Line(shown, "UIProgressBar:"));
		Assert.Equal(new[] { "UIButton: enabled", "UIButton: enabled" }, Buttons(shown));

		Play("click Feedback");
		Assert.StartsWith("mailto:", Assert.Single(Application.OpenedUrls));
	}

	static string[] Buttons(string shown)
	{
		return shown.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("UIButton:")).ToArray();
	}
}
