/*
 * On Awake, looks up the UIRoot component on this object through ApplySettings.
 */
using UnityEngine;

public class UIRootSettings : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        ApplySettings();
    }
    public void ApplySettings()
    {
        UIRoot uiRoot = gameObject.GetComponent<UIRoot>();
        // Returns early when this object has no UIRoot.
        if (uiRoot == null) return;
    }
}
