using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scene data Unity would load: each builder makes a scene's objects with the game's own scripts
/// and wires its buttons. Sprites and clips are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.sceneBuilders[0] = Menu;
    }

    static void Menu()
    {
        // The tracker comes first, so its Start loads the profile before the others read it.
        new GameObject("GameTracker").AddComponent<GameTrackerScript>();
        new GameObject("ScreenResolution").AddComponent<ScreenResolutionManager>();

        MainMenuScript menu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
        menu.bgmSource = Source("BGM", "MenuMusic", null);
        menu.bgmSource.Play();
        menu.sfxSource = Source("SFX", "Click", null);
        menu.sfxSource2 = Source("SFX2", "Close", null);
        menu.bgmActive = Label("MusicOn", "Music on", null);
        menu.bgmInActive = Label("MusicOff", "Music off", null);
        menu.bgmInActive.SetActive(false);
        menu.minorLeague = Label("MinorLeague", "Minor league", null);
        menu.majorLeague = Label("MajorLeague", "Major league", null);
        menu.majorLeague.SetActive(false);
        menu.worldLeague = Label("WorldLeague", "World league", null);
        menu.worldLeague.SetActive(false);

        // The fighter preview.
        GameObject head = new GameObject("Head");
        head.AddComponent<SpriteRenderer>();
        HeadSyncScript headSync = head.AddComponent<HeadSyncScript>();
        headSync.heads = new List<Sprite> { new Sprite("Head0"), new Sprite("Head1"), new Sprite("Head2") };
        headSync.sfxSource = menu.sfxSource;
        GameObject body = new GameObject("Body");
        body.AddComponent<SpriteRenderer>().sprite = new Sprite("Body");
        ObjectColourSyncScript colourSync = body.AddComponent<ObjectColourSyncScript>();
        colourSync.colours = new List<Color>();
        colourSync.sfxSource = menu.sfxSource;
        Label("FighterName", "", null).AddComponent<NameSyncScript>();

        menu.optionsPanel = Panel("OptionsPanel", "Paused");
        menu.fightPanel = Panel("FightPanel", "Fight 1");
        ButtonFor("StartFight", menu.fightPanel, () => menu.StartFight(1));
        GameObject customisePanel = Panel("CustomisePanel", "Customise your fighter");
        ButtonFor("HeadNext", customisePanel, headSync.IncrementHeadIndex);
        ButtonFor("HeadPrev", customisePanel, headSync.DecrementHeadIndex);
        ButtonFor("ColourNext", customisePanel, colourSync.IncrementColourIndex);
        ButtonFor("ColourPrev", customisePanel, colourSync.DecrementColourIndex);
        GameObject resetPanel = Panel("ResetPanel", "Fighter reset");
        ButtonFor("ResetOK", resetPanel, () => menu.OpenPanel(resetPanel));

        // The stats panel; its script starts when the panel is first opened.
        GameObject statsPanel = Panel("StatsPanel", "Stats");
        StatsMenuScript stats = statsPanel.AddComponent<StatsMenuScript>();
        Set(stats, "nameDisplay", Label("StatsName", "", statsPanel).GetComponent<Text>());
        Set(stats, "fightsFoughtDisplay", Label("StatsFought", "", statsPanel).GetComponent<Text>());
        Set(stats, "fightsWonDisplay", Label("StatsWon", "", statsPanel).GetComponent<Text>());
        Set(stats, "powerDisplay", Label("StatsPower", "", statsPanel).GetComponent<Text>());
        Set(stats, "defenseDisplay", Label("StatsDefense", "", statsPanel).GetComponent<Text>());
        Set(stats, "speedDisplay", Label("StatsSpeed", "", statsPanel).GetComponent<Text>());
        GameObject nameField = new GameObject("NameField");
        nameField.transform.parent = statsPanel.transform;
        InputField editField = nameField.AddComponent<InputField>();
        editField.onValueChanged.AddListener(text => stats.NameEdited());
        editField.onEndEdit.AddListener(text => stats.SetName());
        Set(stats, "editField", editField);
        ButtonFor("Edit", statsPanel, stats.EditName);

        ButtonFor("Options", null, menu.OptionsPanel);
        ButtonFor("Fight", null, menu.FightSelect);
        ButtonFor("Training", null, menu.Training);
        ButtonFor("Customise", null, () => menu.OpenPanel(customisePanel));
        ButtonFor("Stats", null, () => menu.OpenPanel(statsPanel));
        ButtonFor("Music", null, () => menu.BGMToggle(menu.bgmSource));
        ButtonFor("Reset", null, () => menu.ResetFighter(resetPanel));
        ButtonFor("Privacy", null, menu.ViewPrivacyPolicy);
        ButtonFor("Quit", null, menu.QuitGame);
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    static GameObject Label(string name, string text, GameObject parent)
    {
        GameObject gameObject = Child(name, parent);
        gameObject.AddComponent<Text>().text = text;
        return gameObject;
    }

    // A panel starts hidden.
    static GameObject Panel(string name, string text)
    {
        GameObject panel = Label(name, text, null);
        panel.SetActive(false);
        return panel;
    }

    static Button ButtonFor(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Child(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static AudioSource Source(string name, string clip, GameObject parent)
    {
        AudioSource source = Child(name, parent).AddComponent<AudioSource>();
        source.clip = new AudioClip(clip);
        return source;
    }

    // Sets a [SerializeField] private field, as Unity does when it loads a scene.
    static void Set(object script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
