/*
 * Keeps two growable pools of popup background objects, one for each prefab. Awake pre-creates
 * PopupBgPoolCount inactive copies of each. A getter hands back the first inactive copy, or
 * creates a new one and adds it when all are in use. An object counts as free again once it is
 * deactivated, and Awake must run before any getter.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupPool : Singleton<PopupPool>
{
	public GameObject PopupBgPrefabType1;
	public GameObject PopupBgPrefabType2;

	public int PopupBgPoolCount = 2;
	private List<GameObject> _popupBgPoolType1;
	private List<GameObject> _popupBgPoolType2;

	void Awake()
	{
		_popupBgPoolType1 = new List<GameObject>();
		for (int i = 0; i < PopupBgPoolCount; i++)
		{
			var listItem = (GameObject)Instantiate(PopupBgPrefabType1);
			// Inactive means free; the caller activates the object it receives and deactivates it
			// to return it.
			listItem.SetActive(false);
			_popupBgPoolType1.Add(listItem);
		}

		_popupBgPoolType2 = new List<GameObject>();
		for (int i = 0; i < PopupBgPoolCount; i++)
		{
			var listItem = (GameObject)Instantiate(PopupBgPrefabType2);
			listItem.SetActive(false);
			_popupBgPoolType2.Add(listItem);
		}
	}

	public GameObject GetPooledPopupBgType1()
	{
		for (var i = 0; i < _popupBgPoolType1.Count; i++)
		{
			var item = _popupBgPoolType1[i];
			// activeInHierarchy is also false when a parent is inactive, so such a child also
			// counts as free.
			if (!item.activeInHierarchy) return item;
		}
		var go = (GameObject)Instantiate(PopupBgPrefabType1);
		// A new item is handed out inactive, like the pooled ones, and the list keeps it for later
		// reuse.
		go.SetActive(false);
		_popupBgPoolType1.Add(go);
		return go;
	}

	public GameObject GetPooledPopupBgType2()
	{
		for (var i = 0; i < _popupBgPoolType2.Count; i++)
		{
			var item = _popupBgPoolType2[i];
			if (!item.activeInHierarchy) return item;
		}
		var go = (GameObject)Instantiate(PopupBgPrefabType2);
		go.SetActive(false);
		_popupBgPoolType2.Add(go);
		return go;
	}
}
