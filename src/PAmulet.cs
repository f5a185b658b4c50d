/*
 * An amulet pickup. When enabled it borrows a visual for its AmuletType from PLevelBuilder's pool
 * and parents it at its origin. When disabled or collected it hides that visual and drops the
 * reference. Touching the Player broadcasts the type twice and turns the collider off, so it fires
 * once per enable.
 */
using System;
using UnityEngine;

public class PAmulet : PItem
{
	public Color GizmosColor;
	
	public AmuletType AmuletType;
	
	private Transform _instance;
	
	private bool _started;
	
	private GameObject _prefab;
	
	private void Start()
	{		
		name = "Amulet_" + AmuletType;

		gameObject.CreateSphereCollider(Vector3.up, 1f, true);
		
		Init();
		
		_started = true;
	}

	private void Init ()
	{
		collider.enabled = true;
		_prefab = Singleton<PLevelBuilder>.Instance.GetAmuletGameObjectFromPool(AmuletType);
		if(_prefab != null)
		{
			_prefab.transform.parent = this.transform;
			_prefab.transform.localPosition = Vector3.zero;
			_prefab.SetActive(true);
		}
		else
		{
			Debug.LogException(new Exception(name + ": префаб для типа " + AmuletType + " не найден."));
		}		
	}

	private void OnEnable()
	{
		// Random is replaced for good by one of four types; integer Range excludes its upper
		// bound, so the index is 0 to 3.
		if (AmuletType == AmuletType.Random)
		{
			var vals = new[]
			{
				AmuletType.Invincibility,
				AmuletType.Keeper,
				AmuletType.Magnet,
				AmuletType.Score2X
			};
			AmuletType = vals[UnityEngine.Random.Range(0, vals.Length)];
		}
		// Skipped until Start has added the collider, which Init enables.
		if (!_started) {
			return;
		}		
		Init();
	}
	
	void OnDisable ()
	{
		if(_prefab != null)
		{
			_prefab.SetActive(false);
			_prefab = null;
		}
	}
	
	void OnTriggerEnter (Collider other)
	{		
		if (other.tag == "Player")
		{
			collider.enabled = false;
			Messenger.Broadcast<AmuletType>("GameGotAmulet", AmuletType);
			Messenger.Broadcast<AmuletType>(PlayerActions.CollectAmulet, AmuletType);
			OnDisable();
		}
	}
}
