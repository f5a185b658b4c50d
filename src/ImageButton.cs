using UnityEngine;

/// <summary>
/// A button drawn as an image; IsEnabled switches the UIButton on the same object.
/// </summary>
public class ImageButton : MonoBehaviour
{
	public bool IsEnabled
	{
		set { GetComponent<UIButton>().isEnabled = value; }
	}
}
