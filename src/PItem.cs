using UnityEngine;

/// <summary>
/// Предмет или амулет
/// </summary>
public class PItem : MonoBehaviour {

    /// <summary>
    /// Item kind for this pickup, set per prefab in the inspector.
    /// </summary>
    public PItemTypes Type;     // Типы предметов 
}
