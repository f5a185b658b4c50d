/*
 * Checks the run's score and continue price in CurrentGame. It also checks, in CurrentUser, the
 * crystal purchases and the day, week, month and best scores that CommitScore keeps. Period
 * changes are simulated through the stored PlayerPrefs period numbers, and Scores gathers the four
 * values in that order.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The run's score and continue price, and the player's purchases and period scores.
/// </summary>
public class ScoreTests : TestBase
{
    /// <summary>
    /// Score is (distance + crystals) × multiplier, rounded down: (1200 + 30) × 1.5 = 1845, and
    /// (100.5 + 3) × 2.25 = 232.875 gives 232.
    /// </summary>
    [Theory]
    [InlineData(1200f, 30, 1.5f, 1845)]
    [InlineData(999.9f, 0, 1f, 999)]
    [InlineData(100.5f, 3, 2.25f, 232)]
    public void ScoreIsDistancePlusCrystalsTimesMultiplier(float distance, int crystals, float multiplier, int score)
    {
        CurrentGame.Distance = distance;
        CurrentGame.CrystalsCollected = crystals;
        // The multiplier is set only when it differs from 1, so the 999 case relies on the default
        // being 1.
        if (multiplier != 1f)
        {
            CurrentUser.Multiplier = multiplier;
        }

        Assert.Equal(score, CurrentGame.Score);
    }

    /// <summary>
    /// The price is 250 plus 250 per full 1000 of distance: 2300 gives 250 + 2 × 250 = 750, and
    /// 999.9 still gives 250.
    /// </summary>
    [Theory]
    [InlineData(0f, 250)]
    [InlineData(999.9f, 250)]
    [InlineData(1000f, 500)]
    [InlineData(2300f, 750)]
    [InlineData(10000f, 2750)]
    public void ContinuePriceAdds250PerFull1000(float distance, int price)
    {
        CurrentGame.Distance = distance;

        Assert.Equal(price, CurrentGame.ContinuePrice);
    }

    [Fact]
    public void PurchaseSpendsCrystalsDownToZero()
    {
        var spent = Count(PlayerActions.SpentCrystals);
        CurrentUser.AddCrystals(1000);

        // Spending exactly all the crystals is allowed. Each purchase adds to CrystalsSpent and
        // raises one SpentCrystals action.
        Assert.True(CurrentUser.GetCrystalsForPurchase(750));
        Assert.True(CurrentUser.GetCrystalsForPurchase(250));

        Assert.Equal(0, CurrentUser.CrystalsCollected);
        Assert.Equal(1000, CurrentUser.CrystalsSpent);
        Assert.Equal(2, spent());
        Host.Reset();
        Assert.Equal(0, CurrentUser.CrystalsCollected);
    }

    [Fact]
    public void PurchaseWithoutEnoughCrystalsChangesNothing()
    {
        var spent = Count(PlayerActions.SpentCrystals);
        CurrentUser.AddCrystals(100);

        // Asking for 101 with only 100 fails, and leaves both totals and the action count
        // untouched.
        Assert.False(CurrentUser.GetCrystalsForPurchase(101));

        Assert.Equal(100, CurrentUser.CrystalsCollected);
        Assert.Equal(0, CurrentUser.CrystalsSpent);
        Assert.Equal(0, spent());
    }

    [Fact]
    public void CommitScoreKeepsTheBestOfEachPeriod()
    {
        CurrentUser.CommitScore(500);
        // A lower score replaces none of the four.
        CurrentUser.CommitScore(300);
        Assert.Equal(new[] { 500, 500, 500, 500 }, Scores());

        CurrentUser.CommitScore(800);
        // The 800 is still read after Host.Reset, so the test expects committed scores to persist
        // through it.
        Host.Reset();
        Assert.Equal(new[] { 800, 800, 800, 800 }, Scores());
    }

    /// <summary>
    /// The date cannot be moved, so the stored period number is made stale instead, as when the
    /// last game was in another day, week, month or year.
    /// </summary>
    [Theory]
    [InlineData("last_day_of_year_num", 0, 900, 900)]
    [InlineData("last_week_num", 0, 0, 900)]
    [InlineData("last_month_num", 0, 0, 0)]
    [InlineData("last_game_year", 0, 0, 0)]
    public void NewPeriodClearsItsScoreAndTheShorterOnes(string periodKey, int day, int week, int month)
    {
        CurrentUser.CommitScore(900);
        // Lowering the stored number by one makes it differ from the current period. For
        // last_week_num the result is {0, 0, 900, 900}, and after 200 is committed it becomes
        // {200, 200, 900, 900}. In every case the best score stays 900.
        PlayerPrefs.SetInt(periodKey, PlayerPrefs.GetInt(periodKey, 0) - 1);

        Assert.Equal(new[] { day, week, month, 900 }, Scores());

        CurrentUser.CommitScore(200);
        Assert.Equal(new[] { 200, week == 0 ? 200 : week, month == 0 ? 200 : month, 900 }, Scores());
    }

    static int[] Scores()
    {
        return new[] { CurrentUser.ScoreDay, CurrentUser.ScoreWeek, CurrentUser.ScoreMonth, CurrentUser.ScoreBest };
    }
}
