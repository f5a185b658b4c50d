/*
 * Clicking this object calls Back on MainController's shared instance.
 */
using UnityEngine;

public class BackButton : MonoBehaviour 
{
	void OnClick()
	{
		MainController.Instance.Back();
	}
}
