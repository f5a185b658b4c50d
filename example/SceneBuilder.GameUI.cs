/*
 * Builds the "GameUI" scene: a second UI root holding GameUIController, which gets a GUIPanels
 * with one panel per in-game screen, then the shade and fade sprites at zero alpha and the
 * achievement panel. Each panel builder creates its object through Panel, adds the panel script,
 * fills its buttons, labels and sprites, and returns the object for GUIPanels.
 */
using UnityEngine;

// "GameUI", loaded additively by PGameController: GameUIController with every panel of GUIPanels
// (inactive until it shows one), the shade, the fade and the achievement popup.
public static partial class SceneBuilder
{
	static void BuildGameUI()
	{
		var root = Node("UI Root (Game)", (Transform)null);
		root.AddComponent<UIRoot>();
		var ui = Node("GameUIController", root).AddComponent<GameUIController>();
		ui.Panels = new GUIPanels
		{
			GamePreparePanel = PreparePanel(root),
			GameHUDPanel = HudPanel(root),
			GamePausePanel = PausePanel(root),
			ContinuePanel = ContinuePanel(root),
			GameOverPanel = GameOverPanel(root),
			GameTrainPanel = TrainPanel(root),
			SharePanel = SharePanel(root),
			ExitConfirmPanel = ExitConfirmPanel(root),
		};

		// Shade and fade both start fully transparent.
		var shade = Sprite("GameShadePanel", root, "shade");
		shade.alpha = 0f;
		shade.gameObject.AddComponent<GameShadePanel>();
		var fade = Sprite("FadeSprite", root, "fade");
		fade.alpha = 0f;
		fade.gameObject.AddComponent<FadeSprite>();

		// The achievement panel is not made inactive like the panels above.
		var achievement = Node("AchievementPanel", root).AddComponent<AchievementPanel>();
		achievement.Description = Label("AchievementText", achievement.gameObject);
		achievement.SpriteAnimator = Sprite("AchievementSprite", achievement.gameObject, "achievement").gameObject.AddComponent<Animator>();
	}

	static GameObject Panel(string name, GameObject root)
	{
		// Every panel goes through here, so each starts inactive under the game root.
		return Inactive(Node(name, root));
	}

	static GameObject PreparePanel(GameObject root)
	{
		var go = Panel("GamePreparePanel", root);
		// The prepare sprite starts on "prepare_3".
		go.AddComponent<PreparePanel>().PrepareSprite = Sprite("PrepareSprite", go, "prepare_3");
		return go;
	}

	static GameObject HudPanel(GameObject root)
	{
		var go = Panel("GameHUDPanel", root);
		var hud = go.AddComponent<GameHud>();
		hud.DistanceLabel = Label("DistanceLabel", go);
		hud.CrystalsCount = Label("CrystalsCount", go);
		hud.MultiplierLabel = Label("MultiplierLabel", go);
		hud.PauseButton = Button("Pause", go, hud.OnPauseClick);
		hud.AmuletBg = Sprite("AmuletBg", go, "amulet_bg").transform;
		// The amulet background is placed at (94, 542).
		hud.AmuletBg.localPosition = new Vector3(94f, 542f, 0f);
		hud.AmuletItems = new AmuletItem[4];
		// Four amulet slots named Amulet1 to Amulet4, each a paw sprite with a child paw_bw sprite
		// and an AmuletItem.
		for (int i = 0; i < hud.AmuletItems.Length; i++)
		{
			var item = Sprite("Amulet" + (i + 1), go, "paw");
			Sprite("Sprite", item.gameObject, "paw_bw");
			hud.AmuletItems[i] = item.gameObject.AddComponent<AmuletItem>();
		}
		return go;
	}

	// The music and sound toggles call ChangeMusic/ChangeEffects through their onChange.
	static GameObject PausePanel(GameObject root)
	{
		var go = Panel("GamePausePanel", root);
		var pause = go.AddComponent<PausePanel>();
		pause.ContinueButton = Button("Resume", go);
		pause.MainMenuButton = Button("MainMenu", go);
		// The toggles start from CurrentUser's music and sound settings as they are when the scene
		// is built.
		Toggle("Music", go, CurrentUser.IsMusic, pause.ChangeMusic);
		Toggle("Sound", go, CurrentUser.IsSound, pause.ChangeEffects);
		return go;
	}

	static GameObject ContinuePanel(GameObject root)
	{
		var go = Panel("ContinuePanel", root);
		var panel = go.AddComponent<ContinuePanel>();
		Label("ContinueQuestion", go).gameObject.AddComponent<LocalizableLabel>().Value = LangStringNames.do_you_want_to_continue;
		panel.CrystalsCount = Label("ContinuePrice", go);
		panel.CrystalsLabel = Label("ContinueCrystals", go);
		panel.Countdown = Sprite("Countdown", go, "countdown");
		panel.SeconsLeftLabel = Label("SecondsLeft", go);
		panel.YesButton = Button("ContinueYes", go);
		panel.NoButton = Button("ContinueNo", go);
		return go;
	}

	static GameObject GameOverPanel(GameObject root)
	{
		var go = Panel("GameOverPanel", root);
		var panel = go.AddComponent<GameOverPanel>();
		panel.RestartButton = Button("Restart", go);
		panel.MainMenuButton = Button("Menu", go);
		panel.ShareButton = Button("Share", go);
		panel.RatingButton = Button("Rating", go);
		panel.ShopButton = Button("GameOverShop", go);

		// The result labels live on a child of the game over panel, so they share its active
		// state.
		var results = Node("GameResultPanel", go).AddComponent<GameResultPanel>();
		results.DistanceLabel = Label("ResultDistance", results.gameObject);
		results.CrystalsLabel = Label("ResultCrystals", results.gameObject);
		results.MultiplierLabel = Label("ResultMultiplier", results.gameObject);
		results.ScoreLabel = Label("ResultScore", results.gameObject);

		var next = Node("NextMissionBlock", go).AddComponent<NextMissionBlock>();
		next.NextMissionText = Label("NextMissionText", next.gameObject);
		return go;
	}

	static GameObject TrainPanel(GameObject root)
	{
		var go = Panel("GameTrainPanel", root);
		var panel = go.AddComponent<GameTrainPanel>();
		panel.SwipeLeft = Sprite("SwipeLeft", go).gameObject;
		panel.SwipeRight = Sprite("SwipeRight", go).gameObject;
		panel.SwipeUp = Sprite("SwipeUp", go).gameObject;
		panel.SwipeDown = Sprite("SwipeDown", go).gameObject;
		// The four swipe hints and Go are kept as objects on the panel script.
		panel.Go = Sprite("Go", go).gameObject;
		return go;
	}

	static GameObject SharePanel(GameObject root)
	{
		var go = Panel("SharePanel", root);
		var panel = go.AddComponent<SharePanel>();
		panel.CancelButton = Button("ShareCancel", go);
		panel.FbButton = Button("ShareFacebook", go);
		panel.GPlusButton = Button("ShareGooglePlus", go);
		panel.VkButton = Button("ShareVK", go);
		// The share image is a new empty texture named result_share.
		panel.ShareImage = new Texture2D { name = "result_share" };
		return go;
	}

	static GameObject ExitConfirmPanel(GameObject root)
	{
		var go = Panel("ExitConfirmPanel", root);
		var panel = go.AddComponent<ExitConfirmPanel>();
		panel.YesButton = Button("ExitYes", go);
		panel.NoButton = Button("ExitNo", go);
		return go;
	}
}
