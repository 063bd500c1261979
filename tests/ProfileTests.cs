/*
 * Simulates two launches by hand: Engine.Reset, clearing GameTrackerScript.gcInstance and pointing
 * Application.persistentDataPath at a temp folder stand for a fresh start, and then a GameTracker
 * is built and one frame is run. The first launch must write the default profile, and the second
 * must load the saved one. A second tracker added while one lives must leave the scene, with the
 * first kept. Parallel runs are switched off for the assembly because all tests share this static
 * engine and tracker state.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProfileTests
{
    // The profile is written on a first run, loaded on later runs, and one tracker lives on.
    [Fact]
    public void FirstRunWritesDefaultsLaterRunsLoadThemAndOneTrackerStays()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        Engine.Reset();
        GameTrackerScript.gcInstance = null;
        Application.persistentDataPath = folder;

        GameObject first = new GameObject("GameTracker");
        first.AddComponent<GameTrackerScript>();
        Engine.RunFrame(1f / 60);
        Assert.Contains("<fighterName>Joe</fighterName>", File.ReadAllText(Path.Combine(folder, "PlayerSave.xml")));

        GameTrackerScript.playerFighter.fighterName = "Ann";
        GameTrackerScript.playerFighter.numFightsWon = 7;
        GameTrackerScript.gcInstance.Save();
        // A blank profile replaces the saved values, so the checks below can only pass if the
        // profile is loaded from the file.
        GameTrackerScript.playerFighter = new FighterProfile();

        // A later run: a fresh tracker loads what was saved.
        Engine.Reset();
        GameTrackerScript.gcInstance = null;
        new GameObject("GameTracker").AddComponent<GameTrackerScript>();
        Engine.RunFrame(1f / 60);
        Assert.Equal("Ann", GameTrackerScript.playerFighter.fighterName);
        Assert.Equal(7, GameTrackerScript.playerFighter.numFightsWon);

        GameTrackerScript kept = GameTrackerScript.gcInstance;
        GameObject second = new GameObject("GameTracker");
        second.AddComponent<GameTrackerScript>();
        Assert.Same(kept, GameTrackerScript.gcInstance);
        Assert.Contains(kept.gameObject, Engine.objects);
        Assert.DoesNotContain(second, Engine.objects);
    }
}
