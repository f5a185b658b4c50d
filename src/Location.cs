using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Groups the child platforms of one location object. Children are sorted by tag in Awake into
/// ordinary platforms and a single transition platform.
/// </summary>
public class Location : MonoBehaviour {
    /// <summary>
    /// Платформы, из которых будет формироваться локация
    /// </summary>
    public List<Platform> Platforms;
    /// <summary>
    /// Платформа перехода. После этой платформы будет следующия локация
    /// </summary>
    public Platform Transition;

    /// <summary>
    /// Перевод локации в исходное состояние
    /// </summary>
    public void Reset() {
        // Hides every platform so the manager can activate only the ones it places.
        for (int i = 0; i < Platforms.Count; i++) {
            Platforms[i].gameObject.SetActive(false);
        }

        // A location may have no transition platform, so a null check comes first.
        if (Transition != null) {
            Transition.gameObject.SetActive(false);
        }
    }

    void Awake() {
        // Platforms are placed by local position, so the location root is pinned to the origin.
        transform.position = Vector3.zero;
        //Отдельно формирую список платформ, отдельно переходные платформы
        Platforms = new List<Platform>();
        for (int i = 0; i < transform.childCount; i++) {
            Transform child = transform.GetChild(i);
            // Every child gets a Platform component, including children whose tag is not
            // recognized.
            var platform = child.gameObject.AddComponent<Platform>();

            switch (child.tag) {
                case "Platform":
                    Platforms.Add(platform);
                    break;
                case "TransitionPlatform":
                    // If several children carry this tag, the last one wins.
                    Transition = platform;
                    break;
                default:
                    Debug.LogError(child + " не содержит соотв. тег");
                    break;
            }
        }
    }

    private static Dictionary<string, int> db;
}
