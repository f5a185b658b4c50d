/*
 * Plays whole runs from scripted input and checks what the game shows. The input is key presses,
 * swipes and waits at fixed times, passed to Play. A fixed seed lays the same level every time, so
 * each route's timings hit the same crystals, amulets and obstacles. Several tests also reach into
 * live objects: they broadcast messages, flip PGameController flags, clear level lists or hook
 * Host.Logged. This lets them force a case, or check that no exception is logged while the run
 * goes on. Restart checks what the user data keeps across starts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 6-17: the run (play, steering, crystals, amulets, artefacts, obstacles, continue, game
/// over, pause, training, cut scenes, sound).
/// </summary>
public class RunJobTests : JobTestBase
{
	[Fact]
	public void Job06_PlayCountsDownThenRunsWithTheDistanceGrowing()
	{
		Prefs();
		Start();
		// At 0.8 s the prepare panel shows the 3 sprite. One second later the sprite is prepare_2.
		string shown = Play("click Play; wait 0.8; show; show PrepareSprite; wait 1; show PrepareSprite");
		Assert.Equal("screens: GamePreparePanel", Line(shown, "screens:"));
		Assert.Contains("prepare_3", shown);
		Assert.StartsWith("UISprite: prepare_2", Line(shown, "UISprite:"));

		string first = Play("wait 2.5; show"), later = Play("wait 2; show");
		Assert.Equal("game: Run", Line(later, "game:"));
		Assert.Equal("screens: GameHUDPanel", Line(later, "screens:"));
		int before = int.Parse(Line(first, "DistanceLabel:").Split(' ')[1]);
		int after = int.Parse(Line(later, "DistanceLabel:").Split(' ')[1]);
		// Two seconds of running add more than 10 to the number on the distance label.
		Assert.True(after > before + 10, first + later);
	}

	[Fact]
	public void Job07_ArrowsAndSwipesChangeLanesJumpAndCrouch()
	{
		Prefs();
		Start(seed: 1);
		// Two right swipes and a right arrow end at x 2. One left arrow then brings x to 0.
		Assert.Contains("x 2 y 0", Line(Play("click Play; wait 4; swipe 100 0; swipe 100 0; key RightArrow; wait 0.3; show"), "player:"));
		Assert.Contains("x 0 y 0", Line(Play("key LeftArrow; wait 0.3; show"), "player:"));
		// An upward swipe jumps, so y is no longer 0.
		Assert.DoesNotContain(" y 0 ", Line(Play("swipe 0 100; wait 0.3; show"), "player:"));
		// A downward swipe crouches, which disables the top collider.
		Assert.Equal("BoxCollider: disabled", Line(Play("wait 1.5; swipe 0 -100; show Top Collider"), "BoxCollider:"));
	}

	[Fact]
	public void Job08_CrystalsRunThroughAreCountedOnTheHud()
	{
		Prefs();
		Start(seed: 1);
		string shown = Play("click Play; wait 8.5; show");

		// On seed 1, the first 8.5 s of running pass through five crystals. The HUD pads the count
		// to seven digits.
		Assert.Contains("crystals 5 ", Line(shown, "run:"));
		Assert.Equal("CrystalsCount: 0000005", Line(shown, "CrystalsCount:"));
	}

	[Fact]
	public void Job09_AmuletsStartShowOnTheHudAndExpireAndTheKeeperTakesAHit()
	{
		Prefs();
		Start(seed: 1);
		// The key route, timed to seed 1's level, steers the player through the amulets. The
		// shield on the player marks invincibility.
		string shown = Play("click Play; wait 8.5; key RightArrow; wait 1; key UpArrow; wait 1.5; key DownArrow; wait 0.3;"
			+ " key LeftArrow; key LeftArrow; wait 3.4; show; show Amulet2");
		Assert.Contains(" shield", Line(shown, "player:"));
		Assert.Contains("invincibility", Line(shown, "amulets:"));
		Assert.Contains("Amulet2: active", shown);
		Assert.StartsWith("UISprite: paw_elephant", Line(shown, "UISprite:"));

		// A later jump and two right moves pick up the keeper, which shows as an owl on the
		// player.
		shown = Play("wait 0.6; key UpArrow; wait 0.8; key RightArrow; key RightArrow; wait 0.7; show");
		Assert.Contains(" owl", Line(shown, "player:"));
		Assert.Contains("keeper", Line(shown, "amulets:"));

		// Invincibility runs out, the owl takes a dinosaur's hit, the run goes on.
		shown = Play("wait 3.7; key LeftArrow; wait 0.8; key RightArrow; wait 4.4; show; show Amulet2");
		Assert.Equal("game: Run", Line(shown, "game:"));
		Assert.DoesNotContain("shield", Line(shown, "player:"));
		Assert.DoesNotContain("owl", Line(shown, "player:"));
		// After the hit, only x2 is left among the amulets, and both the shield and the owl are
		// gone.
		Assert.Equal("amulets: x2", Line(shown, "amulets:"));
		Assert.Contains("Amulet2: inactive", shown);
	}

	[Fact]
	public void Job10_AnArtefactPickedUpJoinsTheKeptCollection()
	{
		Prefs();
		Start("Debug", editor: true, seed: 1);
		// The Debug scene on seed 1 runs 92 s in the right lane. The game then quits, and Restart
		// reads back the kept user data.
		Play("wait 5; key RightArrow; wait 92; quit");

		Restart();
		Assert.Contains("artefacts [bowandarrow]", Line(Play("show"), "user:"));
	}

	/// <summary>
	/// Each row pairs a seed and a key route with the death animation it must end in. The seed
	/// fixes the level, so the timings stay valid.
	/// </summary>
	[Theory]
	[InlineData(1, "click Play; wait 10", "hit_bottom")]
	[InlineData(2, "click Play; wait 8.4; key UpArrow; wait 2.5", "hit_top")]
	[InlineData(3, "click Play; wait 8.4; key UpArrow; wait 1.4; key UpArrow; wait 0.8; key LeftArrow; wait 2", "hit_top_camera")]
	[InlineData(3, "click Play; wait 8.4; key UpArrow; wait 0.6; key UpArrow; wait 2", "drown")]
	public void Job11_ObstaclesAndDinosaursStopTheRunByTheirKindOfDeath(int seed, string route, string death)
	{
		Prefs();
		Start(seed: seed);
		// The hero's animator is shown before the 1.5 s wait, and the game and player states after
		// it.
		string shown = Play(route + "; show Hero Max; wait 1.5; show");

		Assert.StartsWith("Animator: state " + death + " ", Line(shown, "Animator:"));
		Assert.StartsWith("player: Dead", Line(shown, "player:"));
		Assert.Equal("game: Continue", Line(shown, "game:"));
		Assert.Equal("screens: ContinuePanel", Line(shown, "screens:"));
	}

	[Fact]
	public void Job12_ContinueCountsDownAndYesPaysAndRunsOn()
	{
		Prefs(crystals: 1000);
		Start(seed: 2);
		// One second into the continue, SecondsLeft still reads 5 while its label already shows 4.
		string shown = Play(VicoDeath + "; show; wait 1; show SecondsLeft");
		Assert.Equal("ContinuePrice: 250", Line(shown, "ContinuePrice:"));
		Assert.Equal("SecondsLeft: 5", Line(shown, "SecondsLeft:"));
		Assert.Equal("UILabel: \"4\"", Line(shown, "UILabel:"));

		shown = Play("click ContinueYes; wait 3.5; show");
		Assert.Equal("game: Run", Line(shown, "game:"));
		// Paying the 250 price takes the 1000 crystals down to 750.
		Assert.StartsWith("user: crystals 750 ", Line(shown, "user:"));
		// The continued run keeps the distance from before the death; the game-over test reads
		// that distance as 98.
		Assert.True(CurrentGame.Distance > 98, shown);
	}

	[Fact]
	public void Job13_GameOverShowsAndKeepsTheResultsAndRestartRunsAgain()
	{
		Prefs();
		Start(seed: 2);
		// No answer: the countdown ends the game.
		string shown = Play(VicoDeath + "; wait 6; show");
		Assert.Equal("game: GameOver", Line(shown, "game:"));
		// The score of 103 matches a distance of 98 plus 5 crystals at multiplier x 1.
		Assert.Equal("ResultDistance: 98", Line(shown, "ResultDistance:"));
		Assert.Equal("ResultCrystals: 5", Line(shown, "ResultCrystals:"));
		Assert.Equal("ResultMultiplier: x 1", Line(shown, "ResultMultiplier:"));
		Assert.Equal("ResultScore: 103", Line(shown, "ResultScore:"));
		Assert.NotEqual("NextMissionText:", Line(shown, "NextMissionText:"));

		shown = Play("click Restart; wait 4; show");
		Assert.Equal("game: Run", Line(shown, "game:"));
		// Restart begins a new run, so after the 4 s wait the distance is under 50.
		Assert.True(CurrentGame.Distance < 50, shown);

		Restart();
		shown = Play("show");
		Assert.StartsWith("user: crystals 5 ", Line(shown, "user:"));
		// After the app restarts, the 5 crystals and the score of 103 are kept, and all four
		// periods hold that score.
		Assert.Equal("scores: day 103 week 103 month 103 best 103", Line(shown, "scores:"));
	}

	[Fact]
	public void Job14_PauseResumesThroughACountdownAndMainMenuAsksFirst()
	{
		Prefs();
		Start(seed: 1);
		Assert.Equal("screens: GamePausePanel", Line(Play("click Play; wait 5; click Pause; show"), "screens:"));
		Assert.Equal("game: Prepare", Line(Play("click Resume; show"), "game:"));
		Assert.Equal("game: Run", Line(Play("wait 3.5; show"), "game:"));
		Assert.Equal("screens: ExitConfirmPanel", Line(Play("click Pause; click MainMenu; show"), "screens:"));
		Assert.Equal("screens: GamePausePanel", Line(Play("click ExitNo; show"), "screens:"));
		Assert.Equal("app: Home", Line(Play("click MainMenu; click ExitYes; wait 1; show"), "app:"));

		// The app-level pause command during a run gives RunPause, not the state that the pause
		// panel gives.
		Assert.Equal("game: RunPause", Line(Play("click Play; wait 5; pause; show"), "game:"));
	}

	[Fact]
	public void Job15_TrainingTipsPauseUntilTheMatchingKeyThenTrainingEnds()
	{
		Start(seed: 1);
		// A RightArrow against the SwipeLeft tip does not match it, so the game stays in
		// TrainingPause.
		string shown = Play("click Play; wait 5; show; show SwipeLeft; key RightArrow; show");
		Assert.Equal("game: TrainingPause", Line(shown, "game:"));
		Assert.Contains("SwipeLeft: active", shown);

		// Each matching key clears one tip. After the fourth, the run leaves training and the
		// user's training flag reads False.
		shown = Play("key LeftArrow; wait 1.5; key RightArrow; wait 1.5; key UpArrow; wait 1.5; key DownArrow; wait 3; show");
		Assert.Equal("game: Run", Line(shown, "game:"));
		Assert.Contains(" training False ", Line(shown, "user:"));
	}

	// A bump in training (the tips steer past the training's own obstacles) and a continue: the next
	// obstacle still stops the training run.
	[Fact]
	public void ATrainingRunContinuedCanBeBumpedAgain()
	{
		CurrentUser.AddCrystals(1000);
		Start(seed: 1);
		Play("click Play; wait 5; key LeftArrow; wait 0.5");
		// The bump is broadcast directly, so it happens wherever the training tips steer the
		// player.
		Messenger.Broadcast("ObstacleBump", PObstacleType.HB);
		Assert.Equal("game: TrainingRun", Line(Play("wait 1.5; click ContinueYes; wait 3.5; show"), "game:"));

		// Within 4 s, the next obstacle ends the continued training run in Continue again.
		Assert.Equal("game: Continue", Line(Play("wait 4; show"), "game:"));
	}

	[Fact]
	public void Job16_PastTheCutSceneDistanceTheMoviePlaysAndTheRunResumes()
	{
		Prefs();
		Start("Debug", editor: true, platform: "Android", seed: 1);
		string shown = Play("wait 5; key RightArrow; wait 140; show");
		// Past the cut-scene distance, the Android English comics_2 movie plays. The game then
		// holds in RunPause until resume.
		Assert.Contains("Android/en/comics_2.mp4", Handheld.PlayedMovies);
		Assert.Equal("game: RunPause", Line(shown, "game:"));

		Assert.Equal("game: Run", Line(Play("resume; wait 4; show"), "game:"));
	}

	// A continue before level 2's safe platform drops it; the level-3 cut scene still plays once.
	[Fact]
	public void ACutSceneAfterAContinuePlaysOnce()
	{
		Prefs(crystals: 1000);
		Start("Debug", editor: true, platform: "Android", seed: 1);
		var game = Object.FindObjectOfType<PGameController>();
		Play("wait 5; key RightArrow; wait 118");
		// With InivinvicleMode off, the two left moves end in a death.
		game.InivinvicleMode = false;
		Assert.Equal("game: Continue", Line(Play("key LeftArrow; key LeftArrow; wait 4; show"), "game:"));

		// InivinvicleMode is back on, so the 240 s run cannot die before the level-3 cut scene.
		game.InivinvicleMode = true;
		Assert.Equal("game: RunPause", Line(Play("click ContinueYes; wait 240; show"), "game:"));
		// The list equals one item, so comics_3 played exactly once and no other movie played.
		Assert.Equal(new[] { "Android/en/comics_3.mp4" }, Handheld.PlayedMovies);
	}

	// Home and Play again past the first level-change point: the platform in front of the player stays
	// the first to come, none is laid twice.
	[Fact]
	public void APlayAfterGoingHomeLaysThePlatformsInOrder()
	{
		Prefs();
		Start("Debug", editor: true, seed: 1);
		var platforms = Object.FindObjectOfType<PPlatformController>();
		// Menu commands set PGameController's state to Home and then to Run, 36 s into the run.
		Play("wait 5; key RightArrow; wait 36; menu PGameController Set Home; menu PGameController Set Run; wait 4");
		for (int second = 0; second < 60; second++)
		{
			Play("wait 1");
			// The current platform is checked every second for 60 s, and its name is given on a
			// failure.
			Assert.True(platforms.GetCurrentPlatform().transform.position.z < 6, platforms.GetCurrentPlatform().name);
		}
	}

	// A level without transition platforms: at its level-change point the next platform is one of
	// those passed, and the run goes on.
	[Fact]
	public void ALevelWithoutTransitionPlatformsRunsOnPastItsChangePoint()
	{
		Prefs();
		Start("Debug", editor: true, seed: 1);
		Play("wait 5; key RightArrow");
		// Clearing Lv1's list before the run reaches its change point leaves that level with no
		// transition platforms.
		GameObject.Find("Lv1").GetComponent<PLevel>().TransitionPlatforms.Clear();
		var log = new List<string>();
		System.Action<string, string, LogType> logged = (text, stack, type) => log.Add(text);
		// The handler is removed after the wait, so only logs from these 40 s are collected.
		Host.Logged += logged;
		Play("wait 40");
		Host.Logged -= logged;
		// Any logged text that contains Exception fails the test.
		Assert.DoesNotContain(log, text => text.Contains("Exception"));
	}

	[Fact]
	public void Job17_MusicFollowsTheGameAndThePauseToggles()
	{
		Prefs();
		Start(seed: 1);
		Assert.Equal("audio: music game_music volume 1 effects volume 1", Line(Play("click Play; wait 5; show"), "audio:"));
		// While the run is paused, both the music and the effects volumes are 0.
		Assert.Equal("audio: music game_music volume 0 effects volume 0", Line(Play("click Pause; show"), "audio:"));
		Assert.Equal("UIToggle: value False", Line(Play("click Music; show Music"), "UIToggle:"));
		Assert.False(CurrentUser.IsMusic);
		// Music was turned off in the pause menu, so after resuming the music stays at 0 while the
		// effects return to 1.
		Assert.Equal("audio: music game_music volume 0 effects volume 1", Line(Play("click Resume; wait 4; show"), "audio:"));

		// Leaving a paused run for Home restores the volumes from the settings.
		Play("click Pause; click MainMenu; click ExitYes");
		// Home music plays at volume 0 because music stays off in the settings.
		Assert.Equal("audio: music home_music volume 0 effects volume 1", Line(Play("wait 1; show"), "audio:"));
	}
}
