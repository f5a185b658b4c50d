/*
 * When enabled in the "Game" scene, shows a random mission's description in the current language.
 */
using UnityEngine;

public class NextMissionBlock : MonoBehaviour {

	public UILabel NextMissionText;

	void OnEnable()
	{
		if (Application.loadedLevelName == "Game")
		{
			MissionData mission = Singleton<MissionsController>.Instance.GetRandomMission();
			NextMissionText.text = AppSettings.Language == SystemLanguage.Russian ? mission.DescriptionRU : mission.DescriptionEN;
		}
	}
}
