/*
 * Maps each scene name to its builder through Host and holds the helpers that every builder in
 * this partial class uses. Node is the one place where scene objects are made and parented. The
 * widget helpers stack NGUI components on a Node: Button, Toggle and ScrollBar all build on
 * Sprite. Clips and materials are new objects that carry only a name, while prefabs come from
 * Host.CreatePrefab instead of new GameObject. The shared parts link their scripts to each other
 * by field here, so a scene that uses them gets a sound controller, popup backgrounds, a home
 * camera and a fully wired player container without further setup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The scenes the engine would load, built in code: objects, children, tags and the fields the scripts use.
// Art is a blank placeholder. One file a scene; this one holds the helpers and the parts scenes share.
public static partial class SceneBuilder
{
	public static void RegisterAll()
	{
		// Only method references are handed to Host; this call builds no scene.
		Host.RegisterScene("Game", BuildGame);
		Host.RegisterScene("GameUI", BuildGameUI);
		Host.RegisterScene("Prototype", BuildPrototype);
		Host.RegisterScene("Constructor", BuildConstructor);
		Host.RegisterScene("Debug", BuildDebug);
		Host.RegisterScene("Title", BuildTitle);
	}

	// ---- objects

	static GameObject Node(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
	{
		var go = new GameObject(name);
		// With a null parent the object stays at the root, and the position set below is then a
		// world position.
		if (parent != null) go.transform.parent = parent;
		// This is set after parenting so that x, y and z are relative to the parent. Unity keeps
		// the world position when a parent is assigned, so setting the position first would shift
		// the child.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Node(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
	{
		// A null GameObject becomes a null Transform and gives a root object. Callers passing a
		// literal null cast it to Transform instead, because a bare null would match both
		// overloads.
		return Node(name, parent == null ? null : parent.transform, x, y, z);
	}

	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		// Returns the same object so calls can chain, e.g. Inactive(Node(...)).AddComponent<T>()
		// adds the script to an object that is already off.
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		var label = Node(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName = null)
	{
		var sprite = Node(name, parent).AddComponent<UISprite>();
		// Without spriteName the sprite takes the object's name, so Button("Pause", ...) shows the
		// sprite "Pause".
		sprite.spriteName = spriteName ?? name;
		return sprite;
	}

	// An NGUI button: the click plays the button sound; onClick is the handler the scene wires by hand.
	static GameObject Button(string name, GameObject parent, EventDelegate.Callback onClick = null)
	{
		var go = Sprite(name, parent).gameObject;
		var button = go.AddComponent<UIButton>();
		// With no handler the button gets no onClick entry at all; PopupBg builds its Back Button
		// this way.
		if (onClick != null) EventDelegate.Add(button.onClick, onClick);
		// Each button gets its own new "button_press" clip object, separate from the one
		// SoundController holds as PressingTheButton.
		go.AddComponent<ButtonSound>().AudioClip = Clip("button_press");
		return go;
	}

	static UIToggle Toggle(string name, GameObject parent, bool value, EventDelegate.Callback onChange)
	{
		var toggle = Sprite(name, parent).gameObject.AddComponent<UIToggle>();
		toggle.value = value;
		EventDelegate.Add(toggle.onChange, onChange);
		return toggle;
	}

	static UIProgressBar ScrollBar(string name, GameObject parent, EventDelegate.Callback onChange)
	{
		var bar = Sprite(name, parent).gameObject.AddComponent<UIProgressBar>();
		EventDelegate.Add(bar.onChange, onChange);
		return bar;
	}

	static ParticleSystem Particles(string name, GameObject parent)
	{
		return Node(name, parent).AddComponent<ParticleSystem>();
	}

	static AudioSource Audio(GameObject go)
	{
		return go.AddComponent<AudioSource>();
	}

	// ---- blank art

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static AudioClip[] Clips(string name, int count)
	{
		var clips = new AudioClip[count];
		// Names are 1-based: Clips("step", 3) gives step_1, step_2 and step_3.
		for (int i = 0; i < count; i++) clips[i] = Clip(name + "_" + (i + 1));
		return clips;
	}

	static Material Mat(string name)
	{
		return new Material { name = name };
	}

	static Transform Prefab(string name)
	{
		// The transform is returned so callers can hang Nodes under the prefab through the
		// Transform overload.
		return Host.CreatePrefab(name).transform;
	}

	// ---- parts several scenes share

	// The "Gesture" resource PGameController, GameController and PageBase instantiate.
	static void RegisterGesture()
	{
		var gesture = Host.CreatePrefab("Gesture");
		gesture.AddComponent<Gesture>();
		// Registered under the same "Gesture" name that the scripts load it by.
		Host.RegisterAsset("Gesture", gesture);
	}

	static SoundController BuildSoundController()
	{
		var go = Node("SoundController", (Transform)null);
		var sound = go.AddComponent<SoundController>();
		// Ambient, FX and FX2 each have their own AudioSource on a child, so music and two effects
		// can sound at once.
		sound.AmbientSource = Audio(Node("Ambient", go));
		sound.FXSource = Audio(Node("FX", go));
		sound.FXSource2 = Audio(Node("FX2", go));
		sound.HomeSound = Clip("home_music");
		sound.GameSound = Clip("game_music");
		sound.GUISounds = new GUISounds
		{
			AppearancePopups = Clip("appearance_popups"), ChangeScreens = Clip("change_screens"),
			PressingTheButton = Clip("button_press"), PressingTheSecondary = Clip("button_secondary"),
			AnotherOptionButtons = Clip("option_buttons"), DestructionFiguresCountdown = Clip("countdown"),
			MissionAccomplished = Clip("mission_accomplished"), Loss = Clip("loss"),
		};
		sound.CharacterSounds = new CharacterSounds
		{
			JumpStart = Clip("jump_start"), landingAfterJump = Clip("jump_landing"), Running = Clip("running"),
			ChangeLanes = Clip("change_lanes"), FellIntoTheWater = Clip("fell_into_water"),
			KickAboutTrispayka = Clip("kick_trispike"), ImpactAndDinosaurAndCharacter = Clip("impact_dinosaur"),
			HitObstacle = Clip("hit_obstacle"), ImpactOnTheGround = Clip("impact_ground"),
			FallingIntoTheAbyss = Clip("falling_abyss"), FlightBeforeTheFall = Clip("flight_before_fall"),
		};
		sound.ItemSounds = new ItemSounds
		{
			SelectionOfCrystal = Clip("crystal"), SelectionAmulet = Clip("amulet"), WorkAmulet = Clip("amulet_work"),
			EndOfTheAmulet = Clip("amulet_end"), ArtifactSelection = Clip("artefact"),
		};
		// DinoSounds is left as constructed, with no clips assigned.
		sound.DinoSounds = new DinoSounds();
		// Two clips per area, e.g. jungle_1 and jungle_2.
		sound.JungleClips = Clips("jungle", 2);
		sound.CaveClips = Clips("cave", 2);
		sound.CanyonClips = Clips("canyon", 2);
		return sound;
	}

	// The page backgrounds: PageBase hooks the "Back Button" under the type-1 background.
	static PopupPool BuildPopupPool()
	{
		var pool = Node("PopupPool", (Transform)null).AddComponent<PopupPool>();
		// Both background prefabs come from PopupBg and differ only in name.
		pool.PopupBgPrefabType1 = PopupBg("Popup Bg 1");
		pool.PopupBgPrefabType2 = PopupBg("Popup Bg 2");
		return pool;
	}

	static GameObject PopupBg(string name)
	{
		var bg = Host.CreatePrefab(name);
		bg.AddComponent<UISprite>().spriteName = "popup_bg";
		// The Back Button gets no handler, so only its ButtonSound is set up here.
		Button("Back Button", bg);
		return bg;
	}

	static Camera BuildHomeCamera()
	{
		// A root camera 3 up and 4 back from the origin, with its own AudioListener.
		var go = Node("HomeCamera", (Transform)null, 0f, 3f, -4f);
		var camera = go.AddComponent<Camera>();
		go.AddComponent<AudioListener>();
		go.AddComponent<HomeCamera>();
		return camera;
	}

	static Transform CurvePrefab()
	{
		var curve = Prefab("CurveMaterialsController");
		curve.gameObject.AddComponent<CurveMaterialsController>();
		return curve;
	}

	static Transform HorizonPrefab()
	{
		var horizon = Prefab("Horizon");
		// The sky hangs 40 up and 300 ahead of the horizon prefab's origin.
		Node("Sky", horizon, 0f, 40f, 300f).AddComponent<GameSky>();
		return horizon;
	}

	// The player container: PlayerController with its cameras, hero models and animators, the top and
	// bottom colliders tagged Player on a kinematic body, the shield, the owl and the bump particles.
	static Transform PlayerContainerPrefab()
	{
		var container = Prefab("Player Container");
		var cameras = Node("Camera Container", container);
		var cameraGo = Node("Player Camera", cameras, 0f, 3f, -5f);
		// A positive 15 degree turn about x tilts the camera down from its spot 3 up and 5 behind.
		cameraGo.transform.localRotation = Quaternion.Euler(15f, 0f, 0f);
		cameraGo.AddComponent<Camera>();
		cameraGo.AddComponent<AudioListener>();

		var player = Node("Player", container);
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		var pc = player.AddComponent<PlayerController>();
		// Camera and player point at each other: PlayerCamera.Player is set here, and
		// PlayerController.PlayerCamera on the next line.
		cameraGo.AddComponent<PlayerCamera>().Player = player.transform;
		pc.PlayerCamera = cameraGo.transform;
		pc.PlayerCellSettings = new PlayerCellSettings();

		var jockeys = Node("Jockeys", player);
		pc.MaxGO = Hero("Max", jockeys);
		pc.LinaGO = Hero("Lina", jockeys);
		// Hero has already added Max's Animator, so GetComponent finds it, and it becomes the
		// starting jockey animator.
		pc.JockeyAnimator = pc.MaxGO.GetComponent<Animator>();

		var horse = Node("Horse", player);
		pc.HorseAnimator = horse.AddComponent<Animator>();
		Audio(horse);
		var trax = horse.AddComponent<TraxController>();
		trax.LeftLeg = Node("LeftLeg", horse, -0.3f, 0f, 0.5f).transform;
		// The leg anchors sit 0.3 to each side of and 0.5 ahead of the horse's origin.
		trax.RightLeg = Node("RightLeg", horse, 0.3f, 0f, 0.5f).transform;
		trax.LeftLegDustPS = Particles("LeftLegDust", horse);
		trax.RightLegDustPS = Particles("RightLegDust", horse);
		trax.StepSounds = Clips("step", 3);

		// Bottom 0..0.9 (jumped over, off in the air), top 1.1..2.5 (off while crouching).
		pc.BottomCollider = PlayerCollider("Bottom Collider", player, new Vector3(0f, 0.45f, 0f), new Vector3(1f, 0.9f, 1f));
		// The two boxes leave a 0.2 gap, from y 0.9 to 1.1, that neither covers.
		pc.TopCollider = PlayerCollider("Top Collider", player, new Vector3(0f, 1.8f, 0f), new Vector3(1f, 1.4f, 1f));

		// Inactive runs before AddComponent, so the shield and owl scripts are added to objects
		// that are already off.
		pc.Shield = Inactive(Node("Shield", player, 0f, 1f, 0f)).AddComponent<Amulets.Shield>();
		pc.Owl = Inactive(Node("Owl", player, 1f, 2.5f, 0f)).AddComponent<Amulets.Owl>();
		// DrawnParticles holds the GameObject rather than the ParticleSystem component.
		pc.DrawnParticles = Inactive(Particles("Drawn Particles", player).gameObject);

		var bumps = Node("Bumps", player);
		// Three separate particle systems under "Bumps", one each for top, bottom and both.
		pc.Bumps = new Bumps
		{
			TopPS = Particles("Top Bump", bumps),
			BottomPS = Particles("Bottom Bump", bumps),
			BothPS = Particles("Both Bump", bumps),
		};
		return container;
	}

	static GameObject Hero(string name, GameObject parent)
	{
		var hero = Node("Hero " + name, parent);
		hero.AddComponent<Animator>();
		// Each hero, e.g. "Hero Lina", carries its own Animator and CharacterFx.
		hero.AddComponent<CharacterFx>();
		return hero;
	}

	static TriggerObject PlayerCollider(string name, GameObject player, Vector3 center, Vector3 size)
	{
		var go = Node(name, player);
		// Each collider object is tagged Player like its parent, and the TriggerObject on it is
		// what PlayerController keeps.
		go.tag = "Player";
		go.CreateBoxCollider(center, size, true);
		return go.AddComponent<TriggerObject>();
	}
}
