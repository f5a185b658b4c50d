/*
 * Leaderboard page that requests up to 50 ranked users from the server and lays them out as pooled
 * rows. The group (friends or all) and the period (week or month) come from four toggle buttons.
 * Each click restarts the request coroutine. The request coroutine hides the old rows, builds a
 * form, waits for the reply, then parses the JSON and fills rows spaced 54 units apart. Up and
 * down buttons tween the scroll bar value, and they show only when the list is taller than the
 * view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Utils;
using UnityEngine;

public class RatingPage : MainPageBase
{
	public ImageButton FriendsButton;
	public ImageButton AllButton;
	public ImageButton WeekButton;
	public ImageButton MonthButton;

	/// <summary>
	/// Together these choose the request's score type and whether friend lists are sent; Init
	/// resets them to Friends and Week.
	/// </summary>
	private Groups _currGroup;
	private Periods _currPeriod;

	public enum Groups
	{
		Friends,
		All
	}

	public enum Periods
	{
		Week,
		Month
	}

	public UIDragScrollView DragScrollView;
	public GameObject Container;
	public GameObject ListItemPrefab;
	public int ListItemsPoolCount = 10;

	private List<GameObject> _listItems;
	private Vector3 _startContainerPos;
	public UIProgressBar ProgressBar;
	/// <summary>
	/// Set only after a successful load; while false, OnProgressValueChange leaves the arrow
	/// buttons alone.
	/// </summary>
	private bool _isScrollable;
	public GameObject UpButton;
	public GameObject DownButton;

	protected override void OnEnable()
	{
		base.OnEnable();
		// Restores the scroll position recorded in Awake, so the page reopens at the top.
		Container.transform.localPosition = _startContainerPos;
	}

	public void OnProgressValueChange()
	{
		if (_isScrollable)
		{
			// Small margins at each end hide an arrow once the bar is near 0 or 1, so an arrow
			// disappears at the end it points to.
			UpButton.SetActive(ProgressBar.value > 0.01f);
			DownButton.SetActive(ProgressBar.value < 0.99f);
		}
	}

	public void Down()
	{
		// Moves 0.2 further over half a second, capped at 1; iTween calls OnValueChange on this
		// object every frame with the eased value.
		iTween.ValueTo(gameObject, iTween.Hash("from", ProgressBar.value, "to", Mathf.Min(ProgressBar.value + 0.2f,1), "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine,
		                                       "onupdate", "OnValueChange", "onupdatetarget", gameObject));
	}


	public void Up()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", ProgressBar.value, "to", Mathf.Max(ProgressBar.value - 0.2f, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine,
		                                       "onupdate", "OnValueChange", "onupdatetarget", gameObject));
	}

	private void OnValueChange(float value)
	{
		ProgressBar.value = value;
	}

	void Awake()
	{
		UpButton.SetActive(false);
		DownButton.SetActive(false);
		// Recorded before any rows are added; OnEnable and each successful load reset the
		// container to this point.
		_startContainerPos = Container.transform.localPosition;

		_listItems = new List<GameObject>();
		for (int i = 0; i < ListItemsPoolCount; i++)
		{
			var listItem = (GameObject) Instantiate(ListItemPrefab);
			listItem.SetActive(false);
			_listItems.Add(listItem);
		}

		// All four buttons share one handler, which tells them apart by the clicked object.
		UIEventListener.Get(FriendsButton.gameObject).onClick+=OnClick;
		UIEventListener.Get(AllButton.gameObject).onClick += OnClick;
		UIEventListener.Get(WeekButton.gameObject).onClick += OnClick;
		UIEventListener.Get(MonthButton.gameObject).onClick += OnClick;
	}

	public override void Init()
	{
		base.Init();

		_currGroup = Groups.Friends;
		_currPeriod = Periods.Week;

		// The disabled button of each pair marks the current choice, so disabling Week and Friends
		// matches the reset state.
		AllButton.IsEnabled = true;
		WeekButton.IsEnabled = false;
		MonthButton.IsEnabled = true;
		FriendsButton.IsEnabled = false;

		StartCoroutine(GetRating());
	}

	/// <summary>
	/// Each call hides the old rows before sending. A button click stops a call still waiting, so
	/// only the latest request fills the list.
	/// </summary>
	IEnumerator GetRating()
	{
		UpButton.SetActive(false);
		DownButton.SetActive(false);

		ProgressBar.value = 0;
		for (int i = 0; i < _listItems.Count; i++)
		{
			_listItems[i].SetActive(false);

		}
		Hashtable formData = new Hashtable();
		formData.Add("action", "getRate");
		formData.Add("user_id", CurrentUser.UserID);

		// Asks for 50 entries starting at rank 1.
		formData.Add("from", 1);
		formData.Add("count", 50);

		
		formData.Add("type", (_currPeriod == Periods.Week) ? "score_week" : "score_month");

		// Friend ids are sent only in Friends mode, one comma-joined field per network, and empty
		// lists are left out.
		if (_currGroup == Groups.Friends)
		{
			if (CurrentUser.GameCenterFriends.Length > 0)
			{
				formData.Add("friends_gc", string.Join(",",CurrentUser.GameCenterFriends));
			}
			if (CurrentUser.GooglePlusFriends.Length > 0)
			{
				formData.Add("friends_gp", string.Join(",", CurrentUser.GooglePlusFriends));
			}
			if (CurrentUser.GooglePlayGamesFriends.Length > 0)
			{
				formData.Add("friends_pg", string.Join(",", CurrentUser.GooglePlayGamesFriends));
			}
			if (CurrentUser.OkFriends.Length > 0)
			{
				formData.Add("friends_ok", string.Join(",", CurrentUser.OkFriends));
			}
			if (CurrentUser.VkFriends.Length > 0)
			{
				formData.Add("friends_vk", string.Join(",", CurrentUser.VkFriends));
			}
			if (CurrentUser.FacebookFriends.Length > 0)
			{
				formData.Add("friends_fb", string.Join(",", CurrentUser.FacebookFriends));
			}
		}

		var sendOutput = "Send parameters:";
		var form = new WWWForm();
		// Every value is turned into a string for the form and is also added to a logged dump of
		// the request.
		foreach (DictionaryEntry kvp in formData)
		{
			sendOutput += "\n" + kvp.Key + ": " + kvp.Value;
			form.AddField(kvp.Key.ToString(), kvp.Value.ToString());
		}
		print(sendOutput);
		

		var www = new WWW(AppSettings.ServerUrl, form);
		yield return www;

		print("www " + www.text);
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError(www.error);
			// Only these two connection messages raise a dialog; other request errors are only
			// logged.
			if (www.error.IndexOf("Could not resolve host") > -1 || www.error.IndexOf("The Internet connection appears to be offline.") > -1)
			{
				MainController.Instance.ShowError("Ошибка соединения", "Проверьте настройки соединения");
			}

		}
		else
		{
			var data = (Hashtable) Utils.MiniJSON.jsonDecode(www.text);

			// The server marks a failure with error "1" and puts the message text in response.
			if (data["error"].ToString() == "1")
			{
					MainController.Instance.ShowError(data["response"].ToString());

			}
			else
			{
				var response = (Hashtable) data["response"];
				var users = (ArrayList) response["users"];
				print("users " + users.Count);
				for (var i = 0; i < users.Count; i++)
				{
					GameObject listItem = GetListItem();
					listItem.transform.parent = Container.transform;
					listItem.transform.localScale = Vector3.one;
					// Rows are stacked 54 units apart going down, so row 3 sits at y = -162.
					listItem.transform.localPosition = new Vector3(0, -54*i, 0);
					listItem.SetActive(true);

					var userData = (Hashtable) users[i];

					int rate = int.Parse(userData["rate"].ToString());
					// A missing first name is shown as the text "null".
					var userName = userData["first_name"] == null ? "null" : userData["first_name"].ToString();

				
					// Points are read from the same period key that was sent as the request type.
					int points = int.Parse(userData[(_currPeriod == Periods.Week) ? "score_week" : "score_month"].ToString());

					listItem.GetComponent<RatingListItem>().SetData(rate,userName,points);
				}

				// 396 units fit 7 rows (7 × 54 = 378), so 8 or more rows (432) make the list
				// scrollable.
				_isScrollable = users.Count*54 > 396;

				print("users.Count " + (_isScrollable));
				DragScrollView.enabled = _isScrollable;
				// The list starts at the top, so only the down arrow is shown at first.
				DownButton.SetActive(_isScrollable);
				Container.transform.localPosition = _startContainerPos;
			}
		}
	}

	private GameObject GetListItem()
	{
		for (var i = 0; i < _listItems.Count; i++)
		{
			var item = _listItems[i];
			// Reuses rows hidden at the start of GetRating; it adds a new row only when more than
			// the pooled count arrive.
			if (!item.activeInHierarchy) return item;
		}
		var go = (GameObject) Instantiate(ListItemPrefab);
		_listItems.Add(go);
		return go;
	}


	void OnClick(GameObject go)
	{
		if (go == MonthButton.gameObject)
		{
			MonthButton.IsEnabled = false;
			WeekButton.IsEnabled = true;
			_currPeriod = Periods.Month;
		}
		else if (go == WeekButton.gameObject)
		{
		    MonthButton.IsEnabled = true;
		    WeekButton.IsEnabled = false;
			_currPeriod = Periods.Week;
		}
		else if (go == FriendsButton.gameObject)
		{
			FriendsButton.IsEnabled = false;
			AllButton.IsEnabled = true;
			_currGroup = Groups.Friends;

		}
		else if (go == AllButton.gameObject)
		{
			FriendsButton.IsEnabled = true;
			AllButton.IsEnabled = false;
			_currGroup = Groups.All;
			
		}

		StopAllCoroutines();
		StartCoroutine(GetRating());
	}

	/// <summary>
	/// Only stores the period; the switch changes nothing, and neither the buttons nor the list are
	/// updated.
	/// </summary>
	void SetPeriod(Periods period)
	{
		switch (period)
		{
			case Periods.Month:
				break;
			case Periods.Week:
				break;
			default:
				break;
		}
		_currPeriod = period;
	}

	void SetGroup(Groups group)
	{
		switch (group)
		{
			case Groups.All:
				break;
			case Groups.Friends:
				break;
			default:
				break;
		}

		_currGroup = group;
	}

	void Update()
	{
	}
}
