/*
 * Checks number-dependent text: StringUtil.Ending and GameHud.Generate choose one of three word
 * forms from a number's last digits, and three UI components format numbers into their labels.
 * Each component gets its label and sprite fields filled before the call under test, because the
 * assertions read the text and enabled state those calls set.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Word forms after a number and the number formats the labels show.
/// </summary>
public class FormatTests : TestBase
{
    /// <summary>
    /// The cases fix the rule: a last digit of 1 gives the first form and 2 to 4 the second, except
    /// when the last two digits are 11 to 14, which take the third form like 0 and 5 to 9 do. The
    /// cases -1 and -12 show that negative numbers follow the same rule as their absolute values.
    /// </summary>
    [Theory]
    [InlineData(1, "one")]
    [InlineData(21, "one")]
    [InlineData(101, "one")]
    [InlineData(2, "few")]
    [InlineData(34, "few")]
    [InlineData(5, "many")]
    [InlineData(0, "many")]
    [InlineData(11, "many")]
    [InlineData(12, "many")]
    [InlineData(14, "many")]
    [InlineData(111, "many")]
    [InlineData(250, "many")]
    [InlineData(-1, "one")]
    [InlineData(-12, "many")]
    public void EndingPicksTheFormOfTheLastDigits(int num, string form)
    {
        Assert.Equal(form, StringUtil.Ending(num, "one", "few", "many"));
    }

    /// <summary>
    /// GameHud.Generate must give the same forms as Ending for positive numbers; zero and negatives
    /// are not checked here.
    /// </summary>
    [Theory]
    [InlineData(1, "one")]
    [InlineData(31, "one")]
    [InlineData(3, "few")]
    [InlineData(23, "few")]
    [InlineData(7, "many")]
    [InlineData(10, "many")]
    [InlineData(11, "many")]
    [InlineData(13, "many")]
    [InlineData(211, "many")]
    public void GeneratePicksTheFormOfTheLastDigits(int num, string form)
    {
        Assert.Equal(form, GameHud.Generate(num, "one", "few", "many"));
    }

    /// <summary>
    /// From 1000 up, the award is shown in thousands with a K and the remainder dropped, so 2500
    /// becomes "2K"; 999 is shown as it is.
    /// </summary>
    [Theory]
    [InlineData("500", "500", false)]
    [InlineData("999", "999", true)]
    [InlineData("1000", "1K", false)]
    [InlineData("2500", "2K", true)]
    [InlineData("15000", "15K", false)]
    public void MissionItemShowsThousandsAsK(string award, string shown, bool complete)
    {
        var item = Make<MissionItem>();
        item.AwardCountLabel = Make<UILabel>();
        item.DescriptionLabel = Make<UILabel>();
        item.NameLabel = Make<UILabel>();
        item.CompleteIcon = Make<UISprite>();
        item.NotCompleteIcon = Make<UISprite>();

        // The expected description is DescriptionEN, not DescriptionRU, under the test's default
        // settings.
        item.SetMissionData(new MissionData { Name = "Jumper", DescriptionEN = "Jump", DescriptionRU = "Прыгни", AwardValue = award, IsComplete = complete });

        Assert.Equal(shown, item.AwardCountLabel.text);
        Assert.Equal("Jump", item.DescriptionLabel.text);
        Assert.Equal(complete, item.CompleteIcon.enabled);
        Assert.Equal(!complete, item.NotCompleteIcon.enabled);
    }

    /// <summary>
    /// Points are grouped by spaces only from five digits up: 1000 stays "1000", but 12345 becomes
    /// "12 345".
    /// </summary>
    [Theory]
    [InlineData(3, 0, "0")]
    [InlineData(1, 1000, "1000")]
    [InlineData(2, 12345, "12 345")]
    [InlineData(10, 1234567, "1 234 567")]
    public void RatingListItemShowsRankAndGroupedPoints(int position, int points, string shown)
    {
        var item = Make<RatingListItem>();
        item.Username = Make<UILabel>();
        item.Points = Make<UILabel>();

        item.SetData(position, "Ann", points);

        Assert.Equal(position + ". Ann", item.Username.text);
        // Trim ignores any padding around the number; only the digits and the group spaces are
        // compared.
        Assert.Equal(shown, item.Points.text.Trim());
    }

    [Fact]
    public void GameResultPanelShowsTheRunGrouped()
    {
        CurrentGame.Distance = 12345.9f;
        CurrentGame.CrystalsCollected = 1500;
        CurrentUser.Multiplier = 2.5f;
        var go = new GameObject("results");
        // The panel starts inactive so that its labels can be assigned first; the assertions
        // expect SetActive(true) to fill them.
        go.SetActive(false);
        var panel = go.AddComponent<GameResultPanel>();
        panel.DistanceLabel = Make<UILabel>();
        panel.CrystalsLabel = Make<UILabel>();
        panel.MultiplierLabel = Make<UILabel>();
        panel.ScoreLabel = Make<UILabel>();

        go.SetActive(true);

        Assert.Equal("12 345", panel.DistanceLabel.text.Trim());
        Assert.Equal("1 500", panel.CrystalsLabel.text.Trim());
        // The 2.5 multiplier is shown without its fraction.
        Assert.Equal("x 2", panel.MultiplierLabel.text);
        // floor((12345.9 + 1500) * 2.5)
        Assert.Equal("34 614", panel.ScoreLabel.text.Trim());
    }
}
