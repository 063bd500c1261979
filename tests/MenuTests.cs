/*
 * Drives the main menu through the host and checks what each click changes: active panels,
 * Time.timeScale, the music source, the league badge, the customised look, the stats page, the
 * screen setup and scene loads. Values are set straight on the static
 * GameTrackerScript.playerFighter and read back with Game.Saved, so a test shows which clicks
 * write the profile file. Each Game.Start gets a fresh temp folder, so no save carries over from
 * one test to the next.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    // The options panel pauses and mutes, panels open and close with a save, the fight panel,
    // the privacy link, and Quit saves and ends.
    [Fact]
    public void MenuPanelsPauseSaveAndQuit()
    {
        Host host = Game.Start();
        host.Do("click Options");
        Assert.True(Game.Shown("OptionsPanel"));
        // Opening Options stops time and silences BGM; a second click on the same button closes
        // the panel and sets both back to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, Game.Get<AudioSource>("BGM").volume);
        host.Do("click Options");
        Assert.False(Game.Shown("OptionsPanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, Game.Get<AudioSource>("BGM").volume);

        host.Do("click Stats");
        Assert.True(Game.Shown("StatsPanel"));
        // The profile is changed while the panel is open, so the save that reads 3 can only come
        // from closing the panel.
        GameTrackerScript.playerFighter.numFightsWon = 3;
        host.Do("click Stats");
        Assert.False(Game.Shown("StatsPanel"));
        Assert.Equal(3, Game.Saved().numFightsWon);

        Assert.Equal("", host.Do("click Fight"));
        Assert.True(Game.Shown("StartFight"));

        // Console output is captured only around the Privacy click, and the console is restored
        // before the assert, so later output goes back to the console.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        host.Do("click Privacy");
        Console.SetOut(console);
        Assert.Contains("privacy-policy", printed.ToString());

        // A change made just before Quit is in the file afterwards, which shows that quitting
        // saves.
        GameTrackerScript.playerFighter.numFightsWon = 4;
        host.Do("click Quit");
        Assert.True(Application.quitRequested);
        Assert.Equal(4, Game.Saved().numFightsWon);
    }

    /// <summary>
    /// The rows mark the bounds: 4 wins is Minor, 5 to 9 is Major and 10 is World, and only the
    /// matching badge is active.
    /// </summary>
    [Theory]
    [InlineData(4, "MinorLeague")]
    [InlineData(5, "MajorLeague")]
    [InlineData(9, "MajorLeague")]
    [InlineData(10, "WorldLeague")]
    public void LeagueBadgeFollowsWins(int wins, string badge)
    {
        Host host = Game.Start();
        GameTrackerScript.playerFighter.numFightsWon = wins;
        host.Do("click Stats");
        foreach (string league in new[] { "MinorLeague", "MajorLeague", "WorldLeague" })
        {
            Assert.Equal(league == badge, Game.Shown(league));
        }
    }

    [Fact]
    public void MusicTogglesOffAndOn()
    {
        Host host = Game.Start();
        Assert.True(Game.Get<AudioSource>("BGM").isPlaying);
        host.Do("click Music");
        Assert.False(Game.Get<AudioSource>("BGM").isPlaying);
        Assert.True(Game.Shown("MusicOff") && !Game.Shown("MusicOn"));
        host.Do("click Music");
        Assert.True(Game.Get<AudioSource>("BGM").isPlaying);
        Assert.True(Game.Shown("MusicOn") && !Game.Shown("MusicOff"));
    }

    [Fact]
    public void ResetPutsTheDefaultsBackAndSaves()
    {
        // Three fields are changed first, so the saved file shows that Reset itself wrote the
        // defaults: name Joe, power 1 and canTrain true.
        Host host = Game.Start();
        GameTrackerScript.playerFighter.fighterName = "Ann";
        GameTrackerScript.playerFighter.powerStat = 40;
        GameTrackerScript.playerFighter.canTrain = false;
        host.Do("click Reset");
        Assert.True(Game.Shown("ResetPanel"));
        FighterProfile saved = Game.Saved();
        Assert.Equal("Joe", saved.fighterName);
        Assert.Equal(1f, saved.powerStat);
        Assert.True(saved.canTrain);
    }

    // Head and colour cycle both ways and wrap, and closing the panel saves them.
    [Fact]
    public void CustomiseCyclesAndWrapsHeadAndColour()
    {
        Host host = Game.Start();
        Assert.Equal("Joe", Game.Get<Text>("FighterName").text);
        Assert.Equal("Head0", Game.Get<SpriteRenderer>("Head").sprite.name);
        host.Do("click Customise");
        // Prev from Head0 wraps to Head2, so there are three heads. After Prev, Next, Next the
        // head index goes 0 → 2 → 0 → 1.
        host.Do("click HeadPrev");
        Assert.Equal("Head2", Game.Get<SpriteRenderer>("Head").sprite.name);
        host.Do("click HeadNext");
        Assert.Equal("Head0", Game.Get<SpriteRenderer>("Head").sprite.name);
        host.Do("click HeadNext");
        Assert.Equal("Head1", Game.Get<SpriteRenderer>("Head").sprite.name);

        // The colour moves the same way: Prev wraps to the last colour, and Prev, Next, Next from
        // index 0 ends on index 1, the grey (0.5, 0.5, 0.5).
        host.Do("click ColourPrev");
        Assert.Equal(new Color(0.9056604f, 0.8679861f, 0.4400143f), Game.Get<SpriteRenderer>("Body").color);
        host.Do("click ColourNext");
        host.Do("click ColourNext");
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Game.Get<SpriteRenderer>("Body").color);

        host.Do("click Customise");
        Assert.Equal(1, Game.Saved().headIndex);
        Assert.Equal(1, Game.Saved().colourIndex);
    }

    // The stats show, and the name is kept only after it was changed.
    [Fact]
    public void StatsShowAndTheNameIsKeptOnlyAfterAChange()
    {
        Host host = Game.Start();
        host.Do("click Stats");
        string[] shown = { "StatsName", "StatsFought", "StatsWon", "StatsPower", "StatsDefense", "StatsSpeed" };
        Assert.Equal(new[] { "Joe", "0", "0", "1", "1", "1" }, Array.ConvertAll(shown, name => Game.Get<Text>(name).text));

        // Edit opens and then closes the name field; closing it untouched keeps Joe.
        host.Do("click Edit");
        host.Do("click Edit");
        Assert.Equal("Joe", GameTrackerScript.playerFighter.fighterName);

        // Typing Bob and closing the field shows the new name and hides NameField; closing Stats
        // then writes the name to the file.
        host.Do("click Edit");
        host.Do("type NameField Bob");
        host.Do("click Edit");
        Assert.Equal("Bob", Game.Get<Text>("StatsName").text);
        Assert.False(Game.Shown("NameField"));
        host.Do("click Stats");
        Assert.Equal("Bob", Game.Saved().fighterName);
    }

    [Fact]
    public void StartsInPortraitFullScreen()
    {
        Game.Start();
        Assert.Equal((1080, 1920, true), (Screen.width, Screen.height, Screen.fullScreen));
    }

    // The fight and training scenes load, and the way back loads the menu with time running and
    // still one tracker.
    [Fact]
    public void ScenesLoadAndTheWayBackRestartsTime()
    {
        // Pause stops time, and the pause menu's button sets it back to 1 on the way to the menu.
        Host host = Game.Start();
        GameTrackerScript tracker = GameTrackerScript.gcInstance;
        host.Do("click Fight");
        host.Do("click StartFight");
        Assert.True(Game.Shown("FightStartPanel"));
        host.Do("click Pause");
        Assert.Equal(0f, Time.timeScale);
        host.Do("click PauseMenu");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Game.Shown("Customise"));

        host.Do("click Training");
        Assert.True(Game.Shown("SkillSelectPanel"));
        host.Do("click Back");
        Assert.True(Game.Shown("Customise"));
        // After the scene changes the same tracker instance is still set, and exactly one object
        // in the scene carries a GameTrackerScript.
        Assert.Same(tracker, GameTrackerScript.gcInstance);
        Assert.Single(Engine.objects, o => o.GetComponent<GameTrackerScript>() != null);
    }
}
