/*
 * Reads level descriptions from a JSON text resource and turns up to four of them into hierarchies
 * of plain GameObjects: platforms with tip triggers, obstacles, items and segment markers, each
 * given its components and positions. It also keeps object pools of instantiated prefabs for
 * crystals, amulets, and per-location segments and obstacles. Awake caches enum values, creates
 * one shared container, fills every pool and then builds the levels. Each pool getter returns the
 * first inactive object in a list, or instantiates, stores and returns a new inactive one, so an
 * object counts as taken only once its caller activates it. Pressing S toggles a debug window that
 * shows pool counts in the development scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using Random = UnityEngine.Random;

public class PLevelBuilder : Singleton<PLevelBuilder>
{

	/// <summary>
	/// Name of the TextAsset under Resources/Data that BuildLevels loads; the default "levels"
	/// loads "Data/levels".
	/// </summary>
	public string levelData = "levels";

	public LocationPrefabs LocationPrefabs;
	public DinosaurPrefabs DinosaurPrefabs;
	public AmuletPrefabs AmuletsPrefabs;
	public Transform CrystalPrefab;

	/// <summary>
	/// Decoded JSON root, set only by BuildLevels; keys are level names such as "Lv0", and each
	/// value is a Hashtable with an optional "platforms" list.
	/// </summary>
	private Hashtable _levelsData;

	//segments pool data
	private Dictionary<PLocationType, PLBSegments> _segmentsPrefabs;
	/// <summary>
	/// Parent of every pooled instance; created in Awake before any pool is filled, because each
	/// Create method and each pool getter reparents new instances into it.
	/// </summary>
	private Transform _poolObjectsContainer;
	/// <summary>
	/// Instantiated crystals; an object whose activeInHierarchy is false counts as free for reuse.
	/// </summary>
	private List<GameObject> _crystalsPool;
	/// <summary>
	/// Cached PSegmentType values, read only by the debug window to walk the segment pools.
	/// </summary>
	private Array _pSegmentTypeValues;
	/// <summary>
	/// Starting number of crystals; the pool grows past this whenever every crystal is active.
	/// </summary>
	public int CrystalsPoolSize = 10;
	/// <summary>
	/// Starting instances per segment type and location; GetSegmentFromPool adds more on demand.
	/// </summary>
	public int SegmentsPoolSize = 3;
	/// <summary>
	/// Segment pools for one location each, keyed by segment type, filled by CreateSegmentsPool and
	/// chosen through GetPoolSegments.
	/// </summary>
	private Dictionary<PSegmentType, List<GameObject>> _junglePoolSegments;
	private Dictionary<PSegmentType, List<GameObject>> _cavePoolSegments;
	private Dictionary<PSegmentType, List<GameObject>> _canyonPoolSegments;

	//obstacles pool data
	private Array _pObstacleTypeValues;
	/// <summary>
	/// Obstacle pools for one location each, keyed by obstacle type, filled by CreateObstaclesPool
	/// and chosen through GetObstaclesPool.
	/// </summary>
	private Dictionary<PObstacleType, List<GameObject>> _jungleObstaclesPool;
	private Dictionary<PObstacleType, List<GameObject>> _caveObstaclesPool;
	private Dictionary<PObstacleType, List<GameObject>> _canyonObstaclesPool;
	/// <summary>
	/// Obstacle prefab sets by location, filled at the start of CreateObstaclesPool and read by
	/// GetRandomObstaclePrefabByType; a location outside the three keys throws KeyNotFoundException
	/// there.
	/// </summary>
	private Dictionary<PLocationType, PLBObstacles> _obstaclePrefabs;
	/// <summary>
	/// Starting instances per obstacle type and location; GetObstacleFromPool adds more on demand.
	/// </summary>
	public int ObtaclesPoolSize = 3;

	//amulets pool data
	private Array _amuletTypeValues;
	/// <summary>
	/// Amulet pools by type; AmuletType.Random never gets an entry, so asking
	/// GetAmuletGameObjectFromPool for it throws KeyNotFoundException.
	/// </summary>
	private Dictionary<AmuletType, List<GameObject>> _amuletsPool;
	public int AmuletsPoolSize = 3;

	//gui
	private Rect _windowRect = new Rect(0, 0, 200, 300);
	/// <summary>
	/// Flipped by the S key in Update; OnGUI draws the window only while this is true and the scene
	/// named in OnGUI is loaded.
	/// </summary>
	private bool _guiVisible;


	Transform _lastSimpleSegment = null;
	public PPlatform SafePlatform { get; set; }

	/// <summary>
	/// The container must exist before any Create call. The four pools can be built in any order,
	/// since each one fills its own prefab lookup or reads only inspector fields. BuildLevels uses
	/// no pool.
	/// </summary>
	void Awake () {
		this._pSegmentTypeValues = Enum.GetValues(typeof(PSegmentType));
		this._pObstacleTypeValues = Enum.GetValues(typeof(PObstacleType));
		this._amuletTypeValues = Enum.GetValues(typeof(AmuletType));

		this._poolObjectsContainer = new GameObject("poolObjects").transform;

		this.CreateAmuletsPool();
		this.CreateObstaclesPool();
		this.CreateSegmentsPool();
		this.CreateCrystalsPool();

		this.BuildLevels();
	}

	/// <summary>
	/// Returns without logging when the resource is missing. Otherwise it tries "Lv0" to "Lv3",
	/// puts each found level under this object's parent and spaces them 1000 units along x from
	/// 200: Lv0 at 200, Lv1 at 1200, Lv3 at 3200. A missing level is logged by BuildLevel and
	/// skipped, and a second call builds the levels again beside the first ones.
	/// </summary>
	public void BuildLevels () {
		var fileData = (TextAsset)Resources.Load("Data/" + this.levelData);

		if (fileData == null) {
			return;
		}

		// The cast expects the JSON root to be an object; any other root type throws
		// InvalidCastException here.
		this._levelsData = (Hashtable)Utils.MiniJSON.jsonDecode(fileData.text);

		for (int i = 0; i < 4; i++) {
			var lvl = this.BuildLevel("Lv" + i);
			if (lvl != null) {
				lvl.parent = this.transform.parent;
				lvl.position = new Vector3(200 + (i * 1000), 0, 0);
			}
		}
	}

	/// <summary>
	/// Splits "x,y,z" on commas, so "1,2.5,0" gives (1, 2.5, 0); fewer than three parts throws
	/// IndexOutOfRangeException, extra parts are ignored, and float.Parse follows the current
	/// culture's number format.
	/// </summary>
	private Vector3 ParseVector3 (string vectorString) {
		var components = vectorString.Split(',');
		return new Vector3 { x = float.Parse(components[0]), y = float.Parse(components[1]), z = float.Parse(components[2]) };
	}

	/// <summary>
	/// Returns the root transform of the named level, or logs an error and returns null when the
	/// key is absent. Each platform entry becomes a child holding tips (only when listed) and
	/// always obstacles, items and segments containers.
	/// </summary>
	private Transform BuildLevel (string levelName) {
		if (this._levelsData.ContainsKey(levelName)) {
			var levelData = (Hashtable)this._levelsData[levelName];

			GameObject levelGo = new GameObject(levelName);
			// Unity throws when assigning a tag that is not defined in the project, so every level
			// name used here must exist as a tag.
			levelGo.tag = levelName;

			levelGo.AddComponent<PLevel>();

			if (levelData.ContainsKey("platforms")) {

				var platforms = (ArrayList)levelData["platforms"];
				for (int i = 0; i < platforms.Count; i++) {

					var platformGo = new GameObject();
					platformGo.transform.parent = levelGo.transform;
					// Platforms are spaced 100 units apart along local x, so platform i = 2 sits
					// at x = 200.
					platformGo.transform.localPosition = new Vector3(100 * i, 0, 0);

					var platformData = (Hashtable)platforms[i];

					// The JSON "type" becomes the tag; only the three tags checked below get a
					// name, and any other type keeps Unity's default name for a new GameObject.
					platformGo.tag = platformData["type"].ToString();

					if (platformGo.tag == "Platform" || platformGo.tag == "TrainingPlatfrom") {
						platformGo.name = levelName + "_plfm_" + i;
					} else if (platformGo.tag == "TransitionPlatform") {
						platformGo.name = levelName + "_plfm_tr_" + i;
					}

					// Unlike the other three containers, the tips container is created only when
					// the platform lists tips.
					if (platformData.ContainsKey("tips")) {
						var tips = (ArrayList)platformData["tips"];

						var tipsContainer = new GameObject("tips").transform;
						tipsContainer.parent = platformGo.transform;
						tipsContainer.localPosition = Vector3.zero;

						for (int j = 0; j < tips.Count; j++) {
							var tipData = (Hashtable)tips[j];

							// Enum.Parse is case-sensitive and throws ArgumentException for a name
							// that is not a TipType member; the same holds for every Enum.Parse in
							// this method.
							var tipType = (TipType)Enum.Parse(typeof(TipType), tipData["type"].ToString());
							var tipGo = new GameObject(tipType.ToString());
							tipGo.tag = "Tip";

							var pTip = tipGo.AddComponent<PTip>();
							pTip.Type = tipType;

							// A tip gets a trigger BoxCollider only when both "size" and "center"
							// are present; "position" is required in every case.
							if (tipData.ContainsKey("size") && tipData.ContainsKey("center")) {
								var boxCollider = tipGo.AddComponent<BoxCollider>();
								boxCollider.isTrigger = true;
								boxCollider.center = this.ParseVector3(tipData["center"].ToString());
								boxCollider.size = this.ParseVector3(tipData["size"].ToString());
							}

							// Parenting comes before setting localPosition, so the parsed position
							// is relative to the tips container, which sits at the platform
							// origin.
							tipGo.transform.parent = tipsContainer;
							tipGo.transform.localPosition = this.ParseVector3(tipData["position"].ToString());
						}
					}

					#region Obstacles

					// Created even when "obstacles" is absent, so every platform has obstacles,
					// items and segments children.
					var obstaclesContainer = new GameObject("obstacles").transform;
					obstaclesContainer.parent = platformGo.transform;
					obstaclesContainer.localPosition = Vector3.zero;

					if (platformData.ContainsKey("obstacles")) {
						var obstacles = (ArrayList)platformData["obstacles"];

						for (int j = 0; j < obstacles.Count; j++) {
							var obstacleData = (Hashtable)obstacles[j];

							var obstacleType = (PObstacleType)Enum.Parse(typeof(PObstacleType), obstacleData["type"].ToString());
							var obstacleGo = new GameObject(obstacleType.ToString());
							obstacleGo.tag = "Obstacle";
							PObstacle obstacle;
							// The four dinosaur types get their own components, stored through the
							// PObstacle variable; every other type gets a plain PObstacle.
							switch (obstacleType) {
								case PObstacleType.Trispike:
									obstacle = obstacleGo.AddComponent<Trispike>();
									break;
								case PObstacleType.Luci:
									obstacle = obstacleGo.AddComponent<Luci>();
									break;
								case PObstacleType.Ovi:
									// Ovi entries require "random_throw": only the string "1"
									// gives true, and a missing key makes ToString run on null and
									// throw.
									obstacle = obstacleGo.AddComponent<Ovi>();
									((Ovi)obstacle).RandomThrow = (obstacleData["random_throw"].ToString() == "1");
									break;
								case PObstacleType.Vico:
									obstacle = obstacleGo.AddComponent<Vico>();
									break;
								default:
									obstacle = obstacleGo.AddComponent<PObstacle>();
									break;
							}

							// Every obstacle entry requires "position" and "rotation" as "x,y,z"
							// strings; the rotation is read as Euler angles in degrees.
							obstacle.Type = obstacleType;

							var pos = obstacleData["position"].ToString().Split(',');
							var rot = obstacleData["rotation"].ToString().Split(',');

							obstacleGo.transform.parent = obstaclesContainer;
							obstacleGo.transform.localPosition = new Vector3(float.Parse(pos[0]), float.Parse(pos[1]), float.Parse(pos[2]));
							obstacleGo.transform.localRotation = Quaternion.Euler(float.Parse(rot[0]), float.Parse(rot[1]), float.Parse(rot[2]));
						}
					}

					#endregion

					#region Items

					var itemsContainer = new GameObject("items").transform;
					itemsContainer.parent = platformGo.transform;
					itemsContainer.localPosition = Vector3.zero;

					if (platformData.ContainsKey("items")) {
						var items = (ArrayList)platformData["items"];
						for (int j = 0; j < items.Count; j++) {

							var itemData = (Hashtable)items[j];
							// A parsed type that none of the cases below handles still yields a
							// positioned GameObject, just without a component.
							var itemType = (PItemTypes)Enum.Parse(typeof(PItemTypes), itemData["type"].ToString());
							var itemGo = new GameObject(itemType.ToString());

							switch (itemType) {
								case PItemTypes.Artefact:
									itemGo.AddComponent<PArtefact>();
									break;
								case PItemTypes.Amulet:
									var amulet = itemGo.AddComponent<PAmulet>();
									// Amulet items also require "amulet_type" naming an AmuletType
									// member.
									amulet.AmuletType = (AmuletType)Enum.Parse(typeof(AmuletType), itemData["amulet_type"].ToString());
									break;
								case PItemTypes.Crystal:
									itemGo.AddComponent<PCrystal>();
									break;
							}

							var pos = itemData["position"].ToString().Split(',');

							itemGo.transform.parent = itemsContainer;
							itemGo.transform.localPosition = new Vector3(float.Parse(pos[0]), float.Parse(pos[1]), float.Parse(pos[2]));
						}
					}

					#endregion

					#region Segments

					var segmentsContainer = new GameObject("segments").transform;
					segmentsContainer.parent = platformGo.transform;
					segmentsContainer.localPosition = Vector3.zero;

					if (platformData.ContainsKey("segments")) {
						var segments = (ArrayList)platformData["segments"];
						for (int j = 0; j < segments.Count; j++) {
							var segmentData = (Hashtable)segments[j];


							// Segments are laid end to end along local z, so segment j = 2 starts
							// at 2 * PSegment.SegmentLength.
							var go = new GameObject("segment_" + j);
							go.tag = Tags.Segment;
							var segment = go.AddComponent<PSegment>();
							segment.Type = (PSegmentType)Enum.Parse(typeof(PSegmentType), segmentData["type"].ToString());

							go.transform.parent = segmentsContainer;
							go.transform.localPosition = new Vector3(0, 0, j * PSegment.SegmentLength);
						}
					}

					#endregion

					// Added only after tips, obstacles, items and segments are attached, so those
					// children already exist when the component is added.
					platformGo.AddComponent<PPlatform>();
				}
			}

			return levelGo.transform;
		}
		// BuildLevels treats this null return as a skipped level.
		Debug.LogError(new Exception("Объект " + levelName + " не найден."));
		return null;
	}

	private PLBSegments GetCurrentLocationPrefabSegments () {
		return this.GetLocationPrefabSegments(CurrentGame.CurrentLocationType);
	}

	/// <summary>
	/// Returns null for any location other than the three with prefab sets.
	/// </summary>
	private PLBSegments GetLocationPrefabSegments (PLocationType locationType) {
		switch (locationType) {
			case PLocationType.Jungle:
				return this.LocationPrefabs.Jungle.Segments;
			case PLocationType.Cave:
				return this.LocationPrefabs.Cave.Segments;
			case PLocationType.Canyon:
				return this.LocationPrefabs.Canyon.Segments;
			default:
				return null;
		}
	}

	/// <summary>
	/// Only the four dinosaur types map to a prefab; any other type logs an error and returns null.
	/// </summary>
	public Transform GetDinosaurObstaclePrefab (PObstacleType obstacleType) {
		switch (obstacleType) {
			case PObstacleType.Trispike:
				return this.DinosaurPrefabs.Trispike;
			case PObstacleType.Luci:
				return this.DinosaurPrefabs.Luci;
			case PObstacleType.Ovi:
				return this.DinosaurPrefabs.Ovi;
			case PObstacleType.Vico:
				return this.DinosaurPrefabs.Vico;
			default:
				Debug.LogError("Динозавр с типом " + obstacleType + " не найден.");
				return null;
		}
	}
	/// <summary>
	/// Any type without a case, AmuletType.Random included, logs an error and returns null;
	/// CreateAmuletsPool skips Random before calling, so it never logs here.
	/// </summary>
	public Transform GetAmuletPrefab (AmuletType amuletType) {
		switch (amuletType) {
			case AmuletType.Invincibility:
				return this.AmuletsPrefabs.Invincible;
			case AmuletType.Keeper:
				return this.AmuletsPrefabs.Keeper;
			case AmuletType.Magnet:
				return this.AmuletsPrefabs.Magnet;
			case AmuletType.Score2X:
				return this.AmuletsPrefabs.Score2X;
			default:
				Debug.LogError("Амулет с типом " + amuletType + " не найден.");
				return null;
		}
	}
	/// <summary>
	/// Always returns the first prefab of each list, whereas GetRandomObstaclePrefabByType picks a
	/// random variant. Dinosaur prefabs do not depend on location, but one of the three locations
	/// is still required, and an empty prefab list throws ArgumentOutOfRangeException.
	/// </summary>
	public Transform GetObstaclePrefab (PLocationType locationType, PObstacleType obstacleType) {
		PLBObstacles prefabObstacles = null;
		switch (locationType) {
			case PLocationType.Jungle:
				prefabObstacles = this.LocationPrefabs.Jungle.Obstacles;
				break;
			case PLocationType.Cave:
				prefabObstacles = this.LocationPrefabs.Cave.Obstacles;
				break;
			case PLocationType.Canyon:
				prefabObstacles = this.LocationPrefabs.Canyon.Obstacles;
				break;
		}
		if (prefabObstacles != null) {
			switch (obstacleType) {
				case PObstacleType.Point:
					return prefabObstacles.Point[0];
				case PObstacleType.HM:
					return prefabObstacles.HM[0];
				case PObstacleType.V12:
					return prefabObstacles.V12[0];
				case PObstacleType.V2:
					return prefabObstacles.V2[0];
				case PObstacleType.V23:
					return prefabObstacles.V23[0];
				case PObstacleType.HB:
					return prefabObstacles.HB[0];
				case PObstacleType.Luci:
					return this.DinosaurPrefabs.Luci;
				case PObstacleType.Vico:
					return this.DinosaurPrefabs.Vico;
				case PObstacleType.Ovi:
					return this.DinosaurPrefabs.Ovi;
				case PObstacleType.Trispike:
					return this.DinosaurPrefabs.Trispike;
				default:
					return null;
			}
		}
		return null;
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to Count
	/// - 1; an empty list leaves index 0 out of range and throws.
	/// </summary>
	private static Transform GetRandomTransform (List<Transform> array) {
		return array[Random.Range(0, array.Count)];
	}

	#region Crystals

	/// <summary>
	/// The returned crystal is still inactive under the pool container, so a second call before the
	/// caller activates it returns the same object. When all ten default crystals are active, an
	/// eleventh is made and kept.
	/// </summary>
	public GameObject GetCrystalFromThePool () {

		GameObject go;

		for (var i = 0; i < this._crystalsPool.Count; i++) {
			go = this._crystalsPool[i];
			// Uses activeInHierarchy, so an object placed under an inactive parent also counts as
			// free.
			if (!go.activeInHierarchy) {
				return go;
			}
		}

		//if all busy then create new object
		go = ((Transform)Instantiate(this.CrystalPrefab)).gameObject;
		this._crystalsPool.Add(go);
		go.transform.parent = this._poolObjectsContainer;
		go.SetActive(false);
		return go;
	}

	private void CreateCrystalsPool () {
		this._crystalsPool = new List<GameObject>();

		for (var i = 0; i < this.CrystalsPoolSize; i++) {
			var go = ((Transform)Instantiate(this.CrystalPrefab)).gameObject;
			go.transform.parent = this._poolObjectsContainer;
			go.SetActive(false);
			this._crystalsPool.Add(go);
		}
	}

	#endregion

	#region Segments

	/// <summary>
	/// For each location that has a pool and for each segment type, it instantiates
	/// SegmentsPoolSize segments, drawing a random prefab for each one, so a pool can hold mixed
	/// variants. A type with no prefab case keeps an empty list.
	/// </summary>
	private void CreateSegmentsPool () {

		// This lookup must be filled before the loop below, because GetRandomSegmentPrefabByType
		// reads it.
		this._segmentsPrefabs = new Dictionary<PLocationType, PLBSegments> {
			{PLocationType.Jungle, this.LocationPrefabs.Jungle.Segments},
			{PLocationType.Canyon, this.LocationPrefabs.Canyon.Segments},
			{PLocationType.Cave, this.LocationPrefabs.Cave.Segments}
		};

		this._junglePoolSegments = new Dictionary<PSegmentType, List<GameObject>>();
		this._cavePoolSegments = new Dictionary<PSegmentType, List<GameObject>>();
		this._canyonPoolSegments = new Dictionary<PSegmentType, List<GameObject>>();

		var locationTypes = Enum.GetValues(typeof(PLocationType));
		var segmentTypes = Enum.GetValues(typeof(PSegmentType));
		for (var j = 0; j < locationTypes.Length; j++) {
			var locationType = (PLocationType)locationTypes.GetValue(j);
			var poolSegments = this.GetPoolSegments(locationType);
			if (poolSegments == null) continue; // no pool for this location (Bonus)
			for (var i = 0; i < segmentTypes.Length; i++) {
				var pst = (PSegmentType)segmentTypes.GetValue(i);
				// Every segment type gets a list even when no prefab exists, so later lookups by
				// type in GetSegmentFromPool and SegmentsGUI do not throw.
				poolSegments[pst] = new List<GameObject>();
				for (var k = 0; k < this.SegmentsPoolSize; k++) {
					var prefab = this.GetRandomSegmentPrefabByType(locationType, pst);
					if (prefab == null) {
						continue;
					}

					var go = ((Transform)Instantiate(prefab)).gameObject;
					go.SetActive(false);
					go.transform.parent = this._poolObjectsContainer;
					poolSegments[pst].Add(go);
				}
			}
		}
	}

	private Dictionary<PSegmentType, List<GameObject>> GetPoolSegments (PLocationType locationType) {
		switch (locationType) {
			case PLocationType.Jungle:
				return this._junglePoolSegments;
			case PLocationType.Cave:
				return this._cavePoolSegments;
			case PLocationType.Canyon:
				return this._canyonPoolSegments;
			default:
				return null;
		}
	}

	/// <summary>
	/// A location outside the three keys throws KeyNotFoundException; a segment type without a case
	/// returns null.
	/// </summary>
	public Transform GetRandomSegmentPrefabByType (PLocationType locationType, PSegmentType segmentType) {
		var prefabSegments = this._segmentsPrefabs[locationType];
		switch (segmentType) {
			case PSegmentType.Simple:
				return GetRandomTransform(prefabSegments.Simple);
			case PSegmentType.Gate:
				return GetRandomTransform(prefabSegments.Gate);
			case PSegmentType.Hole:
				return GetRandomTransform(prefabSegments.Hole);
			case PSegmentType.L12:
				return GetRandomTransform(prefabSegments.L12);
			case PSegmentType.L13:
				return GetRandomTransform(prefabSegments.L13);
			case PSegmentType.L23:
				return GetRandomTransform(prefabSegments.L23);
			case PSegmentType.LEnd:
				return GetRandomTransform(prefabSegments.LEnd);
			default:
				return null;
		}
	}

	/// <summary>
	/// The six shaped types pick a random variant for the location; the dinosaur types always
	/// return the same prefab whatever the location.
	/// </summary>
	public Transform GetRandomObstaclePrefabByType (PLocationType locationType, PObstacleType obstacleType) {
		var prefabObstacle = this._obstaclePrefabs[locationType];
		switch (obstacleType) {
			case PObstacleType.Point:
				return GetRandomTransform(prefabObstacle.Point);
			case PObstacleType.HM:
				return GetRandomTransform(prefabObstacle.HM);
			case PObstacleType.V12:
				return GetRandomTransform(prefabObstacle.V12);
			case PObstacleType.HB:
				return GetRandomTransform(prefabObstacle.HB);
			case PObstacleType.V2:
				return GetRandomTransform(prefabObstacle.V2);
			case PObstacleType.V23:
				return GetRandomTransform(prefabObstacle.V23);
			case PObstacleType.Vico:
				return this.DinosaurPrefabs.Vico;
			case PObstacleType.Trispike:
				return this.DinosaurPrefabs.Trispike;
			case PObstacleType.Luci:
				return this.DinosaurPrefabs.Luci;
			case PObstacleType.Ovi:
				return this.DinosaurPrefabs.Ovi;
			default:
				return null;
		}
	}

	/// <summary>
	/// Uses the location reported by CurrentGame at call time.
	/// </summary>
	public GameObject GetSegmentFromPool (PSegmentType segmentType) {
		return this.GetSegmentFromPool(CurrentGame.CurrentLocationType, segmentType);
	}

	/// <summary>
	/// A location without a pool makes pps null, and the lookup below then throws. When every
	/// pooled segment is active, a randomly chosen variant is added, so the pool grows by one per
	/// call in that state.
	/// </summary>
	public GameObject GetSegmentFromPool (PLocationType locationType, PSegmentType segmentType) {

		var pps = this.GetPoolSegments(locationType);

		//try get free segment from pool
		var targetPool = pps[segmentType];

		GameObject go;
		for (var i = 0; i < targetPool.Count; i++) {
			go = targetPool[i];
			if (!go.activeInHierarchy) {
				return go;
			}
		}

		//if all busy then create new segment
		var prefab = this.GetRandomSegmentPrefabByType(locationType, segmentType);
		if (prefab != null) {
			go = ((Transform)Instantiate(prefab)).gameObject;
			targetPool.Add(go);
			go.transform.parent = this._poolObjectsContainer;
			go.SetActive(false);
			return go;
		}

		// Reached only when no prefab exists for the segment type.
		Debug.LogError("VERY BAD!");
		return null;
	}

	private Dictionary<PSegmentType, List<GameObject>> GetLocationPoolSegments () {
		switch (CurrentGame.CurrentLocationType) {
			case PLocationType.Jungle:
				return this._junglePoolSegments;
			case PLocationType.Cave:
				return this._cavePoolSegments;
			case PLocationType.Canyon:
				return this._canyonPoolSegments;
			default:
				return null;
		}
	}

	#endregion

	#region Obstacles

	/// <summary>
	/// Returns null for any location other than the three with pools.
	/// </summary>
	private Dictionary<PObstacleType, List<GameObject>> GetObstaclesPool (PLocationType locationType) {
		switch (locationType) {
			case PLocationType.Jungle:
				return this._jungleObstaclesPool;
			case PLocationType.Cave:
				return this._caveObstaclesPool;
			case PLocationType.Canyon:
				return this._canyonObstaclesPool;
			default:
				return null;
		}
	}

	/// <summary>
	/// Mirrors CreateSegmentsPool: it builds the prefab lookup first, then for each pooled location
	/// and each obstacle type makes ObtaclesPoolSize instances, each with its own random variant;
	/// types with no prefab keep an empty list.
	/// </summary>
	private void CreateObstaclesPool () {
		this._obstaclePrefabs = new Dictionary<PLocationType, PLBObstacles> {
			{PLocationType.Jungle, this.LocationPrefabs.Jungle.Obstacles},
			{PLocationType.Canyon, this.LocationPrefabs.Canyon.Obstacles},
			{PLocationType.Cave, this.LocationPrefabs.Cave.Obstacles}
		};

		this._jungleObstaclesPool = new Dictionary<PObstacleType, List<GameObject>>();
		this._caveObstaclesPool = new Dictionary<PObstacleType, List<GameObject>>();
		this._canyonObstaclesPool = new Dictionary<PObstacleType, List<GameObject>>();

		var locationTypes = Enum.GetValues(typeof(PLocationType));
		var obstacleTypes = Enum.GetValues(typeof(PObstacleType));

		for (var j = 0; j < locationTypes.Length; j++) {
			var locationType = (PLocationType)locationTypes.GetValue(j);
			var obstaclesPool = this.GetObstaclesPool(locationType);
			if (obstaclesPool == null) continue; // no pool for this location (Bonus)
			for (var i = 0; i < obstacleTypes.Length; i++) {
				var obstacleType = (PObstacleType)obstacleTypes.GetValue(i);
				obstaclesPool[obstacleType] = new List<GameObject>();
				for (var k = 0; k < this.ObtaclesPoolSize; k++) {
					var prefab = this.GetRandomObstaclePrefabByType(locationType, obstacleType);
					if (prefab == null) {
						continue;
					}

					var go = ((Transform)Instantiate(prefab)).gameObject;
					go.SetActive(false);
					go.transform.parent = this._poolObjectsContainer;
					obstaclesPool[obstacleType].Add(go);
				}
			}
		}
	}

	/// <summary>
	/// Uses CurrentGame's location for both the pool and any new instance, so a location without a
	/// pool throws at the type lookup.
	/// </summary>
	public GameObject GetObstacleFromPool (PObstacleType obstacleType) {

		var ppo = this.GetObstaclesPool(CurrentGame.CurrentLocationType);
		var targetPool = ppo[obstacleType];

		GameObject go;
		for (var i = 0; i < targetPool.Count; i++) {
			go = targetPool[i];
			if (!go.activeInHierarchy) {
				return go;
			}
		}

		var prefab = this.GetRandomObstaclePrefabByType(CurrentGame.CurrentLocationType, obstacleType);
		if (prefab != null) {
			go = ((Transform)Instantiate(prefab)).gameObject;
			targetPool.Add(go);
			go.transform.parent = this._poolObjectsContainer;
			go.SetActive(false);
			return go;
		}

		Debug.LogError("VERY BAD!");
		return null;
	}

	#endregion

	#region Amulets

	/// <summary>
	/// Random is skipped before a list is made; every other type gets AmuletsPoolSize copies of its
	/// single prefab, or an empty list when GetAmuletPrefab returns null.
	/// </summary>
	private void CreateAmuletsPool () {
		this._amuletsPool = new Dictionary<AmuletType, List<GameObject>>();

		for (var i = 0; i < this._amuletTypeValues.Length; i++) {
			var at = (AmuletType)this._amuletTypeValues.GetValue(i);
			if (at == AmuletType.Random) {
				continue;
			}
			this._amuletsPool[at] = new List<GameObject>();

			for (var k = 0; k < this.AmuletsPoolSize; k++) {
				var prefab = this.GetAmuletPrefab(at);
				if (prefab == null) {
					continue;
				}

				var go = ((Transform)Instantiate(prefab)).gameObject;
				go.transform.parent = this._poolObjectsContainer;
				go.SetActive(false);
				this._amuletsPool[at].Add(go);
			}
		}
	}

	/// <summary>
	/// Reuses the first inactive amulet of the type, otherwise instantiates one more; a type with
	/// no pool entry throws before reaching the search.
	/// </summary>
	public GameObject GetAmuletGameObjectFromPool (AmuletType amuletType) {

		var targetPool = this._amuletsPool[amuletType];

		GameObject go;
		for (var i = 0; i < targetPool.Count; i++) {
			go = targetPool[i];
			if (!go.activeInHierarchy) {
				return go;
			}
		}

		var prefab = this.GetAmuletPrefab(amuletType);
		if (prefab != null) {
			go = ((Transform)Instantiate(prefab)).gameObject;
			targetPool.Add(go);
			go.transform.parent = this._poolObjectsContainer;
			go.SetActive(false);
			return go;
		}

		Debug.LogException(new Exception("Амулета для типа: " + amuletType + " не найдено."));
		return null;
	}

	#endregion

	#region GUI

	/// <summary>
	/// Each press of S flips visibility once, since GetKeyDown is true only on the frame the key
	/// goes down.
	/// </summary>
	private void Update () {
		if (Input.GetKeyDown(KeyCode.S)) {
			this._guiVisible = !this._guiVisible;
		}
	}

	//some gui data
	private readonly string[] _guiLabels = { "SEGMENTS", "OBSTACLES", "CRYSTALSs", "AMULETS" };
	/// <summary>
	/// Order matches the cases in SegmentsGUI: 0 jungle, 1 cave, 2 canyon.
	/// </summary>
	private readonly string[] _guiLocLabels = { "jungle", "cave", "canyon" };
	private int _guiIndex;
	private int _guiLocIndex;

	/// <summary>
	/// GUILayout.Window returns the dragged rectangle, and storing it keeps the window where the
	/// user left it.
	/// </summary>
	private void OnGUI () {
		if (Application.loadedLevelName == "Constructor - Dev" && this._guiVisible) {
			this._windowRect = GUILayout.Window(0, this._windowRect, this.DrawWindow, "pool objects");
		}
	}

	/// <summary>
	/// The toolbar index picks the tab; its order matches _guiLabels, so 2 shows crystals.
	/// </summary>
	private void DrawWindow (int id) {
		this._guiIndex = GUILayout.Toolbar(this._guiIndex, this._guiLabels, GUILayout.Height(30));

		switch (this._guiIndex) {
			case 0:
				SegmentsGUI();
				break;
			case 1:
				ObstaclesGUI();
				break;
			case 2:
				CrystalsGUI();
				break;
			case 3:
				AmuletsGUI();
				break;
		}
	}

	/// <summary>
	/// Shows the total, active and inactive crystals together.
	/// </summary>
	private void CrystalsGUI () {
		GUILayout.Label("Crystals: " + this._crystalsPool.Count);
	}

	/// <summary>
	/// Skips Random, which has no pool, and empty lists, then sums what remains into the total.
	/// </summary>
	private void AmuletsGUI () {
		var amuletsCounter = 0;
		for (var i = 0; i < this._amuletTypeValues.Length; i++) {
			var at = (AmuletType)this._amuletTypeValues.GetValue(i);
			if (!this._amuletsPool.ContainsKey(at)) {
				continue;
			}
			var targetPool = this._amuletsPool[at];
			if (targetPool.Count <= 0) {
				continue;
			}
			GUILayout.Label(at + ": " + targetPool.Count);
			amuletsCounter += targetPool.Count;
		}

		// GUI.color stays green for whatever is drawn after it in this GUI pass.
		GUI.color = Color.green;
		GUILayout.Label("All Amulets Pool Count: " + amuletsCounter);
	}

	/// <summary>
	/// Counts only the jungle obstacle pools, whatever the current location is.
	/// </summary>
	private void ObstaclesGUI () {
		var obstacleCounter = 0;
		for (var i = 0; i < this._pObstacleTypeValues.Length; i++) {
			var po = (PObstacleType)this._pObstacleTypeValues.GetValue(i);

			if (!this._jungleObstaclesPool.ContainsKey(po)) {
				continue;
			}

			var targetPool = this._jungleObstaclesPool[po];
			if (targetPool.Count <= 0) {
				continue;
			}
			GUILayout.Label(po + ": " + targetPool.Count);
			obstacleCounter += targetPool.Count;
		}

		GUILayout.Label("All Obstacles Pool Count: " + obstacleCounter);
	}

	/// <summary>
	/// Every segment type has a list from CreateSegmentsPool, so the lookups do not throw;
	/// targetPool stays null only if the toolbar index is outside 0 to 2.
	/// </summary>
	private void SegmentsGUI () {
		this._guiLocIndex = GUILayout.Toolbar(this._guiLocIndex, this._guiLocLabels);

		var segmentsCounter = 0;
		for (var i = 0; i < this._pSegmentTypeValues.Length; i++) {
			var ps = (PSegmentType)this._pSegmentTypeValues.GetValue(i);

			List<GameObject> targetPool = null;
			switch (this._guiLocIndex) {
				case 0:
					targetPool = this._junglePoolSegments[ps];
					break;
				case 1:
					targetPool = this._cavePoolSegments[ps];
					break;
				case 2:
					targetPool = this._canyonPoolSegments[ps];
					break;
			}

			if (targetPool == null) {
				continue;
			}

			GUILayout.Label(ps + ": " + targetPool.Count);

			segmentsCounter += targetPool.Count;
		}

		GUILayout.Label("All Segments Pool Count: " + segmentsCounter);
	}

	#endregion
}
