/*
 * Builds the "Constructor" scene from plain objects: a settings object, then a level whose
 * platform holds three simple segments end to end and one of each placeable part, an obstacle,
 * amulet, artefact, tip, crystal line, static wall and safepoint, each at its own offset under the
 * platform.
 */
using UnityEngine;

// "Constructor": the level constructor's parts placed off the grid; in the editor their Update snaps them.
public static partial class SceneBuilder
{
	static void BuildConstructor()
	{
		// Hides itself in Awake, as the constructor's settings object does.
		Node("Constructor", (Transform)null).AddComponent<CConstructor>();

		var level = Node("Level", (Transform)null);
		level.AddComponent<CLevel>();
		var platform = Node("Platform", level);
		platform.AddComponent<CPlatform>();
		for (int i = 0; i < 3; i++)
		{
			// Segment i starts at i times PSegment.SegmentLength on the third coordinate, so the
			// three lie end to end.
			var segment = Node("Segment" + i, platform, 0f, 0f, i * PSegment.SegmentLength);
			segment.AddComponent<CSegment>().Type = PSegmentType.Simple;
			Node("model", segment);
		}

		Node("ObstacleV2", platform, 0.7f, 0.4f, 10.3f).AddComponent<CObstacle>().Type = PObstacleType.V2;
		Node("ObstacleTrispike", platform, 0.3f, 0.2f, 20.7f).AddComponent<CObstacle>().Type = PObstacleType.Trispike;
		Node("Amulet", platform, 0.7f, 1.3f, 5.2f).AddComponent<CAmulet>().AmuletType = AmuletType.Magnet;
		Node("Artefact", platform, 1.3f, 0.2f, 30.6f).AddComponent<CArtefact>();

		var tip = Node("Tip", platform, 0.5f, 0.5f, 12.7f);
		// The tip's trigger area is a box 8 by 4 by 1.
		tip.AddComponent<BoxCollider>().size = new Vector3(8f, 4f, 1f);
		tip.AddComponent<CTip>().Type = TipType.Jump;

		var group = Node("CrystalGroup", platform, 0.7f, 0.4f, 3.3f);
		var crystals = group.AddComponent<PCrystalGroup>();
		crystals.Type = PCrystalGroupType.Line4;
		crystals.Crystals = new Transform[4];
		// Four crystals two units apart, one unit up: Crystal3 sits at (0, 1, 6) within the group.
		for (int i = 0; i < crystals.Crystals.Length; i++) crystals.Crystals[i] = Node("Crystal" + i, group, 0f, 1f, i * 2f).transform;

		var wall = Node("StaticHM", platform, 1.3f, 0.5f, 24.2f);
		wall.AddComponent<BoxCollider>().size = new Vector3(5f, 1f, 1f);
		// The static wall gets a 5 by 1 by 1 box collider and the HM obstacle type.
		wall.AddComponent<PStaticObstacle>().Type = PObstacleType.HM;

		Node("Safepoint", platform, 1.6f, 0.7f, 2.3f).AddComponent<Safepoint>();
	}
}
