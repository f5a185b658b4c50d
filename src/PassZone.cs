/*
 * Logs every entering collider's tag. An entry tagged Obstacle broadcasts PassObstacle with its
 * PObstacle type, or logs an exception when that component is absent. Other tags do nothing
 * further.
 */
using UnityEngine;
using System.Collections.Generic;

public class PassZone : MonoBehaviour {
    private static Dictionary<string, int> dd;

    void OnTriggerEnter(Collider collider) {
        print("Pass: "+collider.tag);

        switch (collider.tag) {
            case "Obstacle":
                PObstacle obstacle = collider.GetComponent<PObstacle>();
                if (obstacle) {
                    Messenger.Broadcast(PlayerActions.PassObstacle, obstacle.Type);
                }else {
                    Debug.LogException(new System.Exception("Компонент PObstacle не найден."));
                }
                break;
        }
    }
}
