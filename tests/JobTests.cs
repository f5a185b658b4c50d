using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The jobs of JOBS.md, one test each, started and played through the example's own commands
/// (Commands.Start, then typed command lines) as a player plays them.
/// </summary>
public abstract class JobTestBase : TestBase
{
	// Vico (seed 2): a jump over the first stone, then the dinosaur's bite; the Continue panel is up.
	protected const string VicoDeath = "click Play; wait 8.4; key UpArrow; wait 3.5";

	// Each test is a new program: the platforms' distance, a static that outlives the scene, starts at 0.
	protected JobTestBase()
	{
		NewProgram();
	}

	static void NewProgram()
	{
		typeof(PPlatformController).GetField("_distance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0f);
		typeof(LocationsManager).GetField("_distance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0f);
	}

	// The PlayerPrefs a player would have: training done, crystals, collected artefacts.
	protected static void Prefs(int crystals = 0, string artefacts = null)
	{
		PlayerPrefs.SetInt("cu_training", 0);
		if (crystals > 0) PlayerPrefs.SetInt("cu_crystals_collected", crystals);
		if (artefacts != null) PlayerPrefs.SetString("cu_colleceted_artefacts_next", artefacts);
		PlayerPrefs.Save();
	}

	protected static void Start(string scene = "Game", bool editor = false, string lang = "en", string platform = null, int? seed = null, bool edit = false)
	{
		Commands.Start(scene, editor, lang, platform, seed, edit);
	}

	// The program quits and starts again on the same PlayerPrefs file.
	protected static void Restart()
	{
		Host.Reset();
		NewProgram();
		CurrentGame.Reset();
		Commands.Start();
	}

	// Runs "cmd; cmd; ..." and returns what the commands printed.
	protected static string Play(string script)
	{
		var output = new StringWriter();
		foreach (var line in script.Split(';')) Commands.Run(line, output);
		return output.ToString();
	}

	// The last printed line starting with the prefix (indentation ignored), or "".
	protected static string Line(string output, string prefix)
	{
		return output.Split('\n').Select(l => l.Trim()).LastOrDefault(l => l.StartsWith(prefix)) ?? "";
	}
}
