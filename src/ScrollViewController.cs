/*
 * Arrow buttons scroll a progress bar in steps of 0.2, tweened by iTween over half a second and
 * clamped to 0 to 1. OnProgressValueChange disables an arrow when the bar is at that end.
 */
using UnityEngine;

public class ScrollViewController : MonoBehaviour {

    public UIButton UpArrowButon;
    public UIButton DownArrowButon;
    public UIProgressBar ProgressBar;

    void Awake()
    {
    }

    void Update ()
    {
        
	}

    /// <summary>
    /// iTween calls this by name on every tween update and passes the interpolated value.
    /// </summary>
    private void OnValueChange(float value)
    {
        ProgressBar.value = value;
    }

    public void OnProgressValueChange()
    {
        // The 0.01 and 0.99 margins let float rounding still count as reaching an end.
        UpArrowButon.isEnabled = ProgressBar.value > 0.01f;
        DownArrowButon.isEnabled = ProgressBar.value < 0.99f;
    }

    public void Down(GameObject go)
    {
        // From 0.9 the target is min(1.1, 1.0) = 1.0.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", ProgressBar.value,
            "to", Mathf.Min(ProgressBar.value + 0.2f, 1.0f),
            "time", 0.5f,
            "easetype", iTween.EaseType.easeInOutSine,
            "onupdate", "OnValueChange",
            "onupdatetarget", gameObject));
    }

    public void Up(GameObject go)
    {
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", ProgressBar.value,
            "to", Mathf.Max(ProgressBar.value - 0.2f, 0.0f),
            "time", 0.5f,
            "easetype", iTween.EaseType.easeInOutSine,
            "onupdate", "OnValueChange",
            "onupdatetarget", gameObject));
    }
}
