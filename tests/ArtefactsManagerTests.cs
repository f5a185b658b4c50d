/*
 * Tests ArtefactsManager through GetArtefactSprite and the "GameGotArtefact" and "ChangeState"
 * messages, with CurrentGame.Distance set directly to choose the point in a run. Each manager gets
 * one sprite per ArtefactType, named after that type, so an offered sprite's name identifies its
 * type. One test saves prefs and calls Host.Reset to check that the collection persists. Another
 * runs the choice on a background thread with a timeout, so a choice that never returns fails the
 * test instead of hanging it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// One artefact offered per 1000 of distance, never the same twice in a row, never one already
/// collected; the collection is kept.
/// </summary>
public class ArtefactsManagerTests : TestBase
{
    /// <summary>
    /// These names build both the sprites and the expected collections.
    /// </summary>
    static readonly string[] AllTypes = Enum.GetNames(typeof(ArtefactType));

    [Fact]
    public void OnePerThousandNeverTheLastAgain()
    {
        ArtefactsManager manager = MakeManager();
        CurrentGame.Distance = 500;
        Assert.Null(manager.GetArtefactSprite());

        Sprite last = null;
        // For each of 60 thousands, a sprite is offered at 10 past the mark and differs from the
        // previous one. At 990 past, within the same thousand, nothing is offered.
        for (int k = 1; k <= 60; k++)
        {
            CurrentGame.Distance = k * 1000 + 10;
            Sprite offered = manager.GetArtefactSprite();
            Assert.NotNull(offered);
            Assert.NotSame(last, offered);
            CurrentGame.Distance = k * 1000 + 990;
            Assert.Null(manager.GetArtefactSprite());
            last = offered;
        }

        // A new run offers again from 1000.
        Messenger.Broadcast("ChangeState", PGameController.GameState.GameOver);
        CurrentGame.Distance = 1000;
        Assert.NotNull(manager.GetArtefactSprite());
    }

    [Fact]
    public void CollectionIsKeptAcrossLaunches()
    {
        CurrentUser.CollectedArtefacts = AllTypes.Where(t => t != "apple" && t != "book").ToArray();
        // Saving before Host.Reset lets the collection survive, as across a relaunch, so the new
        // manager must read it back.
        PlayerPrefs.Save();
        Host.Reset();
        ArtefactsManager manager = MakeManager();

        Messenger.Broadcast("GameGotArtefact", ArtefactType.apple);

        // The order is ignored and only the set of names counts. Apple joins the saved types,
        // leaving book as the only one uncollected.
        Assert.Equal(AllTypes.Where(t => t != "book").OrderBy(t => t), CurrentUser.CollectedArtefacts.OrderBy(t => t));
        CurrentGame.Distance = 1000;
        Assert.Equal("book", manager.GetArtefactSprite().name);
    }

    /// <summary>
    /// Only one artefact left, never offered yet: it is offered (the choice must not spin).
    /// </summary>
    [Fact]
    public void LastRemainingArtefactIsOffered()
    {
        ArtefactsManager manager = MakeManager();
        foreach (string type in AllTypes.Where(t => t != "slingshot"))
        {
            Messenger.Broadcast("GameGotArtefact", (ArtefactType)Enum.Parse(typeof(ArtefactType), type));
        }
        CurrentGame.Distance = 1000;

        Sprite offered = null;
        // As a background thread it cannot keep the test process alive.
        var choice = new Thread(() => offered = manager.GetArtefactSprite()) { IsBackground = true };
        choice.Start();
        // Returns false if the choice is still running after 3000 ms.
        bool done = choice.Join(3000);
        if (!done)
        {
            // Unstick the endless redraw so it does not outlive the test.
            typeof(ArtefactsManager).GetField("_availableArtefacts", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(manager, new List<string> { "watch" });
            choice.Join(3000);
        }

        Assert.True(done, "GetArtefactSprite redraws forever when the only artefact left is the initial 'last' one");
        Assert.Equal("slingshot", offered.name);
    }

    static ArtefactsManager MakeManager()
    {
        var manager = Make<ArtefactsManager>();
        // Sprite names equal type names, so an offered.name can be compared with a type.
        manager.ArtefactSprites = AllTypes.Select(t => new Sprite { name = t }).ToArray();
        return manager;
    }
}
