using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Missions from Data/missions: counts the player's jumps, crouches and crystals taken with the
/// magnet, completes the missions whose count is reached and pays their award in crystals.
/// Counters and completion are kept in PlayerPrefs.
/// </summary>
public class MissionsController : Singleton<MissionsController>
{
	public List<MissionData> Missions;

	void Awake()
	{
		Missions = new List<MissionData>();

		// Expects a JSON array of objects with the MissionData field names as keys.
		TextAsset ta = Resources.Load("Data/missions") as TextAsset;
		if (ta != null)
		{
			ArrayList missionsData = (ArrayList)Utils.MiniJSON.jsonDecode(ta.text);

			for (int i = 0; i < missionsData.Count; i++)
			{
				Hashtable row = (Hashtable)missionsData[i];
				MissionData mission = new MissionData()
				{
					ID = GetValue(row, "ID"),
					Name = GetValue(row, "Name"),
					DescriptionRU = GetValue(row, "DescriptionRU"),
					DescriptionEN = GetValue(row, "DescriptionEN"),
					ActionType = GetValue(row, "ActionType"),
					ActionValue1 = GetValue(row, "ActionValue1"),
					AwardValue = GetValue(row, "AwardValue"),
				};
				mission.IsComplete = PlayerPrefs.GetInt(GetCompleteKey(mission), 0) == 1;
				Missions.Add(mission);
			}
		}

		Messenger.AddListener(PlayerActions.Jump, OnJump);
		Messenger.AddListener(PlayerActions.Crouch, OnCrouch);
		Messenger.AddListener(PlayerActions.GotCrystalWithMagnet, OnGotCrystalWithMagnet);
	}

	void OnJump()
	{
		Count(MissionPrefs.jump_count, MissionTypes.jump);
	}

	void OnCrouch()
	{
		Count(MissionPrefs.crouch_count, MissionTypes.crouch);
	}

	void OnGotCrystalWithMagnet()
	{
		Count(MissionPrefs.crystals_collected_with_magnet, MissionTypes.collect_crystals_with_magnet);
	}

	/// <summary>
	/// Adds one to the counter, then completes every open mission of that type whose
	/// ActionValue1 the counter has reached.
	/// </summary>
	private void Count(MissionPrefs counter, string actionType)
	{
		int count = PlayerPrefs.GetInt(counter.ToString(), 0) + 1;
		PlayerPrefs.SetInt(counter.ToString(), count);

		for (int i = 0; i < Missions.Count; i++)
		{
			MissionData mission = Missions[i];
			if (!mission.IsComplete && mission.ActionType == actionType && count >= int.Parse(mission.ActionValue1))
			{
				mission.IsComplete = true;
				PlayerPrefs.SetInt(GetCompleteKey(mission), 1);
				CurrentUser.AddCrystals(int.Parse(mission.AwardValue));
				Messenger.Broadcast(AchievementEvent.Unlocked, mission);
			}
		}

		PlayerPrefs.Save();
	}

	/// <summary>
	/// A key missing from the row gives null.
	/// </summary>
	private static string GetValue(Hashtable row, string key)
	{
		return row.ContainsKey(key) ? row[key].ToString() : null;
	}

	private static string GetCompleteKey(MissionData mission)
	{
		return "mission_complete_" + mission.ID;
	}

	/// <summary>
	/// A random mission not yet complete; any mission once all are done.
	/// </summary>
	public MissionData GetRandomMission()
	{
		List<MissionData> open = Missions.FindAll(m => !m.IsComplete);
		if (open.Count == 0)
		{
			open = Missions;
		}

		return open[Random.Range(0, open.Count)];
	}
}
