/*
 * Holds a prefab reference and runs in edit mode, with no behaviour of its own.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PrefabInstance : MonoBehaviour
{
    public GameObject prefab;
}
