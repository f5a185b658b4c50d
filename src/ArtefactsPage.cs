/*
 * Shows the player's collected artefacts one at a time as a sliding strip of sprites, with a name
 * and description for each. Awake reads artefact names and texts from a JSON resource into a
 * dictionary keyed by ArtefactType, then builds sprite slots under a scene object. OnEnable
 * filters the user's collected names, fills the slots with sprites and resets to the first one.
 * Buttons and horizontal swipes move one index, UpdateInfo refreshes the labels and arrows from
 * it, and Update eases the container toward that index every frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ArtefactsPage : MainPageBase
{
	public UILabel NameLabel;
	public UILabel DescriptionLabel;
	public GameObject NavNextButton;
	public GameObject NavPrevButton;
	public GameObject NoArtefactsLabel;
	public float Speed = 10f;
	public int MaxCount = 30;
	
	private Transform _container;
	private int _currArtefactIndex = 0;
	/// <summary>
	/// Sprite slots by position; slot i sits at x = i * Screen.width inside the container, so index
	/// i lines up with slot i.
	/// </summary>
	private List<UI2DSprite> _imagesList;
	private Dictionary<ArtefactType, ArtefactsData> _artefactsData;
	/// <summary>
	/// Filtered copy of the user's collected names; its order decides which slot and which text
	/// each index shows.
	/// </summary>
	private string[] _collectedArtefacts;
	
	void Awake()
	{
		UIEventListener.Get(NavNextButton).onClick += NextArtefact;
		UIEventListener.Get(NavPrevButton).onClick += PrevArtefact;
		
		_artefactsData = new Dictionary<ArtefactType, ArtefactsData>();
		string[] artTypes = System.Enum.GetNames(typeof(ArtefactType));
		TextAsset ta = Resources.Load("Data/artifacts") as TextAsset;
		
		if(ta != null)
		{
			ArrayList artefactsData = (ArrayList)Utils.MiniJSON.jsonDecode(ta.text);
			
			for(int i = 0; i < artefactsData.Count; i++)
			{
				Hashtable artefactData = artefactsData[i] as Hashtable;
				string id = artefactData["ID"].ToString();
				// Russian picks the _ru fields; any other language falls back to the _en ones.
				string name = AppSettings.Language == SystemLanguage.Russian ? artefactData["name_ru"].ToString() : artefactData["name_en"].ToString();
				string description = AppSettings.Language == SystemLanguage.Russian ? artefactData["description_ru"].ToString() : artefactData["description_en"].ToString();
				
				// Only JSON entries whose ID matches an ArtefactType name are kept, and a repeated
				// ID makes Dictionary.Add throw.
				if(Array.IndexOf(artTypes, id) != -1)
				{
					ArtefactType type = (ArtefactType) System.Enum.Parse(typeof(ArtefactType), id);
					
					_artefactsData.Add
					(
						type, 
						new ArtefactsData()
						{
							ID = id,
							Name = name,
							Description = description
						}
					);
				}
				
			}
			
		}
		
		GameObject container = GameObject.Find("Artefacts Container");
		
		if(container)
		{
			_container = container.transform;
			_imagesList = new List<UI2DSprite>();

			// Pre-creates MaxCount slots at zero scale; GetItemTex adds more on demand when the
			// user has collected more artefacts than that.
			for(int i = 0; i < MaxCount; i++)
			{
				GameObject child = new GameObject("tex" + i);
				UI2DSprite child2d = child.AddComponent<UI2DSprite>();
				child.transform.parent = _container;
				child.transform.localScale = Vector3.zero;
				child.transform.localPosition = new Vector3(i * Screen.width, 0 ,0);
				
				_imagesList.Add(child2d);
			}
		}
	}
	
	public void NextArtefact(GameObject go)
	{
		_currArtefactIndex++;
		_currArtefactIndex = Mathf.Clamp(_currArtefactIndex, 0, _collectedArtefacts.Length - 1);
		
		UpdateInfo();
	}
	
	private void UpdateInfo()
	{
		// With nothing collected, only the empty-state label is shown and both arrows are hidden.
		if(_collectedArtefacts.Length == 0 || _currArtefactIndex > _collectedArtefacts.Length - 1)
		{
			NavNextButton.SetActive(false);
			NavPrevButton.SetActive(false);
			NameLabel.gameObject.SetActive(false);
			DescriptionLabel.gameObject.SetActive(false);
			NoArtefactsLabel.SetActive(true);
			
			return;
		}
		else
		{
			NoArtefactsLabel.SetActive(false);
			NameLabel.gameObject.SetActive(true);
			DescriptionLabel.gameObject.SetActive(true);
		}
		
		ArtefactType type = (ArtefactType)System.Enum.Parse(typeof(ArtefactType), _collectedArtefacts[_currArtefactIndex]);
		
		SetCurrentArtefact(type);
		
		// Next shows unless on the last item and Prev unless on the first; with three items, index
		// 1 shows both and index 2 shows only Prev.
		NavNextButton.SetActive(_currArtefactIndex < _collectedArtefacts.Length - 1);
		NavPrevButton.SetActive(_currArtefactIndex > 0);
	}
	
	public void PrevArtefact(GameObject go)
	{
		_currArtefactIndex--;
		_currArtefactIndex = Mathf.Clamp(_currArtefactIndex, 0, _collectedArtefacts.Length - 1);
		
		UpdateInfo();
	}
	
	void Update () 
	{
		// With Screen.width 800 and index 2 the target is -1600, which brings slot 2 (at +1600) to
		// the container's origin. Lerp closes Time.deltaTime * Speed of the remaining gap each
		// frame, about a sixth at 60 fps with Speed 10.
		Vector3 desiredPos = new Vector3(-Screen.width * _currArtefactIndex, 0, 0);
		
		_container.localPosition = Vector3.Lerp(_container.localPosition, desiredPos, Time.deltaTime * Speed);
	}
	
	protected override void OnEnable ()
	{
		base.OnEnable ();
		
		Gesture.onSwipeE += OnSwipeE;
		
		// The strip snaps to the first slot instead of easing, so reopening the page always starts
		// at the first artefact.
		_currArtefactIndex = 0;
		_container.localPosition = new Vector3(-Screen.width*_currArtefactIndex, 0, 0);
		// Names that match no artefact type are left out, so every shown index has its artefact.
		_collectedArtefacts = Array.FindAll(CurrentUser.CollectedArtefacts, name => System.Enum.IsDefined(typeof(ArtefactType), name));
		string[] artTypes = System.Enum.GetNames(typeof(ArtefactType));
		
		for(int i = 0; i < _collectedArtefacts.Length; i++)
		{	
			// Unknown names, already left out above, would get no sprite; the slot index follows i
			// so positions stay aligned with _collectedArtefacts.
			if(Array.IndexOf(artTypes, _collectedArtefacts[i]) == -1) continue;
			
			ArtefactType type = (ArtefactType)System.Enum.Parse(typeof(ArtefactType), _collectedArtefacts[i]);
			UI2DSprite tex = GetItemTex(i);
			tex.sprite2D = ArtefactsManager.Instance.GetArtefactSprite(type);
			tex.MakePixelPerfect();
		}
		
		UpdateInfo();
	}
	
	private UI2DSprite GetItemTex(int i)
	{
		if(i < _imagesList.Count) return _imagesList[i];

		GameObject child = new GameObject("tex" + i);
		UI2DSprite child2d = child.AddComponent<UI2DSprite>();
		child.transform.parent = _container;
		child.transform.localScale = Vector3.zero;
		child.transform.localPosition = new Vector3(i * Screen.width, 0 ,0);
		
		_imagesList.Add(child2d);

		return child2d;
	}
	
	private void SetCurrentArtefact(ArtefactType type)
	{
		// The indexer throws KeyNotFoundException if the JSON had no entry for this type.
		ArtefactsData data = _artefactsData[type];
		NameLabel.text = data.Name;
		DescriptionLabel.text = data.Description;
	}
	
	protected override void OnDisable ()
	{
		base.OnDisable ();
		
		Gesture.onSwipeE -= OnSwipeE;
	}
	
	private void OnSwipeE (SwipeInfo sw)
	{
		// Swipes shorter than 100 units horizontally are ignored; a rightward swipe goes back and
		// a leftward one goes forward.
		if(Mathf.Abs(sw.direction.x) >= 100)
		{
			if(sw.direction.x > 0)
			{
				PrevArtefact(null);
			}
			else
			{
				NextArtefact(null);
			}
		}
	}
}
