/*
 * Drives AmuletManager through Messenger broadcasts ("GameGotAmulet" grants an effect,
 * "ChangeState" switches the game state) and host time steps, and records every
 * "AmuletEffectExpired" broadcast in a list to see when and in what order effects end. xUnit
 * builds a new instance for each test, so every test gets its own manager and listener, and starts
 * in the Run state. Elapsed time is compared with the share from GetAmuletTimeCoef: pausing must
 * freeze it, each shop level must lengthen it, and a used keeper or game over must end effects at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Amulet effects: time share, duration by shop level, expiry, and the shop price of a level.
/// </summary>
public class AmuletManagerTests : TestBase
{
    AmuletManager _manager;
    List<AmuletType> _expired;

    public AmuletManagerTests()
    {
        _manager = Make<AmuletManager>();
        _expired = Listen<AmuletType>("AmuletEffectExpired");
        State(PGameController.GameState.Run);
    }

    [Fact]
    public void TimeCoefIsTheElapsedShareWhileRunning()
    {
        Messenger.Broadcast("GameGotAmulet", AmuletType.Magnet);
        Host.StepSeconds(1f);
        float oneSecond = _manager.GetAmuletTimeCoef(AmuletType.Magnet);
        // After one second the share is 1/duration, so this range accepts effects lasting from 2
        // to 100 seconds.
        Assert.InRange(oneSecond, 0.01f, 0.5f);

        // Paused, the time stands still.
        State(PGameController.GameState.RunPause);
        Host.StepSeconds(5f);
        Assert.Equal(oneSecond, _manager.GetAmuletTimeCoef(AmuletType.Magnet), 4);
        State(PGameController.GameState.Run);

        Host.StepSeconds(1f);
        // The five paused seconds must add nothing, so two running seconds give twice the
        // one-second share; only two decimals are compared.
        Assert.Equal(2 * oneSecond, _manager.GetAmuletTimeCoef(AmuletType.Magnet), 2);
        Assert.True(AmuletManager.IsMagnet);
        Assert.Empty(_expired);

        // It ends when the share reaches 1.
        float seconds = 2f + RunUntilExpired(AmuletType.Magnet);
        Assert.InRange(seconds, 1f / oneSecond - 0.15f, 1f / oneSecond + 0.15f);
        Assert.False(AmuletManager.IsMagnet);
        Assert.Equal(new[] { AmuletType.Magnet }, _expired);
    }

    [Fact]
    public void EffectGrowsTwoSecondsPerShopLevel()
    {
        Messenger.Broadcast("GameGotAmulet", AmuletType.Invincibility);
        float level0 = RunUntilExpired(AmuletType.Invincibility);
        CurrentUser.InvincibilityLevel = 3;
        Messenger.Broadcast("GameGotAmulet", AmuletType.Invincibility);
        Assert.True(AmuletManager.IsInvincibility);
        float level3 = RunUntilExpired(AmuletType.Invincibility);

        // Three shop levels at two seconds each give the six-second gap, with 0.2 seconds of slack
        // either way.
        Assert.InRange(level3 - level0, 5.8f, 6.2f);
    }

    [Fact]
    public void UsedKeeperAndGameOverEndEffects()
    {
        Messenger.Broadcast("GameGotAmulet", AmuletType.Keeper);
        Messenger.Broadcast("GameGotAmulet", AmuletType.Score2X);
        Assert.True(AmuletManager.IsKeeper);

        // Clearing the flag counts as using the keeper: its expiry must be broadcast at once,
        // while the other effect goes on.
        AmuletManager.IsKeeper = false;
        Assert.Equal(new[] { AmuletType.Keeper }, _expired);
        Assert.True(AmuletManager.IsScore2X);

        State(PGameController.GameState.GameOver);
        Assert.Equal(new[] { AmuletType.Keeper, AmuletType.Score2X }, _expired);
        Assert.False(AmuletManager.IsScore2X);
        // An effect that has ended reports a share of 1, the value at which it expires.
        Assert.Equal(1f, _manager.GetAmuletTimeCoef(AmuletType.Score2X));
    }

    [Fact]
    public void LevelCostGrowsWithTheLevel()
    {
        Assert.True(AmuletManager.GetAmuletLevelCost(1) > 0);
        // Prices must rise strictly from level 1 up to AppSettings.MaxAmuletLevel; level 0 is not
        // checked.
        for (int level = 2; level <= AppSettings.MaxAmuletLevel; level++)
        {
            Assert.True(AmuletManager.GetAmuletLevelCost(level) > AmuletManager.GetAmuletLevelCost(level - 1), "level " + level);
        }
    }

    static void State(PGameController.GameState state)
    {
        Messenger.Broadcast("ChangeState", state);
    }

    /// <summary>
    /// Seconds of running until the effect's expiry is broadcast.
    /// </summary>
    float RunUntilExpired(AmuletType type)
    {
        int before = _expired.Count;
        float start = Time.time;
        // The 120-second cap stops the loop if no expiry ever arrives; _expired[before] then
        // throws ArgumentOutOfRangeException and the test fails.
        while (_expired.Count == before && Time.time - start < 120f)
        {
            Host.Step();
        }
        Assert.Equal(type, _expired[before]);
        // Time.time is read before and after the loop, so only the steps taken here are counted.
        return Time.time - start;
    }
}
