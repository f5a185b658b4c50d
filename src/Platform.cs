/*
 * Lets one platform object show a different obstacle layout each time it is reused. Awake turns
 * each child of objects into a hidden group at the platform origin, records that group's
 * safe_points children, then hides the whole platform. Init shows the platform and exactly one
 * randomly chosen group, and GetSafePoints returns that group's points.
 */
using System;
using UnityEngine;

/// <summary>
/// Точки безопасности - moveController
/// Препятствия
/// </summary>
[Serializable]
public class PlatformGroup {
    public GameObject gameObject;
    public Transform[] safePoints;
}
public class Platform : MonoBehaviour {

    public PlatformGroup[] Groups;

    private PlatformGroup _currGroup;

    void Awake() {
        Transform objs = transform.FindChild("objects");
        // A platform without an objects child keeps Groups null and returns before hiding itself;
        // Init then only activates it.
        if (objs == null) {
            return;
        }
        Groups = new PlatformGroup[objs.childCount];
        for (int i = 0; i < objs.childCount; i++) {
            Groups[i] = new PlatformGroup { gameObject = objs.GetChild(i).gameObject };
            Groups[i].gameObject.SetActive(false);
            Groups[i].gameObject.transform.localPosition = Vector3.zero;

            Transform safePoints = objs.GetChild(i).FindChild("safe_points");
            if (safePoints != null) {
                Groups[i].safePoints = new Transform[safePoints.childCount];
                for (int p = 0; p < safePoints.childCount; p++) {
                    Groups[i].safePoints[p] = safePoints.GetChild(p);
                }
            }
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Valid only after Init has chosen a group; a group without safe_points returns null.
    /// </summary>
    public Transform[] GetSafePoints() {
        return _currGroup.safePoints;
    }

    /// <summary>
    /// Подготавливает платформу к использванию - включает. и формирует группу препятствий
    /// </summary>
    public void Init() {
        gameObject.SetActive(true);
        if(Groups != null) {
            int groupsCount = Groups.Length;
            // The upper bound is exclusive: three groups give an index of 0, 1 or 2, each equally
            // likely.
            int groupIndex = UnityEngine.Random.Range(0, groupsCount);
            _currGroup = Groups[groupIndex];
            for (int i = 0; i < groupsCount; i++) {
                Groups[i].gameObject.SetActive(i == groupIndex);
            }
        }
    }
}
