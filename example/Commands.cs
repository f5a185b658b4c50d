/*
 * Reads typed command lines and drives the loaded scene through Host. Start sets engine settings,
 * starts the game server, registers the built scenes and loads one. Run splits each line into a
 * lowercase command word and the rest as its argument, then dispatches it. Most commands that feed
 * input step two frames afterwards so the game reacts before the next line arrives; wait steps by
 * seconds and axis does not step at all. Click, send, menu and show locate objects through Find,
 * which tries exact case before ignoring case, and show prints state as text with numbers in
 * invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The player's side of the host: starts a scene and runs the typed commands (see the README).
public static class Commands
{
	// Engine settings from the options, the game server, the scenes; then the scene is loaded (on a
	// fresh or reset engine: the host's Reset is the caller's, so a test keeps its log callback).
	public static void Start(string scene = "Game", bool editor = false, string lang = "en", string platform = null, int? seed = null, bool edit = false)
	{
		// The seed is set before the scene loads, so random draws made while it builds repeat from
		// run to run with the same seed.
		if (seed.HasValue) UnityEngine.Random.seed = seed.Value;
		// Edit mode implies the editor: edit true gives isEditor true and isPlaying false.
		Application.isEditor = editor || edit;
		Application.isPlaying = !edit;
		// Any language other than "ru" falls back to English.
		Application.systemLanguage = lang == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
		// The name is parsed ignoring case, so "android" is accepted; an unknown name throws
		// ArgumentException, which Start does not catch.
		if (platform != null) Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform, true);
		// The server starts before any scene is registered or loaded, so AppSettings.ServerUrl is
		// already set when the scene's scripts run.
		AppSettings.ServerUrl = GameServer.Start();
		SceneBuilder.RegisterAll();
		Host.LoadScene(scene);
		// Steps the same two frames the input commands use before the first command arrives.
		Host.Step(2);
	}

	// Runs one command line; false once the game has quit.
	public static bool Run(string line, TextWriter output)
	{
		// Trimming first means indented comment lines and trailing spaces are handled like clean
		// ones.
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return true;
		// Only the first space splits: "click GameOverPanel/Restart" gives command "click" and
		// argument "GameOverPanel/Restart", and "swipe 1 0" gives argument "1 0", which is split
		// again below.
		int space = line.IndexOf(' ');
		// Only the command word is lowercased; the argument keeps its case for the object lookup.
		string command = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		try
		{
			switch (command)
			{
				case "click":
					Click(arg, output);
					Host.Step(2);
					break;
				case "key":
					// Key names parse ignoring case, so "space" gives KeyCode.Space; a bad name
					// throws ArgumentException, reported as a bad command.
					Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
					Host.Step(2);
					break;
				case "swipe":
					// Empty entries are dropped so extra spaces between the numbers are harmless;
					// fewer than two numbers throws IndexOutOfRangeException, reported as a bad
					// command.
					var d = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					Gesture.RaiseSwipe(new Vector2(Number(d[0]), Number(d[1])));
					Host.Step(2);
					break;
				case "menu":
					Menu(arg, output);
					Host.Step(2);
					break;
				case "axis":
					var a = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					// No frames are stepped here; the axis value is only read once a later command
					// steps the host.
					Host.SetAxis(a[0], Number(a[1]));
					break;
				case "wait":
					// Seconds parse in invariant culture, so "0.5" works whatever the machine's
					// locale.
					Host.StepSeconds(Number(arg));
					break;
				case "send":
					Send(arg, output);
					Host.Step(2);
					break;
				case "pause":
					// Pause and resume step one frame rather than two.
					Host.ApplicationPause(true);
					Host.Step(1);
					break;
				case "resume":
					Host.ApplicationPause(false);
					Host.Step(1);
					break;
				case "show":
					// With no argument the whole game summary is printed; with a name, one object,
					// inactive ones included.
					if (arg.Length == 0) Show(output);
					else ShowObject(arg, output);
					break;
				case "quit":
					Host.ApplicationQuit();
					// This is the only path that returns false, telling the caller to stop reading
					// lines.
					return false;
				default:
					output.WriteLine("unknown command: " + line);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			// Only format, argument and index errors are caught and reported; any other exception
			// thrown by game code leaves Run.
			output.WriteLine("bad command: " + line + " (" + e.Message + ")");
		}
		return true;
	}

	static float Number(string s)
	{
		// Invariant culture keeps a comma-decimal locale from misreading "1.5".
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// ---- finding objects by name or by a path's last names ("GameOverPanel/Restart")

	// An active object first; with activeOnly false, then also the inactive children of active ones.
	public static GameObject Find(string name, bool activeOnly = true)
	{
		// The object list is taken once and reused for both passes.
		var live = Host.AllObjects().ToList();
		var found = Match(live, name);
		// An active match always wins; with activeOnly the search stops there and returns null
		// when nothing active matches.
		if (found != null || activeOnly) return found;
		// The second pass walks every descendant of the listed objects and keeps only inactive
		// ones, so a hidden panel under an active root is found this way.
		return Match(live.SelectMany(g => Descendants(g.transform)).Where(g => !g.activeInHierarchy).ToList(), name);
	}

	static GameObject Match(List<GameObject> objects, string name)
	{
		// An exact-case match anywhere in the list beats a case-insensitive one, so "restart"
		// finds "Restart" only when nothing is named "restart" exactly.
		return objects.FirstOrDefault(g => Matches(g, name, StringComparison.Ordinal))
			?? objects.FirstOrDefault(g => Matches(g, name, StringComparison.OrdinalIgnoreCase));
	}

	/// <summary>
	/// Depth-first: the object itself first, then each child's whole subtree in child order.
	/// </summary>
	static IEnumerable<GameObject> Descendants(Transform t)
	{
		yield return t.gameObject;
		for (int i = 0; i < t.childCount; i++)
			foreach (var go in Descendants(t.GetChild(i))) yield return go;
	}

	/// <summary>
	/// Compares names from the path's end up through the parents: "GameOverPanel/Restart" matches
	/// an object named Restart whose parent is GameOverPanel, whatever lies above; running out of
	/// parents before names fails.
	/// </summary>
	static bool Matches(GameObject go, string path, StringComparison comparison)
	{
		var t = go.transform;
		foreach (var part in path.Split('/').Reverse())
		{
			if (t == null || !string.Equals(t.name, part, comparison)) return false;
			t = t.parent;
		}
		return true;
	}

	static string PathOf(Transform t)
	{
		// Gives the full path from the root, such as "UI Root (Game)/GameOverPanel/Restart", which
		// Matches accepts back.
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	// ---- commands

	// A tap as NGUI delivers it: press, release, click.
	static void Click(string name, TextWriter output)
	{
		// Only active objects can be clicked.
		var go = Find(name);
		if (go == null)
		{
			output.WriteLine("no active object " + name);
			return;
		}
		// Press down, press up, then click, each sent to every script on the object; an object
		// without these handlers raises no error.
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	// A message to an object as a device plugin sends it (e.g. "send GooglePlusPlugin OnAuthentication 42").
	static void Send(string arg, TextWriter output)
	{
		// At most three parts, so the payload keeps its spaces: "Obj Method a b" gives object
		// "Obj", method "Method" and payload "a b".
		var parts = arg.Split(new[] { ' ' }, 3);
		// A line with no method name is reported the same way as a missing object.
		var go = parts.Length >= 2 ? Find(parts[0]) : null;
		if (go == null)
		{
			output.WriteLine("no active object " + arg);
			return;
		}
		// The payload is always a string, empty when none was given.
		go.SendMessage(parts[1], parts.Length > 2 ? parts[2] : "", SendMessageOptions.DontRequireReceiver);
	}

	// The editor's context menu: the method marked [ContextMenu(item)] on a component of the object.
	static void Menu(string arg, TextWriter output)
	{
		// The object name may itself contain spaces, so every space is tried as the split, left to
		// right: "UI Root Reset" first tries object "UI" with item "Root Reset", then "UI Root"
		// with "Reset"; the first object holding that item wins.
		foreach (int i in Enumerable.Range(0, arg.Length).Where(i => arg[i] == ' '))
		{
			var go = Find(arg.Substring(0, i));
			if (go == null) continue;
			string item = arg.Substring(i + 1);
			foreach (var mb in go.GetComponents<MonoBehaviour>())
			{
				// Walks from the component's own type up to MonoBehaviour with DeclaredOnly, so an
				// inherited menu method is found and a subclass's own method is tried before its
				// base's.
				for (var type = mb.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.GetCustomAttributes<ContextMenu>().Any(a => a.menuItem == item));
					if (method != null)
					{
						// An exception from the menu method is logged rather than thrown, and the
						// command still counts as done.
						try { method.Invoke(mb, null); }
						catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
						return;
					}
				}
			}
		}
		// Reached only when no split found an active object with that menu item.
		output.WriteLine("no context menu " + arg);
	}

	// The game and player state, the run's figures and every active label.
	static void Show(TextWriter output)
	{
		output.WriteLine("scene: " + Application.loadedLevelName);
		var main = Singleton<MainController>.Instance;
		// The app state is read by reflection from a field named _state; if there is no such field
		// the line ends empty.
		if (main != null) output.WriteLine("app: " + Field(main, "_state"));
		// Both game controllers are checked, so one, both or neither game line may print.
		if (Singleton<PGameController>.Instance != null) output.WriteLine("game: " + Singleton<PGameController>.Instance.State);
		if (Singleton<GameController>.Instance != null) output.WriteLine("game: " + Singleton<GameController>.Instance.State);
		var player = PlayerController.instance;
		if (player != null)
		{
			var p = player.transform.localPosition;
			output.WriteLine("player: " + player.State + " x " + F(p.x) + " y " + F(p.y) + " hero " + CurrentUser.HeroType
				+ (player.Shield.IsActive ? " shield" : "") + (player.Owl.IsActive ? " owl" : ""));
		}
		// Distance is floored: 123.9 prints 123.
		output.WriteLine("run: distance " + Mathf.FloorToInt(CurrentGame.Distance) + " crystals " + CurrentGame.CrystalsCollected
			+ " multiplier " + F(CurrentUser.Multiplier) + " score " + CurrentGame.Score + " location " + CurrentGame.CurrentLocationType);
		output.WriteLine("amulets:" + (AmuletManager.IsMagnet ? " magnet" : "") + (AmuletManager.IsScore2X ? " x2" : "")
			+ (AmuletManager.IsInvincibility ? " invincibility" : "") + (AmuletManager.IsKeeper ? " keeper" : ""));
		output.WriteLine("user: crystals " + CurrentUser.CrystalsCollected + " magnet " + CurrentUser.MagnetLevel + " x2 " + CurrentUser.X2Level
			+ " invincibility " + CurrentUser.InvincibilityLevel + " music " + CurrentUser.IsMusic
			+ " sound " + CurrentUser.IsSound + " training " + CurrentUser.IsTraining
			+ " artefacts [" + string.Join(",", CurrentUser.CollectedArtefacts) + "]");
		output.WriteLine("scores: day " + CurrentUser.ScoreDay + " week " + CurrentUser.ScoreWeek + " month " + CurrentUser.ScoreMonth + " best " + CurrentUser.ScoreBest);
		var sound = Singleton<SoundController>.Instance;
		if (sound != null)
			output.WriteLine("audio: music " + (sound.AmbientSource.clip != null ? sound.AmbientSource.clip.name : "none")
				+ " volume " + F(sound.AmbientSource.volume) + " effects volume " + F(AudioListener.volume));
		// The screens line lists every object IsScreen accepts.
		var screens = Host.AllObjects().Where(IsScreen).Select(g => g.name).ToArray();
		output.WriteLine("screens: " + string.Join(", ", screens));
		output.WriteLine("labels:");
		// Only enabled labels print, each on one output line with its line breaks shown as \n.
		foreach (var go in Host.AllObjects())
			foreach (var label in go.GetComponents<UILabel>())
				if (label.enabled) output.WriteLine("  " + go.name + ": " + OneLine(label.text));
	}

	static bool IsScreen(GameObject go)
	{
		// A screen is any object carrying one of these page or panel scripts, or the object
		// MainController holds as its message panel.
		return go.GetComponent<MainPageBase>() != null || go.GetComponent<PageBase>() != null || go.GetComponent<HomePanel>() != null
			|| go.GetComponent<ContinuePanel>() != null || go.GetComponent<GameHud>() != null || go.GetComponent<PausePanel>() != null
			|| go.GetComponent<GameOverPanel>() != null || go.GetComponent<GameTrainPanel>() != null || go.GetComponent<PreparePanel>() != null
			|| go.GetComponent<SharePanel>() != null || go.GetComponent<ExitConfirmPanel>() != null
			|| (Singleton<MainController>.Instance != null && go == Singleton<MainController>.Instance.MessagePanel);
	}

	// One object: where it is, whether it is active, what its widgets hold, and its labels.
	static void ShowObject(string name, TextWriter output)
	{
		// Unlike click, this accepts inactive objects.
		var go = Find(name, false);
		if (go == null)
		{
			output.WriteLine("no object " + name);
			return;
		}
		var t = go.transform;
		// The tag is omitted when it is Untagged.
		output.WriteLine(PathOf(t) + ": " + (go.activeInHierarchy ? "active" : "inactive") + " position " + V(t.position) + " local " + V(t.localPosition)
			+ (go.tag != "Untagged" ? " tag " + go.tag : ""));
		// Components whose State is null are skipped; an enabled script with nothing more to say
		// prints with an empty state.
		foreach (var c in go.GetComponents<Component>())
		{
			string state = State(c);
			if (state != null) output.WriteLine("  " + c.GetType().Name + ": " + state);
		}
		// Skip(1) drops the object itself, already shown through its components; each descendant's
		// labels and sprites follow, marked hidden when inactive or disabled.
		foreach (var child in Descendants(t).Skip(1))
			foreach (var widget in child.GetComponents<UIWidget>())
			{
				bool shown = child.activeInHierarchy && widget.enabled;
				if (widget is UILabel label) output.WriteLine("  " + child.name + (shown ? "" : " (hidden)") + ": " + OneLine(label.text));
				else if (widget is UISprite sprite) output.WriteLine("  " + child.name + (shown ? "" : " (hidden)") + ": sprite " + sprite.spriteName);
			}
	}

	static string State(Component c)
	{
		// Checks run in order and the first matching type wins; the last MonoBehaviour case
		// catches any script not listed above, and anything else gets null.
		if (c is UILabel label) return (label.enabled ? "" : "disabled ") + "\"" + OneLine(label.text) + "\"";
		if (c is UISprite sprite) return sprite.spriteName + (sprite.enabled ? "" : " disabled") + " alpha " + F(sprite.alpha) + " fill " + F(sprite.fillAmount);
		if (c is UI2DSprite sprite2D) return (sprite2D.sprite2D != null ? sprite2D.sprite2D.name : "none");
		if (c is UITexture texture) return texture.mainTexture != null ? "texture " + texture.mainTexture.name : "no texture";
		if (c is UIAtlas atlas) return atlas.replacement != null ? "replacement " + atlas.replacement.name : "no replacement";
		if (c is AtlasSwitcher switcher) return "atlas " + (switcher.ReferenceAtlas.replacement != null ? switcher.ReferenceAtlas.replacement.name : "none");
		if (c is UIToggle toggle) return "value " + toggle.value;
		if (c is UIProgressBar bar) return "value " + F(bar.value);
		if (c is UIButton button) return button.isEnabled ? "enabled" : "disabled";
		if (c is Animator animator) return "state " + animator.currentState + " speed " + F(animator.speed);
		if (c is Camera camera) return camera.enabled ? "enabled" : "disabled";
		if (c is AudioSource audio) return (audio.clip != null ? audio.clip.name : "no clip") + (audio.isPlaying ? " playing" : "") + " volume " + F(audio.volume);
		if (c is Collider collider) return collider.enabled ? "enabled" : "disabled";
		if (c is ParticleSystem ps) return ps.isPlaying ? "playing" : "stopped";
		if (c is MonoBehaviour mb) return mb.enabled ? "" : "disabled";
		return null;
	}

	static object Field(object o, string name)
	{
		// Looks for a public or private instance field by exact name; returns null when the type
		// has none.
		var f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		return f == null ? null : f.GetValue(o);
	}

	static string OneLine(string s)
	{
		// Null prints as empty; carriage returns are dropped and each line feed becomes the two
		// characters \n.
		return (s ?? "").Replace("\r", "").Replace("\n", "\\n");
	}

	static string F(float f)
	{
		// At most two decimals with trailing zeros dropped: 1.5 prints "1.5", 2 prints "2", 0.126
		// prints "0.13".
		return f.ToString("0.##", CultureInfo.InvariantCulture);
	}

	static string V(Vector3 v)
	{
		return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
	}
}
