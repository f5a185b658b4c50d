/*
 * In the editor, snaps the object onto the grid each frame and draws a translucent green box to
 * mark it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Safepoint : MonoBehaviour
{
    void Start()
    {
    }


    void Update()
    {
        // isEditor is also true in play mode inside the editor; for example, (2.7, 1.3, 4.9) snaps
        // to (2, 0, 4.5).
        if (Application.isEditor)
        {
            Vector3 position = transform.position;
            position.x = Mathf.FloorToInt(position.x);
            position.y = 0;
            position.z = Mathf.FloorToInt(position.z) + 0.5f;
            transform.position = position;
        }
    }


    void OnDrawGizmos()
    {
        // The 1×2×1 box is centred one unit up, so its base rests on the point.
        Vector3 position = transform.position + Vector3.up;
        Color color = Color.green;
        color.a = 0.5f;
        Gizmos.color = color;
        Gizmos.DrawCube(position, new Vector3(1, 2, 1));
    }
}
