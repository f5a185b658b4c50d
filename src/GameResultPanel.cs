/*
 * Fills the result labels from CurrentGame and CurrentUser each time the panel is enabled,
 * skipping any label left unassigned.
 */
using UnityEngine;

public class GameResultPanel : MonoBehaviour
{
    public UILabel DistanceLabel;
    public UILabel CrystalsLabel;
    public UILabel MultiplierLabel;
    public UILabel ScoreLabel;

    private void OnEnable()
    {
        if (DistanceLabel != null)
        {
            var value = Mathf.FloorToInt(CurrentGame.Distance);
            // Values above 1000 are written with spaced digit groups, for example 1234567 as "1
            // 234 567".
            DistanceLabel.text = value.ToString(value > 1000 ? "### ### ###" : string.Empty);
        }
        if (CrystalsLabel != null)
        {
            CrystalsLabel.text = CurrentGame.CrystalsCollected.ToString(CurrentGame.CrystalsCollected > 1000 ? "### ### ###" : string.Empty);
        }
        if (MultiplierLabel != null)
        {
            // The multiplier is floored, so 3.7 shows as "x 3".
            MultiplierLabel.text = "x " + Mathf.FloorToInt(CurrentUser.Multiplier);
        }
        if (ScoreLabel != null)
        {
            ScoreLabel.text = CurrentGame.Score.ToString(CurrentGame.Score > 1000 ? "### ### ###" : string.Empty);
        }
    }
}
