/*
 * Builds the Prototype scene. BuildPrototype first sets up the Gesture resource, the sound
 * controller and the home camera. It then makes a GameController, fills its prefab fields straight
 * away and puts a LocationsManager on the same object. Each of the three location roots gets four
 * platforms through ProtoPlatform. ProtoPlatform builds the platform/objects/group chain, hands
 * the group to a fill callback that places obstacles or training triggers, and only then adds the
 * group's safe point. Every obstacle goes through ProtoObstacle, so each one is a trigger box
 * carrying an Obstacle-derived script whose ObstacleType is set after the script is added.
 */
using UnityEngine;

// "Prototype": the older run of GameController with LocationsManager over Location_1..3 (platforms 30
// long, each with an "objects" group of the old obstacles and its "safe_points"), and a panel of buttons
// for the controller's calls that no script makes (Continue, Restart, Pause, Resume, GameOver).
public static partial class SceneBuilder
{
	static void BuildPrototype()
	{
		RegisterGesture();
		BuildSoundController();
		var homeCamera = BuildHomeCamera();

		// The cast picks the Transform overload of Node; a bare null would match both overloads.
		var go = Node("GameController", (Transform)null);
		var game = go.AddComponent<GameController>();
		game.CurveMaterialsController = CurvePrefab();
		game.PlayerContainer = PlayerContainerPrefab();
		game.Horizon = HorizonPrefab();
		game.HomeCamera = homeCamera;
		go.AddComponent<LocationsManager>();

		var locations = Node("Locations", (Transform)null);
		var l1 = ProtoLocation(1, locations);
		ProtoPlatform(l1, "Platform", 1, "stone", g =>
		{
			ProtoTraining(g, TrainingState.GoLeft, 8f);
			// One group holds two children: a GoLeft training trigger at z 8, then a stone at z 20
			// whose unit box is centred 0.5 up, so it spans y 0..1.
			ProtoObstacle<Stone>(g, ObstacleType.Stone, 0f, 20f, new Vector3(0f, 0.5f, 0f), Vector3.one);
		});
		ProtoPlatform(l1, "Platform", 2, "river", g => ProtoRiver(g, 15f));
		// The hole's box is centred 0.4 below its origin with height 1, so it spans y -0.9..0.1.
		ProtoPlatform(l1, "Platform", 3, "hole", g => ProtoObstacle<Obstacle>(g, ObstacleType.Hole, 0f, 15f, new Vector3(0f, -0.4f, 0f), new Vector3(5f, 1f, 3f)));
		ProtoPlatform(l1, "TransitionPlatform", 4, "training", g => ProtoTraining(g, TrainingState.GoRight, 10f));

		var l2 = ProtoLocation(2, locations);
		ProtoPlatform(l2, "Platform", 1, "tree", g => ProtoObstacle<LayingTree>(g, ObstacleType.LayingTree, 0f, 15f, new Vector3(0f, 1.5f, 0f), new Vector3(5f, 1f, 1f)));
		// The assignment is the whole lambda body: Speed goes on the XLargeDinosaur that
		// ProtoDinosaur returns, and (0, 0, -3) points down the z axis.
		ProtoPlatform(l2, "Platform", 2, "xlarge", g => ProtoDinosaur<XLargeDinosaur>(g, ObstacleType.XLargeDinosaur, 25f, new Vector3(2f, 3f, 2f)).Speed = new Vector3(0f, 0f, -3f));
		ProtoPlatform(l2, "Platform", 3, "small", g => ProtoDinosaur<SmallDinosaur>(g, ObstacleType.SmallDinosaur, 15f, Vector3.one));
		ProtoPlatform(l2, "TransitionPlatform", 4, "training", g => ProtoTraining(g, TrainingState.Jump, 10f));

		var l3 = ProtoLocation(3, locations);
		// This stone sits 2 units to the side, where the other stones are at x 0.
		ProtoPlatform(l3, "Platform", 1, "stone", g => ProtoObstacle<Stone>(g, ObstacleType.Stone, 2f, 15f, new Vector3(0f, 0.5f, 0f), Vector3.one));
		ProtoPlatform(l3, "Platform", 2, "river", g => ProtoRiver(g, 20f));
		ProtoPlatform(l3, "Platform", 3, "tree", g => ProtoObstacle<LayingTree>(g, ObstacleType.LayingTree, 0f, 20f, new Vector3(0f, 1.5f, 0f), new Vector3(5f, 1f, 1f)));
		ProtoPlatform(l3, "TransitionPlatform", 4, "training", g => ProtoTraining(g, TrainingState.Roll, 10f));

		var panel = Node("Prototype UI", (Transform)null);
		// Each method group becomes an EventDelegate.Callback on its own button.
		Button("Continue", panel, game.Continue);
		Button("Restart", panel, game.Restart);
		Button("Pause", panel, game.Pause);
		Button("Resume", panel, game.Resume);
		Button("GameOver", panel, game.GameOver);
	}

