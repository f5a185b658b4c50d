/*
 * Builds a PLevelBuilder on an inactive GameObject, fills every prefab field with one created
 * prefab and sets every pool size to one, then activates it. One test loads a level from a
 * registered text asset and checks the hierarchy the builder lays out: level positions, platform
 * and child names, and the components with their parsed fields. The others use AssertGrows to
 * check that each pool reuses inactive objects and adds a new one when all are in use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// PLevelBuilder: levels read from the data file, and its pools.
/// </summary>
public class LevelBuilderTests : TestBase
{
    /// <summary>
    /// The data holds Lv0 with one full platform and a transition platform, plus three empty
    /// levels. Positions, rotations and sizes are comma-separated strings that the builder parses.
    /// </summary>
    const string Level =
        "{\"Lv0\": {\"platforms\": [" +
        "{\"type\": \"Platform\", \"segments\": [{\"type\": \"Simple\"}, {\"type\": \"Hole\"}]," +
        " \"obstacles\": [{\"type\": \"Ovi\", \"position\": \"1.5,0,-2.25\", \"rotation\": \"0,90,0\", \"random_throw\": \"1\"}," +
        "  {\"type\": \"HM\", \"position\": \"-2,0,7\", \"rotation\": \"0,0,0\"}]," +
        " \"items\": [{\"type\": \"Amulet\", \"position\": \"2,1,3.5\", \"amulet_type\": \"Score2X\"}, {\"type\": \"Crystal\", \"position\": \"0,0.5,10\"}]," +
        " \"tips\": [{\"type\": \"Jump\", \"position\": \"0,0,4\", \"center\": \"0,1,0.5\", \"size\": \"5,2,1.5\"}]}," +
        "{\"type\": \"TransitionPlatform\"}]}, \"Lv1\": {}, \"Lv2\": {}, \"Lv3\": {}}";

    [Fact]
    public void LevelIsBuiltFromTheDataFile()
    {
        // The text is registered under Data/test_level, matching the name passed to MakeBuilder.
        Host.RegisterAsset("Data/test_level", new TextAsset(Level));
        MakeBuilder("test_level");

        Assert.Empty(Errors);
        // Lv3 sits at x 3200 and Lv0 at x 200.
        Assert.Equal(new Vector3(3200, 0, 0), GameObject.Find("Lv3").transform.position);
        Transform level = GameObject.Find("Lv0").transform;
        Assert.Equal(new Vector3(200, 0, 0), level.position);
        Transform platform = level.FindChild("Lv0_plfm_0");
        Assert.Equal("Platform", platform.tag);
        // The transition platform is the second entry, index 1, with a tr in its name, at local x
        // 100.
        Assert.Equal(new Vector3(100, 0, 0), level.FindChild("Lv0_plfm_tr_1").localPosition);

        var ovi = platform.FindChild("obstacles/Ovi").GetComponent<Ovi>();
        // A random_throw value of "1" reads as true.
        Assert.True(ovi.RandomThrow);
        Assert.Equal(PObstacleType.Ovi, ovi.Type);
        Assert.Equal(new Vector3(1.5f, 0, -2.25f), ovi.transform.localPosition);
        // A rotation of 0,90,0 gives a y angle of 90, checked to two decimals.
        Assert.Equal(90f, ovi.transform.localEulerAngles.y, 2);
        Assert.Equal(PObstacleType.HM, platform.FindChild("obstacles/HM").GetComponent<PObstacle>().Type);

        var amulet = platform.FindChild("items/Amulet").GetComponent<PAmulet>();
        Assert.Equal(AmuletType.Score2X, amulet.AmuletType);
        Assert.Equal(new Vector3(2, 1, 3.5f), amulet.transform.localPosition);
        Assert.Equal(new Vector3(0, 0.5f, 10), platform.FindChild("items/Crystal").GetComponent<PCrystal>().transform.localPosition);

        var tip = platform.FindChild("tips/Jump").GetComponent<PTip>();
        Assert.Equal(TipType.Jump, tip.Type);
        Assert.Equal(new Vector3(0, 0, 4), tip.transform.localPosition);
        var box = tip.GetComponent<BoxCollider>();
        // The tip's box is a trigger, with its center and size taken from the data.
        Assert.True(box.isTrigger);
        Assert.Equal(new Vector3(0, 1, 0.5f), box.center);
        Assert.Equal(new Vector3(5, 2, 1.5f), box.size);

        Assert.Equal(PSegmentType.Simple, platform.FindChild("segments/segment_0").GetComponent<PSegment>().Type);
        Transform hole = platform.FindChild("segments/segment_1");
        Assert.Equal(PSegmentType.Hole, hole.GetComponent<PSegment>().Type);
        // The second segment sits one SegmentLength along z.
        Assert.Equal(PSegment.SegmentLength, hole.localPosition.z);
    }

    [Fact]
    public void PoolsGrowWhenAllAreBusy()
    {
        PLevelBuilder builder = MakeBuilder("none");

        // Each kind of pool is checked the same way, at a pool size of one.
        AssertGrows(builder.GetCrystalFromThePool);
        AssertGrows(() => builder.GetSegmentFromPool(PLocationType.Cave, PSegmentType.Gate));
        AssertGrows(() => builder.GetObstacleFromPool(PObstacleType.V12));
        AssertGrows(() => builder.GetAmuletGameObjectFromPool(AmuletType.Keeper));
    }

    [Fact]
    public void PopupPoolGrowsWhenAllAreBusy()
    {
        // The component is added while the object is inactive, so Unity's Awake and OnEnable wait
        // until its prefabs and count are set. SetActive(true) then runs them.
        var go = new GameObject("pool");
        go.SetActive(false);
        var pool = go.AddComponent<PopupPool>();
        pool.PopupBgPrefabType1 = Host.CreatePrefab("bg1");
        pool.PopupBgPrefabType2 = Host.CreatePrefab("bg2");
        pool.PopupBgPoolCount = 1;
        go.SetActive(true);

        AssertGrows(pool.GetPooledPopupBgType1);
        AssertGrows(pool.GetPooledPopupBgType2);
    }

    /// <summary>
    /// A free (inactive) object is handed out until it is used; when all are in use a new one
    /// comes; one given back is handed out again.
    /// </summary>
    static void AssertGrows(Func<GameObject> get)
    {
        GameObject first = get();
        Assert.False(first.activeSelf);
        // A get does not activate the object it returns, so while that object stays inactive the
        // same one comes back.
        Assert.Same(first, get());
        first.SetActive(true);
        // With the only pooled object active, the pool adds a new, inactive one.
        GameObject second = get();
        Assert.NotSame(first, second);
        Assert.False(second.activeSelf);
        second.SetActive(true);
        GameObject third = get();
        // When both objects are busy, a third get gives yet another object.
        Assert.DoesNotContain(third, new[] { first, second });
        first.SetActive(false);
        // Deactivating the first object frees it, and the next get returns it.
        Assert.Same(first, get());
    }

    /// <summary>
    /// A builder with one prefab of every kind and pools of one; levels from Data/levelData.
    /// </summary>
    static PLevelBuilder MakeBuilder(string levelData)
    {
        var go = new GameObject("LevelBuilder");
        go.SetActive(false);
        var builder = go.AddComponent<PLevelBuilder>();
        // levelData is the asset name looked up under Data/.
        builder.levelData = levelData;
        // Pools of one mean the second busy get has to grow the pool.
        builder.CrystalsPoolSize = builder.SegmentsPoolSize = builder.ObtaclesPoolSize = builder.AmuletsPoolSize = 1;
        builder.CrystalPrefab = Prefab("crystal");
        builder.LocationPrefabs = new LocationPrefabs { Jungle = Location("jungle"), Cave = Location("cave"), Canyon = Location("canyon") };
        builder.DinosaurPrefabs = new DinosaurPrefabs { Trispike = Prefab("trispike"), Vico = Prefab("vico"), Luci = Prefab("luci"), Ovi = Prefab("ovi") };
        builder.AmuletsPrefabs = new AmuletPrefabs { Magnet = Prefab("magnet"), Score2X = Prefab("x2"), Invincible = Prefab("invincible"), Keeper = Prefab("keeper") };
        go.SetActive(true);
        return builder;
    }

    static Transform Prefab(string name)
    {
        return Host.CreatePrefab(name).transform;
    }

    static PLocation Location(string name)
    {
        // Each kind gets a single prefab named with the location and the kind, such as cave_gate.
        Func<string, List<Transform>> one = kind => new List<Transform> { Prefab(name + "_" + kind) };
        return new PLocation
        {
            Obstacles = new PLBObstacles { Point = one("point"), HM = one("hm"), V12 = one("v12"), V2 = one("v2"), V23 = one("v23"), HB = one("hb") },
            Segments = new PLBSegments { Simple = one("simple"), Hole = one("hole"), L12 = one("l12"), L23 = one("l23"), L13 = one("l13"), LEnd = one("lend"), Gate = one("gate") },
        };
    }
}
