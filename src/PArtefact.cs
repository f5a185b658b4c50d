/*
 * An artefact pickup that shows a sprite from ArtefactsManager on a child object one unit up, with
 * a 0.5 radius trigger sphere at the same height. Each enable after Start asks for a new sprite
 * and resets the trigger flag. When no sprite is available, the pickup stays hidden and cannot be
 * touched.
 */
using System;
using UnityEngine;

public class PArtefact : PItem
{
	public Color GizmosColor;
	
	private GameObject _spriteGo;
	
	private SpriteRenderer _spriteRenderer;
			
	private bool _started;
	
	private bool _triggered;

	private void Awake()
	{
		Type = PItemTypes.Artefact;
		_spriteGo = new GameObject("sprite");
		_spriteGo.transform.parent = transform;
		_spriteGo.transform.localPosition = new Vector3(0, 1, 0);
		_spriteRenderer = _spriteGo.AddComponent<SpriteRenderer>();
		_spriteRenderer.material = Singleton<ArtefactsManager>.Instance.ArtefactSpriteMaterial;
		
		gameObject.CreateSphereCollider(new Vector3(0, 1, 0), 0.5f, true);
	}
	
	private void Start()
	{		
		GetSprite();

		_started = true;
	}
	
	private void GetSprite ()
	{
		var newSprite = Singleton<ArtefactsManager>.Instance.GetArtefactSprite();
		if(newSprite != null)
		{
			_spriteRenderer.sprite = newSprite;
			_spriteGo.SetActive(true);
			collider.enabled = true;
		}
		else
		{
			collider.enabled = false;
			_spriteGo.SetActive(false);
			Debug.LogWarning("no sprite");
		}
	}

	private void OnEnable()
	{
		if (!_started) {
			return;
		}
		_triggered = false;
		GetSprite();
	}
	
	void OnTriggerEnter (Collider other)
	{		
		if (other.tag == "Player" && !_triggered)
		{
			_triggered = true;
			// The sprite's name must exactly match an ArtefactType member, otherwise Enum.Parse
			// throws.
			var artType = (ArtefactType) Enum.Parse(typeof(ArtefactType), _spriteRenderer.sprite.name);
			Messenger.Broadcast<ArtefactType>(GameEvents.GameGotArtefact, artType);
			Messenger.Broadcast(PlayerActions.GotArtefact);
			Singleton<SoundController>.Instance.PlaySound(Singleton<SoundController>.Instance.ItemSounds.ArtifactSelection);
			// Only the sprite is hidden; the collider stays on, and _triggered blocks repeat
			// pickups until the next enable.
			_spriteGo.SetActive(false);
		}
	}
}
