/*
 * Lists missions from MissionsController in a scrolling column driven by a progress bar. Init
 * builds one row per mission on its first successful call and only refreshes the row data
 * afterwards. Up and Down tween the bar value by 0.02 through OnValueChange. OnProgressValueChange
 * enables each arrow only when the bar can still move that way.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionsPage : MainPageBase
{
	public Transform MissionItemPrefab;
	public Transform ItemsContainer;
	
	public UIButton UpArrowButon;
	public UIButton DownArrowButon;
	public UIProgressBar ProgressBar;
	
	private List<MissionData> _missions;
	private List<MissionItem> _missionItems;
	
	void Awake()
	{
		// The bar starts at its top, so scrolling up is off until it moves.
		UpArrowButon.isEnabled = false;
	}
	
	public override void Init ()
	{
		base.Init ();
		if(!Singleton<MissionsController>.Instance)
		{
			return;
		}
		
		_missions = Singleton<MissionsController>.Instance.Missions;
		
		if(_missionItems == null)
		{
			_missionItems = new List<MissionItem>();
			
			for (int i = 0; i < _missions.Count; i++)
			{
				Transform go = Instantiate(MissionItemPrefab) as Transform;
				
				if(go != null)
				{
					go.parent = ItemsContainer;
					// Rows stack downward 74 units apart, so row 3 sits at y -222.
					go.localPosition = new Vector3(0, -74 * i);
					go.localScale = Vector3.one;
					MissionItem mi = go.GetComponent<MissionItem>();
					mi.SetMissionData(_missions[i]);
					_missionItems.Add(mi);
				}
			}		
		}
		else
		{
			for(int i = 0; i < _missionItems.Count; i++)
			{
				// Rows are reused by index, so _missions needs at least as many entries as the
				// rows built on the first call.
				_missionItems[i].SetMissionData(_missions[i]);
			}
		}
	}
	
	protected override void OnEnable ()
	{
		base.OnEnable ();
		
		ProgressBar.value = 0f;
		OnProgressValueChange();
	}
	
	public void OnProgressValueChange()
	{
		// Small margins keep an arrow enabled only while the bar is clearly away from that end.
		UpArrowButon.isEnabled = ProgressBar.value > 0.01f;
		DownArrowButon.isEnabled = ProgressBar.value < 0.99f;
	}
	
	public void Down()
	{
		iTween.ValueTo
		(
			gameObject, 
			iTween.Hash("from", ProgressBar.value, 
				"to", Mathf.Min(ProgressBar.value + 0.02f, 1), 
				"time", 0.5f, 
				"easetype", iTween.EaseType.easeInOutSine, 
				"onupdate",	"OnValueChange",
				"onupdatetarget", gameObject
			)
		);
	}
	
	private void OnValueChange(float value)
	{
		ProgressBar.value = value;
	}
	
	public void Up()
	{
		iTween.ValueTo
		(
			gameObject, 
			iTween.Hash("from", ProgressBar.value, 
				"to", Mathf.Max(ProgressBar.value - 0.02f, 0), 
				"time", 0.5f, 
				"easetype", iTween.EaseType.easeInOutSine, 
				"onupdate",	"OnValueChange",
				"onupdatetarget", gameObject
			)
		);
	}
	
	void Update()
	{}
}