	static GameObject ProtoLocation(int index, GameObject parent)
	{
		var location = Node("Location_" + index, parent);
		// The name and the tag are the same string, e.g. index 2 gives "Location_2" for both.
		location.tag = "Location_" + index;
		return location;
	}

	// A platform with one group under "objects" and a safe point at its end (the next one's start).
	static void ProtoPlatform(GameObject location, string tag, int index, string groupName, System.Action<GameObject> fill)
	{
		// Names come out as e.g. Location_1_Platform_1 or Location_1_TransitionPlatform_4. Every
		// platform starts at its location's origin; nothing here spaces the platforms along z.
		var platform = Node(location.name + "_" + tag + "_" + index, location);
		platform.tag = tag;
		// The inner Node call builds "objects" first, so the chain is platform/objects/groupName.
		var group = Node(groupName, Node("objects", platform));
		// fill runs before the safe point exists, so the obstacles come first among the group's
		// children.
		fill(group);
		// The safe point lives inside the group, under its own "safe_points" child, at local z 28.
		var safe = Node("safepoint", Node("safe_points", group), 0f, 0f, 28f);
		safe.tag = "Safepoint";
		safe.AddComponent<Safepoint>();
	}

	static T ProtoObstacle<T>(GameObject group, ObstacleType type, float x, float z, Vector3 center, Vector3 size) where T : Obstacle
	{
		var go = Node(type.ToString(), group, x, 0f, z);
		go.CreateBoxCollider(center, size, true);
		var obstacle = go.AddComponent<T>();
		obstacle.ObstacleType = type;
		return obstacle;
	}

	static void ProtoRiver(GameObject group, float z)
	{
		var river = ProtoObstacle<River>(group, ObstacleType.River, 0f, z, new Vector3(0f, -0.4f, 0f), new Vector3(5f, 1f, 3f));
		river.Particles = Particles("Splash", river.gameObject);
	}

	// The old dinosaurs bump through Obstacle; the dinosaur script beside it moves or idles.
	static T ProtoDinosaur<T>(GameObject group, ObstacleType type, float z, Vector3 size) where T : Dinosaur
	{
		// The box centre is raised by half the height so the box rests on y 0, e.g. size (2, 3, 2)
		// gives centre y 1.5 and spans y 0..3.
		var obstacle = ProtoObstacle<Obstacle>(group, type, 0f, z, new Vector3(0f, size.y / 2f, 0f), size);
		return obstacle.gameObject.AddComponent<T>();
	}

	static void ProtoTraining(GameObject group, TrainingState part, float z)
	{
		var go = Node("Training_" + part, group, 0f, 0f, z);
		// An 8 wide, 4 tall, 1 deep trigger centred at y 2, so it spans y 0..4.
		go.CreateBoxCollider(new Vector3(0f, 2f, 0f), new Vector3(8f, 4f, 1f), true);
		// The enum is stored as its int, e.g. (int)TrainingState.Jump.
		go.AddComponent<TrainingTrigger>().Value = (int)part;
	}
}
