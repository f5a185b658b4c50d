/*
 * Records the camera's starting position and, as a debug overlay, draws the player's offset from
 * the camera in a small screen area on every GUI event.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    public Transform Player;

    public float FollowSpeed = 10.0f;
    public float Speed = 1f;
    public Vector2 Bounce = new Vector2(0, 0);

    Vector3 _startPosition;

    float _t;

    // Use this for initialization
    void Start()
    {
        _startPosition = transform.position;
    }


    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(0, 500, 100, 100));
        GUILayout.Label(">" + (Player.position - transform.position));
        GUILayout.EndArea();
    }
}
