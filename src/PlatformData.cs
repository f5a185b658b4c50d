/*
 * Serializable pairing of a platform object with its obstacle groups; Init shows the object and
 * exactly one group picked at random, hiding all the others.
 */
using System;
using UnityEngine;

/// <summary>
/// Данные платформы
/// </summary>
[Serializable]
public class PlatformData {
    public GameObject PlatformGO;
    public GameObject[] Groups;

    public void Init() {
        PlatformGO.SetActive(true);
        int groupsCount = Groups.Length;
        int groupIndex = UnityEngine.Random.Range(0, groupsCount);
        for (int i = 0; i < groupsCount; i++) {
            Groups[i].SetActive(i == groupIndex);
        }
    }
}
