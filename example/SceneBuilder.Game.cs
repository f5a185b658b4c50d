/*
 * Builds the "Game" scene: the atlas switcher, a UI root with the home panel, one page per
 * PageType and a message panel, the popup pool, the run's rig of controllers and pooled prefabs,
 * the service objects, and last MainController, which is handed the home panel, pages and message
 * panel. Panels and pages start inactive. The rig is created in a fixed order because its scripts
 * depend on one another during start-up. Prefab builders fill each prefab with the child objects
 * and components its script is given directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// "Game": MainController with the home panel, the pages and the message panel, the services, and the
// run's rig (PGameController, PPlatformController, PLevelBuilder and the prefabs they pool).
public static partial class SceneBuilder
{
	static void BuildGame()
	{
		// Gesture registration comes before any object is built.
		RegisterGesture();

		// AtlasSwitcher's Awake stores the device language the others read.
		var atlases = Node("AtlasSwitcher", (Transform)null).AddComponent<AtlasSwitcher>();
		// The reference atlas and the two language atlases are separate prefabs; show prints which
		// one the reference currently points to.
		atlases.ReferenceAtlas = Host.CreatePrefab("Atlas").AddComponent<UIAtlas>();
		atlases.AtlasRU = Host.CreatePrefab("Atlas RU").AddComponent<UIAtlas>();
		atlases.AtlasEN = Host.CreatePrefab("Atlas EN").AddComponent<UIAtlas>();

		var uiRoot = Node("UI Root", (Transform)null);
		uiRoot.AddComponent<UIRoot>();
		uiRoot.AddComponent<UIRootSettings>();
		var shade = Sprite("HomeShadePanel", uiRoot, "shade");
		// The shade starts fully transparent.
		shade.alpha = 0f;
		shade.gameObject.AddComponent<HomeShadePanel>();
		var home = BuildHomePanel(uiRoot);
		var pages = BuildPages(uiRoot);

		// The message panel starts inactive; its title and text labels are handed to
		// MainController at the end.
		var message = Inactive(Sprite("MessagePanel", uiRoot, "message_bg").gameObject);
		var messageTitle = Label("MessageTitle", message);
		var messageText = Label("MessageText", message);

		BuildPopupPool();
		BuildRig();

		// The services are created before MainController.
		Node("MissionsController", (Transform)null).AddComponent<MissionsController>();
		var flurry = Node("FlurryClient", (Transform)null).AddComponent<FlurryClient>();
		flurry.IphoneApiKey = "FLURRY_IPHONE_KEY";
		flurry.IpadApiKey = "FLURRY_IPAD_KEY";
		flurry.AndroidApiKey = "FLURRY_ANDROID_KEY";
		Node("GAClient", (Transform)null).AddComponent<GAClient>();
		var gplus = Node("GooglePlusPlugin", (Transform)null).AddComponent<GooglePlusPlugin>();
		gplus.googleID = "GOOGLE_PLUS_ID";
		gplus.title = "Dino Run";
		gplus.description = "Dino Run";
		gplus.imageURL = "http://dinorun.example/data/upload/result_share.png";

		// MainController is added last, so every object assigned to it below already exists.
		var main = Node("MainController", (Transform)null).AddComponent<MainController>();
		main.HomePanel = home;
		main.Pages = pages;
		main.MessagePanel = message;
		main.MessageTitleLabel = messageTitle;
		main.MessageTextLabel = messageText;
	}

	static LangMovies Movies(string lang)
	{
		var paths = new string[5];
		// Movies("en") gives the intro Android/en/comics_intro.mp4 and episodes
		// Android/en/comics_0.mp4 to comics_4.mp4.
		for (int i = 0; i < paths.Length; i++) paths[i] = "Android/" + lang + "/comics_" + i + ".mp4";
		return new LangMovies { IntroPath = "Android/" + lang + "/comics_intro.mp4", MoviesPaths = paths };
	}

	// Inactive until MainController goes Home. Play and the pages hook themselves in Awake; the hero
	// choice, Settings and About are the scene's own wiring.
	static HomePanel BuildHomePanel(GameObject uiRoot)
	{
		var go = Inactive(Node("HomePanel", uiRoot));
		var home = go.AddComponent<HomePanel>();
		var center = Node("center", go);
		// The logo carries a texture plus a LocalizableTexture holding one texture per language.
		var logo = Node("Logo", center, 0f, 250f).AddComponent<UITexture>().gameObject.AddComponent<LocalizableTexture>();
		logo.RussianTexture = new Texture2D { name = "logo_ru" };
		logo.EnglishTexure = new Texture2D { name = "logo_en" };
		home.PlayButton = Button("Play", center);
		home.ArtifactsButton = Button("Artefacts", center);
		home.MissionsButton = Button("Missions", center);
		home.ShopButton = Button("Shop", center);
		home.CartoonsButton = Button("Cartoons", center);
		// The hero buttons wire their handlers directly; their objects are not kept.
		Button("Max", center, home.SelectMax);
		Button("Lina", center, home.SelectLina);
		home.MaxSelectedSprite = Sprite("MaxSelected", center, "hero_selected").gameObject;
		home.LinaSelectedSprite = Sprite("LinaSelected", center, "hero_selected").gameObject;
		home.Navigation = Node("Navigation", go);
		home.SettingButton = Button("Settings", home.Navigation, home.OnSettingsClick);
		// Settings and About sit at the top corners, 450 units either side of centre.
		home.SettingButton.transform.localPosition = new Vector3(-450f, 300f, 0f);
		home.InfoButton = Button("About", home.Navigation, home.OnAboutClick);
		home.InfoButton.transform.localPosition = new Vector3(450f, 300f, 0f);
		return home;
	}

	static T Page<T>(string name, GameObject uiRoot, PageType type) where T : MainPageBase
	{
		// Every page is created inactive with its PageType and a Back button carrying BackButton.
		var page = Inactive(Node(name, uiRoot)).AddComponent<T>();
		page.PageType = type;
		Button("Back", page.gameObject).AddComponent<BackButton>();
		return page;
	}

	// One page for each PageType; the arrows, buy buttons and scroll bars call their handlers by hand.
	static MainPageBase[] BuildPages(GameObject uiRoot)
	{
		var about = Page<AboutPage>("AboutPage", uiRoot, PageType.About);
		about.TextLabel = Label("AboutText", about.gameObject);
		// 40-unit type wraps the about text to 19 lines (760 units), past the 570-unit view: it scrolls.
		about.TextLabel.width = 560;
		about.TextLabel.fontSize = 40;
		about.ProgressBar = ScrollBar("AboutScroll", about.gameObject, about.OnProgressValueChange);
		about.UpArrowButon = Button("AboutUp", about.gameObject, about.Up).GetComponent<UIButton>();
		about.DownArrowButon = Button("AboutDown", about.gameObject, about.Down).GetComponent<UIButton>();
		about.FeedbackButon = Button("Feedback", about.gameObject);

		var missions = Page<MissionsPage>("MissionsPage", uiRoot, PageType.Missions);
		missions.ItemsContainer = Node("MissionsList", missions.gameObject).transform;
		missions.MissionItemPrefab = MissionItemPrefab();
		missions.ProgressBar = ScrollBar("MissionsScroll", missions.gameObject, missions.OnProgressValueChange);
		missions.UpArrowButon = Button("MissionsUp", missions.gameObject, missions.Up).GetComponent<UIButton>();
		missions.DownArrowButon = Button("MissionsDown", missions.gameObject, missions.Down).GetComponent<UIButton>();

		// Settings has no script of its own beyond the base page.
		var settings = Page<MainPageBase>("SettingsPage", uiRoot, PageType.Settings);

		var rating = Page<RatingPage>("RatingPage", uiRoot, PageType.Rating);
		rating.FriendsButton = Button("Friends", rating.gameObject).AddComponent<ImageButton>();
		rating.AllButton = Button("All", rating.gameObject).AddComponent<ImageButton>();
		rating.WeekButton = Button("Week", rating.gameObject).AddComponent<ImageButton>();
		rating.MonthButton = Button("Month", rating.gameObject).AddComponent<ImageButton>();
		var list = Node("RatingList", rating.gameObject);
		rating.DragScrollView = list.AddComponent<UIDragScrollView>();
		// The rating container sits 170 units above its list node.
		rating.Container = Node("RatingContainer", list, 0f, 170f);
		rating.ListItemPrefab = RatingItemPrefab();
		rating.ProgressBar = ScrollBar("RatingScroll", rating.gameObject, rating.OnProgressValueChange);
		rating.UpButton = Button("RatingUp", rating.gameObject, rating.Up);
		rating.DownButton = Button("RatingDown", rating.gameObject, rating.Down);

		var cartoons = Page<CartoonsPage>("CartoonsPage", uiRoot, PageType.Cartoons);
		cartoons.Container = Node("Videos", cartoons.gameObject).transform;
		cartoons.MovieButtonPrefab = VideoButtonPrefab();
		cartoons.ErrorLabel = Label("CartoonsError", cartoons.gameObject);
		// Each store button records the platform it belongs to.
		Button("AppStore", cartoons.gameObject, cartoons.OnAppStoreClick).AddComponent<StoreButton>().Platform = RuntimePlatform.IPhonePlayer;
		Button("GooglePlay", cartoons.gameObject, cartoons.OnGooglePlayClick).AddComponent<StoreButton>().Platform = RuntimePlatform.Android;
		Button("Youtube", cartoons.gameObject, cartoons.OnYoutubeClick);

		var artefacts = Page<ArtefactsPage>("ArtefactsPage", uiRoot, PageType.Artefacts);
		Node("Artefacts Container", artefacts.gameObject);
		artefacts.NameLabel = Label("ArtefactName", artefacts.gameObject);
		artefacts.DescriptionLabel = Label("ArtefactDescription", artefacts.gameObject);
		artefacts.NavNextButton = Button("Next", artefacts.gameObject);
		artefacts.NavPrevButton = Button("Prev", artefacts.gameObject);
		var none = Label("NoArtefacts", artefacts.gameObject);
		// NoArtefacts gets its text through a LocalizableLabel keyed collect_artifacts.
		none.gameObject.AddComponent<LocalizableLabel>().Value = LangStringNames.collect_artifacts;
		artefacts.NoArtefactsLabel = none.gameObject;

		var shop = Page<ShopPage>("ShopPage", uiRoot, PageType.Shop);
		shop.CrystalCollected = Label("ShopCrystals", shop.gameObject);
		shop.MagnetItem = ShopItem("Magnet", shop.gameObject);
		shop.X2Item = ShopItem("X2", shop.gameObject);
		shop.InvincibleItem = ShopItem("Invincibility", shop.gameObject);
		Button("BuyMagnet", shop.gameObject, shop.BuyMagnet);
		Button("BuyX2", shop.gameObject, shop.BuyX2);
		Button("BuyInvincibility", shop.gameObject, shop.BuyInvincibility);

		// MainController receives the pages in this order: about, missions, settings, rating,
		// cartoons, artefacts, shop.
		return new MainPageBase[] { about, missions, settings, rating, cartoons, artefacts, shop };
	}

	static AmuletShopItem ShopItem(string name, GameObject page)
	{
		var item = Node(name + "Item", page);
		// A plain data object, not a component, grouping the price label, level slider and crystal
		// sprite built under the item's node.
		return new AmuletShopItem
		{
			PriceLabel = Label(name + "Price", item),
			Slider = Sprite(name + "Level", item, "slider").gameObject.AddComponent<UISlider>(),
			Crystal = Sprite(name + "Crystal", item, "crystal"),
		};
	}

	static Transform MissionItemPrefab()
	{
		var item = Prefab("MissionItem");
		// The item's labels and complete or not-complete icons are assigned to its MissionItem
		// script.
		var mi = item.gameObject.AddComponent<MissionItem>();
		mi.NameLabel = Label("MissionName", item.gameObject);
		mi.DescriptionLabel = Label("MissionDescription", item.gameObject);
		mi.AwardCountLabel = Label("MissionAward", item.gameObject);
		mi.CompleteIcon = Sprite("Complete", item.gameObject, "mission_complete");
		mi.NotCompleteIcon = Sprite("NotComplete", item.gameObject, "mission_not_complete");
		return item;
	}

	static GameObject RatingItemPrefab()
	{
		// Unlike the other prefab builders, this returns the GameObject, which is what the rating
		// page's field takes.
		var item = Host.CreatePrefab("RatingItem");
		var row = item.AddComponent<RatingListItem>();
		row.Username = Label("RatingName", item);
		row.Points = Label("RatingPoints", item);
		return item;
	}

	static Transform VideoButtonPrefab()
	{
		var button = Prefab("VideoButton");
		button.gameObject.AddComponent<UITexture>();
		button.gameObject.AddComponent<VideoButton>();
		return button;
	}

	// ---- the run's rig, also in the Debug scene

	static PGameController BuildRig()
	{
		BuildSoundController();
		var movies = Node("MovieController", (Transform)null).AddComponent<MovieController>();
		movies.EnMovies = Movies("en");
		movies.RuMovies = Movies("ru");
		var artefacts = Node("ArtefactsManager", (Transform)null).AddComponent<ArtefactsManager>();
		artefacts.ArtefactSpriteMaterial = Mat("artefact_sprite");
		// One sprite per ArtefactType value, named after it and in enum order, so index i holds
		// the sprite for the i-th value.
		var types = (ArtefactType[])Enum.GetValues(typeof(ArtefactType));
		artefacts.ArtefactSprites = new Sprite[types.Length];
		for (int i = 0; i < types.Length; i++) artefacts.ArtefactSprites[i] = new Sprite { name = types[i].ToString() };
		Node("AmuletManager", (Transform)null).AddComponent<AmuletManager>();
		// The home camera is built before the controller that is handed it.
		var homeCamera = BuildHomeCamera();

		// The builder comes first: the levels it makes in Awake have to start (and sort their
		// platforms) before PPlatformController starts.
		BuildLevelBuilder();

		// PGameController and PPlatformController share one object, and the platform controller
		// starts in the jungle.
		var go = Node("PGameController", (Transform)null);
		var game = go.AddComponent<PGameController>();
		game.CurveMaterialsController = CurvePrefab();
		game.PlayerContainer = PlayerContainerPrefab();
		game.Horizon = HorizonPrefab();
		game.HomeCamera = homeCamera;
		go.AddComponent<PPlatformController>().StartLocation = PLocationType.Jungle;
		return game;
	}

	static PLevelBuilder BuildLevelBuilder()
	{
		var builder = Node("PLevelBuilder", (Transform)null).AddComponent<PLevelBuilder>();
		// Each of the three locations gets its own full set of obstacle and segment prefabs.
		builder.LocationPrefabs = new LocationPrefabs
		{
			Jungle = LocationSet("Jungle"),
			Cave = LocationSet("Cave"),
			Canyon = LocationSet("Canyon"),
		};
		builder.DinosaurPrefabs = DinosaurSet();
		builder.AmuletsPrefabs = new AmuletPrefabs
		{
			Magnet = AmuletPrefab("Magnet"),
			Score2X = AmuletPrefab("Score2X"),
			Invincible = AmuletPrefab("Invincible"),
			Keeper = AmuletPrefab("Keeper"),
		};

		// The run passes through the crystal; its trigger tells PCrystal.
		var crystal = Prefab("Crystal");
		// A trigger sphere of radius 0.5 centred on the crystal.
		crystal.gameObject.CreateSphereCollider(Vector3.zero, 0.5f, true);
		crystal.gameObject.AddComponent<TriggerObject>();
		crystal.gameObject.AddComponent<Rotate>();
		builder.CrystalPrefab = crystal;
		return builder;
	}

	// The look of each segment and static obstacle for one location (colliders are the scripts' own).
	static PLocation LocationSet(string location)
	{
		// Every obstacle and segment type gets a list of exactly one prefab named location_type,
		// such as Cave_L12.
		return new PLocation
		{
			Obstacles = new PLBObstacles
			{
				Point = One(location, "Point"), HM = One(location, "HM"), V12 = One(location, "V12"),
				V2 = One(location, "V2"), V23 = One(location, "V23"), HB = One(location, "HB"),
			},
			Segments = new PLBSegments
			{
				Simple = One(location, "Simple"), Hole = One(location, "Hole"), L12 = One(location, "L12"),
				L23 = One(location, "L23"), L13 = One(location, "L13"), LEnd = One(location, "LEnd"),
				Gate = One(location, "Gate"),
			},
		};
	}

	static List<Transform> One(string location, string type)
	{
		// A single-item list, so the builder has only one look to pick for each type.
		return new List<Transform> { Prefab(location + "_" + type) };
	}

	static Transform AmuletPrefab(string type)
	{
		var amulet = Prefab("Amulet_" + type);
		// Each amulet prefab gets a renderer with the shared glow material and AmuletGlow.
		amulet.gameObject.AddComponent<MeshRenderer>().material = Mat("amulet_glow");
		amulet.gameObject.AddComponent<AmuletGlow>();
		return amulet;
	}

	// The dinosaurs' models with the children their prefab scripts look up: the animator, Vico's jaws
	// and Luci's tail (sphere triggers reaching the lanes beside them), Ovi's egg and the two eggs it throws.
	static DinosaurPrefabs DinosaurSet()
	{
		var trispike = Prefab("Trispike");
		Audio(trispike.gameObject);
		// Only Trispike gets a growl clip.
		trispike.gameObject.AddComponent<TrispikePrefab>().GrowlClip = Clip("trispike_growl");
		Node("trispike", trispike).AddComponent<Animator>();

		var vico = Prefab("Vico");
		vico.gameObject.AddComponent<VicoPrefab>();
		Node("vico", vico).AddComponent<Animator>();
		// The jaws trigger is a sphere of radius 1.2 raised one unit; Luci's tail below is the
		// same shape.
		Node("jaws", vico).CreateSphereCollider(new Vector3(0f, 1f, 0f), 1.2f, true);

		var luci = Prefab("Luci");
		luci.gameObject.AddComponent<LuciPrefab>();
		Node("luci", luci).AddComponent<Animator>();
		Node("tail", luci).CreateSphereCollider(new Vector3(0f, 1f, 0f), 1.2f, true);

		var ovi = Prefab("Ovi");
		var oviPrefab = ovi.gameObject.AddComponent<OviPrefab>();
		oviPrefab.AudioSource = Audio(ovi.gameObject);
		var model = Node("ovi", ovi);
		model.AddComponent<Animator>();
		model.AddComponent<OviEventListener>();
		Node("egg_grp", model, 0f, 1.5f, 0f);
		// The eggs sit at x -1 and 1, each with a unit box trigger raised half a unit.
		Node("left_egg", ovi, -1f).CreateBoxCollider(new Vector3(0f, 0.5f, 0f), Vector3.one, true);
		Node("right_egg", ovi, 1f).CreateBoxCollider(new Vector3(0f, 0.5f, 0f), Vector3.one, true);

		// The four dinosaur prefabs are handed to the level builder together.
		return new DinosaurPrefabs { Trispike = trispike, Vico = vico, Luci = luci, Ovi = ovi };
	}
}
