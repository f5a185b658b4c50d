using UnityEngine;

/// <summary>
/// Behaves exactly like Obstacle. The type is set on the ObstacleType field.
/// </summary>
public class Stone : Obstacle {
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
}
