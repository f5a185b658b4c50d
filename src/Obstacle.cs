/*
 * Turns a player entering this trigger into a Messenger broadcast chosen by ObstacleType: River
 * sends the obstacle position, Hole sends no argument, and every other type sends ObstacleBump
 * with the type. Other colliders are ignored.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {
    public ObstacleType ObstacleType;

    protected virtual void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            switch (ObstacleType) {
                case ObstacleType.River:
                    Messenger.Broadcast<Vector3>("FellIntoTheRiver", transform.position);
                    break;
                case ObstacleType.Hole:
                    Messenger.Broadcast("FellIntoTheHole");
                    break;
                default:
                    Messenger.Broadcast<ObstacleType>("ObstacleBump", ObstacleType);
                    break;
            }
        }
    }
}
