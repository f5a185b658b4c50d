/*
 * Gives an obstacle trigger colliders and a 3D visual taken from PLevelBuilder's obstacle pool,
 * and reports contact through Messenger. Only types in the visible or dinosaur lists get this
 * treatment. Their boxes are sized per type in Start, and they request a visual then and again on
 * every later enable; disabling deactivates the borrowed visual. Unity calls OnEnable before
 * Start, so the _started flag keeps the enable and disable handlers idle until Start has done the
 * first pull. Entering the trigger broadcasts ObstacleBump for the Player tag and ObstacleSkip for
 * the GameController tag, each carrying the obstacle Type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PObstacle : MonoBehaviour {

    public PObstacleType Type;

    private Dictionary<PLocationType, GameObject> _transforms;
    private bool _started;

    //Переменные которые мы используем при динамическом получении объекта с объектного пула
    protected GameObject _go; 

    //Типы для которых нужно создать collider в соответствии с размером свзанного префаба
    private readonly PObstacleType[] _visibleTypes = new[] { 
        PObstacleType.Point, 
        PObstacleType.HM,
        PObstacleType.V12,
        PObstacleType.V2,
        PObstacleType.V23,
        PObstacleType.HB
    };
    
    //Типы связанные с 3д моделями динозавров
    private readonly PObstacleType[] _dinosaurTypes = new[] { 
        PObstacleType.Trispike, 
        PObstacleType.Ovi, PObstacleType.Luci, PObstacleType.Vico,
    };

    //Препятствия которые мы используем в виде образца к которому прилепляем 3д визуализацию
    private bool IsStaticVisibleType {
        get {
            return Array.IndexOf(_visibleTypes, Type) != -1;
        }
    }

    /// <summary>
    /// True for the dinosaur model types, which get the same collider and pool treatment in Start
    /// as the visible types.
    /// </summary>
    private bool IsDinosaurObstacles {
        get {
            return Array.IndexOf(_dinosaurTypes, Type) != -1;
        }
    }

    /// <summary>
    /// The two type lists share no member, so at most one branch runs. Types in neither list, such
    /// as Gate or Hole, get no colliders or visual here; PSegment adds their boxes itself.
    /// </summary>
    protected virtual void Start() {
        if (IsStaticVisibleType) {
            CreateColliders();
            GetGameObjectFromPool();
        }

        if (IsDinosaurObstacles) {
            CreateColliders();
            GetGameObjectFromPool();
        }

        // Set last, so the enable and disable handlers only start managing the visual after this
        // first pull.
        _started = true;
    }

    private void Update() {

    }

    //Обычный способ прилепить 3д объект к препятствию
    //В данный момент не используется т.к. очень медленная загрузка
    private void CreateTransform(PLocationType pLocationType) {
        Transform prefab = Singleton<PLevelBuilder>.Instance.GetObstaclePrefab(pLocationType, Type);
        if (prefab != null) {
            // Each location type gets its own copy at zero local offset, kept inactive until
            // UpdateView shows the one for the current location.
            var tempTransform = Instantiate(prefab) as Transform;
            if (tempTransform != null) {
                tempTransform.parent = transform;
                tempTransform.localPosition = Vector3.zero;
                tempTransform.localRotation = Quaternion.identity;

                _transforms.Add(pLocationType, tempTransform.gameObject);
                tempTransform.gameObject.SetActive(false);
            }
        } else {
            Debug.LogError(pLocationType + " Префаб для типа: " + Type + " не найден.");
        }
    }

    /// <summary>
    /// Skipped before Start so the first activation does not request a visual twice.
    /// </summary>
    protected virtual void OnEnable() {
        if (!_started)
            return;

        if (IsStaticVisibleType || IsDinosaurObstacles) {
            GetGameObjectFromPool();
        }
    }

    protected virtual void OnDisable() {
        if (!_started)
            return;

        if (IsStaticVisibleType || IsDinosaurObstacles) {
            // _go stays null when the pool returned nothing, so there is nothing to hide.
            if (_go != null) {
                _go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Re-parents the pooled object under this obstacle at its local origin; its rotation is not
    /// reset. If the pool returns null, the obstacle keeps its colliders but shows no visual.
    /// </summary>
    protected virtual void GetGameObjectFromPool() {
        _go = Singleton<PLevelBuilder>.Instance.GetObstacleFromPool(Type);
        if (_go != null) {
            _go.transform.parent = transform;
            _go.transform.localPosition = Vector3.zero;
            _go.gameObject.SetActive(true);
        }
    }

    //Принудительное обновление вида (Только для отрпедкламания, нигде не используется)
    private void UpdateView() {
        if (!IsStaticVisibleType || _transforms == null)
            return;

        foreach (var pair in _transforms) {
            // Only the child for CurrentGame.CurrentLocationType stays active.
            pair.Value.SetActive(pair.Key == CurrentGame.CurrentLocationType);
        }
    }

    /// <summary>
    /// Boxes are added to this object in its local space. For example, the HM box is centred 1.5
    /// up, 5 wide and 1 high.
    /// </summary>
    private void CreateColliders() {
        switch (Type) {
            case PObstacleType.Point:
                CreateBoxCollider(new Vector3(0, 0.5f, 0), Vector3.one);
                break;
            case PObstacleType.HM:
                CreateBoxCollider(new Vector3(0, 1.5f, 0), new Vector3(5, 1f, 1f));
                break;
            case PObstacleType.HB:
                CreateBoxCollider(new Vector3(0, 0.5f, 0), new Vector3(5, 1f, 1f));
                break;
            case PObstacleType.V2:
                CreateBoxCollider(new Vector3(0, 2.5f, 0), new Vector3(1, 5f, 1));
                break;
            // The 3-wide box centred at x = -1 covers x from -2.5 to 0.5, and V23 mirrors it at x
            // = 1.
            case PObstacleType.V12:
                CreateBoxCollider(new Vector3(-1, 1.5f, 0), new Vector3(3f, 3, 2));
                break;
            case PObstacleType.V23:
                CreateBoxCollider(new Vector3(1f, 1.5f, 0), new Vector3(3f, 3, 2));
                break;
            case PObstacleType.HTM:
                CreateBoxCollider(new Vector3(0f, 2f, 0), new Vector3(5f, 2f, 1));
                break;
            // Two 2-wide pillars at x = ±1.5 leave the middle, from x = -0.5 to 0.5, open; Gate
            // adds a floor slab under them.
            case PObstacleType.V13:
                CreateBoxCollider(new Vector3(1.5f, 1.5f, 0), new Vector3(2f, 3f, 2));
                CreateBoxCollider(new Vector3(-1.5f, 1.5f, 0), new Vector3(2f, 3f, 2));
                break;
            case PObstacleType.Gate:
                CreateBoxCollider(new Vector3(1.5f, 1.5f, 0), new Vector3(2f, 3f, 2));
                CreateBoxCollider(new Vector3(-1.5f, 1.5f, 0), new Vector3(2f, 3f, 2));
                CreateBoxCollider(new Vector3(0, -0.5f, 0), new Vector3(5, 1, 3.5f));
                break;
            case PObstacleType.Hole:
                CreateBoxCollider(new Vector3(0, 0f, 0), new Vector3(5, 1f, 3.5f));
                break;
            case PObstacleType.L13:
                CreateBoxCollider(new Vector3(2, 0, 0), new Vector3(1.5f, 1, 13));
                CreateBoxCollider(new Vector3(-2, 0, 0), new Vector3(1.5f, 1, 13));
                break;
            case PObstacleType.L12:
            case PObstacleType.L23:
                CreateBoxCollider(new Vector3(0, 0, 0), new Vector3(2.5f, 1, 13f));
                break;
            // This box sits 3 units behind the origin (z = -3); the other dinosaur types match no
            // case and get no box.
            case PObstacleType.Trispike:
            CreateBoxCollider(new Vector3(0, 1.5f, -3), new Vector3(3, 3, 2));
            break;
        }
    }

    /// <summary>
    /// Every box is a trigger, so contacts arrive through OnTriggerEnter instead of physically
    /// blocking anything.
    /// </summary>
    private void CreateBoxCollider(Vector3 center, Vector3 size) {
        BoxCollider collider = gameObject.AddComponent<BoxCollider>();
        collider.isTrigger = true;
        collider.center = center;
        collider.size = size;
    }

    /// <summary>
    /// GetComponent returns a single BoxCollider, so only one box is drawn, offset in world space
    /// without rotation or scale.
    /// </summary>
    private void OnDrawGizmos() {
        var col = gameObject.GetComponent<BoxCollider>();
        if (col != null) {
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(transform.position + col.center, col.size);
        }
    }

    /// <summary>
    /// Tags are compared by string, and the broadcast payload is this obstacle's Type.
    /// </summary>
    protected virtual void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            Messenger.Broadcast("ObstacleBump", Type);
        }
        else if (other.tag == "GameController") {
            Messenger.Broadcast("ObstacleSkip", Type);
        }
    }
}
