/*
 * Fills one leaderboard row with a numbered name and points, grouped by spaces above 1000.
 */
using UnityEngine;

public class RatingListItem : MonoBehaviour
{
	public UILabel Username;
	public UILabel Points;

	public void SetData(int position, string userName, int points)
	{
		// Position 3 with name Ann gives "3. Ann".
		Username.text = position + ". " + userName;
		// Up to 1000 the empty format prints the plain number; above it, the custom format splits
		// digits into space-separated groups of three.
		Points.text = points.ToString(points > 1000 ? "### ### ###" : string.Empty);

	}
}
