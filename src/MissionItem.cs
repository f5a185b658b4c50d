/*
 * Fills one mission row with its name, localized description, award amount and a complete or
 * not-complete icon.
 */
using UnityEngine;

public class MissionItem : MonoBehaviour 
{
	public UILabel AwardCountLabel;
	public UILabel DescriptionLabel;
	public UILabel NameLabel;
	public UISprite CompleteIcon;
	public UISprite NotCompleteIcon;
	
	public void SetMissionData(MissionData missionData)
	{
		NameLabel.text = missionData.Name;
		DescriptionLabel.text = AppSettings.Language == SystemLanguage.Russian ? missionData.DescriptionRU : missionData.DescriptionEN;
		// Awards of 1000 or more drop their last three digits, so 1500 shows as 1K; int.Parse
		// throws on non-numeric text.
		if(int.Parse(missionData.AwardValue) >= 1000)
		{
			AwardCountLabel.text = missionData.AwardValue.Substring(0, missionData.AwardValue.Length - 3) + "K";
		}
		else
		{
			AwardCountLabel.text = missionData.AwardValue;
		}
		
		CompleteIcon.enabled = missionData.IsComplete;
		NotCompleteIcon.enabled = !missionData.IsComplete;
	}
}
