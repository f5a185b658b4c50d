using System.Collections.Generic;
using UnityEngine;

// "Debug": the run's rig (with PGameController.InivinvicleMode ticked) and the test and debug parts beside it: DebugPanel (game and player state),
// TestObstacle (a pooled obstacle), GameUITest (arrow keys switch panels), TestLogic (its platforms
// driven by the Vertical axis), LoadingPanel, LogCallback and PopupPool. The GameUI comes additively.
public static partial class SceneBuilder
{
	static void BuildDebug()
	{
		RegisterGesture();
		BuildPopupPool();
		// The developer's cheat is ticked here: no bump stops the run, so long runs can be watched.
		BuildRig().InivinvicleMode = true;

		var root = Node("UI Root (Debug)", (Transform)null);
		root.AddComponent<UIRoot>();
		var debug = Node("DebugPanel", root).AddComponent<DebugPanel>();
		debug.GameStateLabel = Label("GameState", debug.gameObject);
		debug.PlayerStateLabel = Label("PlayerState", debug.gameObject);

		var loading = Node("LoadingPanel", root).AddComponent<LoadingPanel>();
		var dots = Node("Dots", loading.gameObject);
		for (int i = 0; i < 5; i++) Sprite("Dot" + i, dots, "dot");
		loading.DotsContainer = dots.transform;

		var test = Node("GameUITest", root).AddComponent<GameUITest>();
		test.Panels = new GameObject[3];
		for (int i = 0; i < test.Panels.Length; i++) test.Panels[i] = Label("TestPanel" + (i + 1), test.gameObject, "panel " + (i + 1)).gameObject;

		Node("LogCallback", (Transform)null).AddComponent<LogCallback>();
		Node("TestObstacle", (Transform)null, 0f, 0f, 40f).AddComponent<TestObstacle>().Type = PObstacleType.V2;

		// TestLogic hides the parent of the object tagged Location_1 and takes the listed platforms.
		var logic = Node("TestLogic", (Transform)null, 500f, 0f, 0f).AddComponent<TestLogic>();
		var location = Node("Location_1", Node("TestLocations", (Transform)null));
		location.tag = "Location_1";
		logic.Platforms = new List<TestPlatform>();
		for (int i = 0; i < 3; i++)
		{
			var platform = Node("TestPlatform" + i, location);
			var objects = Node("objects", platform);
			Node("group_0", objects);
			Node("group_1", objects);
			logic.Platforms.Add(new TestPlatform { PlatformTransform = platform.transform, GroupIndex = i % 2 });
		}
	}
}
