/*
 * Checks that MissionsController turns broadcast actions into mission progress. The test counts
 * each action step by step and compares the unlocked events and the crystals paid at each count.
 * It then resets the host and makes a new controller to see that completion is kept and not paid
 * again. It also checks that GetRandomMission skips finished missions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Missions count the player's actions, complete at their count, pay once and stay done.
/// </summary>
public class MissionsControllerTests : TestBase
{
    [Theory]
    [InlineData("jump", "jump")]
    [InlineData("crouch", "crouch")]
    [InlineData("GotCrystalWithMagnet", "collect_crystals_with_magnet")]
    public void MissionCompletesAtItsCountAndPaysOnce(string action, string missionType)
    {
        var controller = Make<MissionsController>();
        List<MissionData> missions = controller.Missions.Where(m => m.ActionType == missionType).ToList();
        Assert.NotEmpty(missions);
        // The mission of this type with the smallest count. Its goal sets the length of the loop.
        MissionData first = missions.OrderBy(m => int.Parse(m.ActionValue1)).First();
        int goal = int.Parse(first.ActionValue1);
        var unlocked = Listen<MissionData>(AchievementEvent.Unlocked);

        // The loop runs one step past the goal to check that nothing more unlocks or pays.
        for (int count = 1; count <= goal + 1; count++)
        {
            Messenger.Broadcast(action);
            List<MissionData> reached = missions.Where(m => int.Parse(m.ActionValue1) <= count).ToList();
            // Missions unlock in the order of the filtered list. The crystals equal the sum of the
            // rewards reached so far.
            Assert.Equal(reached, unlocked);
            Assert.Equal(reached.Sum(m => int.Parse(m.AwardValue)), CurrentUser.CrystalsCollected);
            Assert.Equal(count >= goal, first.IsComplete);
        }

        // After a restart it is still done and pays nothing more.
        Host.Reset();
        controller = Make<MissionsController>();
        Assert.True(controller.Missions.Single(m => m.ID == first.ID).IsComplete);
        int crystals = CurrentUser.CrystalsCollected;
        Messenger.Broadcast(action);
        Assert.Equal(crystals, CurrentUser.CrystalsCollected);
    }

    [Fact]
    public void RandomMissionIsAnOpenOne()
    {
        var controller = Make<MissionsController>();
        for (int i = 0; i < 5; i++)
        {
            Messenger.Broadcast(PlayerActions.Jump);
        }
        List<MissionData> done = controller.Missions.Where(m => m.IsComplete).ToList();
        Assert.NotEmpty(done);

        for (int i = 0; i < 50; i++)
        {
            // Fifty draws make it unlikely that a finished mission is missed only by chance.
            Assert.DoesNotContain(controller.GetRandomMission(), done);
        }
    }
}
