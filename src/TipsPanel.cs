/*
 * TipData holds one tip's ID, title and text; TipsPanel puts a random entry from the shared static
 * Tips list into its two labels.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TipData
{
	public string ID = string.Empty;
	public string Title = string.Empty;
	public string Text = string.Empty;
}

public class TipsPanel : MonoBehaviour 
{
	[HideInInspector]
	public string TableUrl;
	public static List<TipData> Tips;

	public UILabel TipTitle;
	public UILabel TipText;

	private void Awake()
	{
	}

	private void OnEnable()
	{
	}

	private void ShowRandomTip()
	{
		// The integer Range excludes its maximum, so the index is always valid, but Tips must hold
		// at least one entry.
		TipData td = Tips[Random.Range(0, Tips.Count)];
		TipTitle.text = td.Title;
		TipText.text = td.Text;
	}

	private void Update()
	{
	
	}
}
