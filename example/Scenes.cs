/*
 * Register fills the engine's builder table so that build index 0 is the menu, 1 the fight and 2
 * training. The engine calls a builder at the end of a frame in which a load was asked for, after
 * destroying every object not kept. Each builder adds components and fills their fields at once;
 * their Start runs only in the next frame, so every field is set by then. Where one script's Start
 * must come before another's work, the builder creates that object first. The helpers at the end
 * make named children, labels, hidden panels, wired buttons, sources and sprites, and the host
 * finds objects by these names.
 */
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
    /// <summary>
    /// Must run before the first LoadScene, since RunFrame looks the index up in the table. A
    /// second call replaces the builders, as it assigns by index.
    /// </summary>
    public static void Register()
    {
        Engine.sceneBuilders[0] = Menu;
        Engine.sceneBuilders[1] = Fight;
        Engine.sceneBuilders[2] = Training;
    }

    static void Menu()
    {
        // The tracker comes first, so its Start loads the profile before the others read it.
        new GameObject("GameTracker").AddComponent<GameTrackerScript>();
        new GameObject("ScreenResolution").AddComponent<ScreenResolutionManager>();

        // Assigning straight after AddComponent is enough, because the builder runs at the end of
        // a frame and the script's Start comes in the following one.
        MainMenuScript menu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
        menu.bgmSource = Source("BGM", "MenuMusic", null);
        // Only the music is started here, so Show lists it as playing; the other sources stay
        // silent and are left out of the listing.
        menu.bgmSource.Play();
        menu.sfxSource = Source("SFX", "Click", null);
        menu.sfxSource2 = Source("SFX2", "Close", null);
        menu.bgmActive = Label("MusicOn", "Music on", null);
        menu.bgmInActive = Label("MusicOff", "Music off", null);
        // Music off and the two higher leagues start hidden, so one label of each set shows at
        // first.
        menu.bgmInActive.SetActive(false);
        menu.minorLeague = Label("MinorLeague", "Minor league", null);
        menu.majorLeague = Label("MajorLeague", "Major league", null);
        menu.majorLeague.SetActive(false);
        menu.worldLeague = Label("WorldLeague", "World league", null);
        menu.worldLeague.SetActive(false);

        // The fighter preview.
        GameObject head = new GameObject("Head");
        // The head renderer starts with no sprite, unlike the body's; its head list comes next.
        head.AddComponent<SpriteRenderer>();
        HeadSyncScript headSync = head.AddComponent<HeadSyncScript>();
        headSync.heads = Heads();
        headSync.sfxSource = menu.sfxSource;
        GameObject body = new GameObject("Body");
        body.AddComponent<SpriteRenderer>().sprite = new Sprite("Body");
        ObjectColourSyncScript colourSync = body.AddComponent<ObjectColourSyncScript>();
        colourSync.colours = new List<Color>();
        colourSync.sfxSource = menu.sfxSource;
        Label("FighterName", "", null).AddComponent<NameSyncScript>();

        // Panels come hidden from Panel, and their buttons are children, so none of them can be
        // found until the panel is shown.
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
        // The script sits on the panel itself, so while the panel is hidden the engine also gives
        // it no Update.
        StatsMenuScript stats = statsPanel.AddComponent<StatsMenuScript>();
        Set(stats, "nameDisplay", Label("StatsName", "", statsPanel).GetComponent<Text>());
        Set(stats, "fightsFoughtDisplay", Label("StatsFought", "", statsPanel).GetComponent<Text>());
        Set(stats, "fightsWonDisplay", Label("StatsWon", "", statsPanel).GetComponent<Text>());
        Set(stats, "powerDisplay", Label("StatsPower", "", statsPanel).GetComponent<Text>());
        Set(stats, "defenseDisplay", Label("StatsDefense", "", statsPanel).GetComponent<Text>());
        Set(stats, "speedDisplay", Label("StatsSpeed", "", statsPanel).GetComponent<Text>());
        InputField editField = Child("NameField", statsPanel).AddComponent<InputField>();
        // The listeners drop the text argument, since NameEdited and SetName take none; the host's
        // type command sets the text and invokes onEndEdit.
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

    static void Fight()
    {
        // The fight tracker comes first, so a tap in the frame the countdown ends already counts.
        FightTrackerScript tracker = new GameObject("FightTracker").AddComponent<FightTrackerScript>();
        // Camera.main finds the camera by this tag; without it the host cannot turn a tap target
        // into a screen point and answers that it can't tap.
        GameObject camera = new GameObject("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<TouchControls>();
        Node("LeftDodgeNode", -2, -3).AddComponent<DodgeNodeScript>().left = true;
        Node("RightDodgeNode", 2, -3).AddComponent<DodgeNodeScript>();
        Node("PunchNode", 0, 1).AddComponent<PunchNodeScript>();
        // The idle node has no collider, so the raycast never hits it; it only marks a position.
        GameObject idleNode = new GameObject("IdleNode");
        idleNode.tag = "IdleNode";
        idleNode.transform.position = new Vector3(0, -3);

        GameObject player = new GameObject("Player");
        GameObject enemy = new GameObject("Opponent");
        // Glove reads its fighter's position when it is called, so the opponent is moved before
        // its glove is made.
        enemy.transform.position = new Vector3(0, 3);
        // With the player at the origin, the gloves sit at (-0.5, 0.5) and (0.5, 0.5); the
        // opponent's at (0, 3.5).
        Collider2D leftGlove = Glove("LeftGlove", player, -0.5f);
        Collider2D rightGlove = Glove("RightGlove", player, 0.5f);
        Collider2D enemyGlove = Glove("EnemyGlove", enemy, 0);

        // Halfway through a punch clip the glove reaches the other fighter's trigger.
        player.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("PlayerIdle")
            .State("PunchLeft", "PlayerPunchLeft").State("PunchRight", "PlayerPunchRight")
            .State("DodgeLeft", "PlayerDodgeLeft").State("DodgeRight", "PlayerDodgeRight")
            .State("TakeDamage", "PlayerTakeDamage")
            .Event("PlayerPunchLeft", 0.5f, () => enemy.SendMessage("OnTriggerEnter2D", leftGlove))
            .Event("PlayerPunchRight", 0.5f, () => enemy.SendMessage("OnTriggerEnter2D", rightGlove));
        // The opponent has no dodge states, so a dodge trigger leaves its pending state as it was.
        // Both punch events send the same glove. After a punch trigger the clip time starts at 0
        // and gains 1/60 s each frame, so the event at 0.5 fires in about the 30th animator
        // update.
        enemy.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("EnemyIdle")
            .State("PunchLeft", "EnemyPunchLeft").State("PunchRight", "EnemyPunchRight")
            .State("TakeDamage", "EnemyTakeDamage")
            .Event("EnemyPunchLeft", 0.5f, () => player.SendMessage("OnTriggerEnter2D", enemyGlove))
            .Event("EnemyPunchRight", 0.5f, () => player.SendMessage("OnTriggerEnter2D", enemyGlove));

        PlayerMovementScript fighter = player.AddComponent<PlayerMovementScript>();
        // These children are at half scale, so Show prints their scale.
        Set(fighter, "outfitSpriteRend", SpriteFor("Outfit", player, 0.5f));
        Set(fighter, "bodySpriteRend", SpriteFor("PlayerBody", player, 0.5f));
        Set(fighter, "outfitDodgeSprite", new Sprite("OutfitDodge"));
        Set(fighter, "bodyDodgeSprite", new Sprite("PlayerBodyDodge"));
        fighter.blockedObj = Label("Blocked", "Blocked!", player);
        // The label's animator stays in New State until Block starts the Blocked clip; after that
        // clip's 1 s it falls back to New State.
        fighter.blockedObj.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("New State").State("Block", "Blocked");
        fighter.playerHP = new List<GameObject> { Label("HP1", "+", player), Label("HP2", "+", player), Label("HP3", "+", player) };
        fighter.punchHitSource = Source("PlayerHitSFX", "PunchHit", player);
        fighter.blockedSFX = Source("BlockedSFX", "Blocked", player);
        fighter.dodgeSource = Source("DodgeSFX", "Dodge", player);

        SpriteRenderer head = SpriteFor("OpponentHead", enemy, 1);
        head.gameObject.AddComponent<RandomizeHead>().heads = Heads();
        head.gameObject.AddComponent<RandomizeColourScript>().colours = new List<Color>();
        BaseEnemyControlScript opponent = enemy.AddComponent<BaseEnemyControlScript>();
        opponent.punchHitSource = Source("OpponentHitSFX", "PunchHit", enemy);
        opponent.blockHitSource = Source("OpponentBlockSFX", "Block", enemy);
        new GameObject("EnemyHealth").tag = "EnemyHealth";

        // The tracker gets its fighters here, after both exist and before its Start.
        tracker.player = player;
        tracker.enemy = enemy;
        tracker.fightStartSFX = Source("FightStartSFX", "Bell", null);
        // Made with Label rather than Panel, it begins active, as do the victory and defeat labels
        // below, which hold their menu buttons.
        tracker.fightStartPanel = Label("FightStartPanel", "Get ready...", null);

        // The menu script serves the pause panel and the way back.
        MainMenuScript menu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
        menu.bgmSource = Source("BGM", "FightMusic", null);
        menu.bgmSource.Play();
        menu.sfxSource = Source("SFX", "Click", null);
        // The pause panel is held as optionsPanel, so Pause and Resume both call OptionsPanel.
        menu.optionsPanel = Panel("PausePanel", "Paused");
        ButtonFor("Resume", menu.optionsPanel, menu.OptionsPanel);
        ButtonFor("PauseMenu", menu.optionsPanel, menu.BackToMenu);
        ButtonFor("Pause", null, menu.OptionsPanel);
        tracker.victoryPanel = Label("VictoryPanel", "Victory!", null);
        ButtonFor("VictoryMenu", tracker.victoryPanel, menu.BackToMenu);
        tracker.defeatPanel = Label("DefeatPanel", "Defeat", null);
        ButtonFor("DefeatMenu", tracker.defeatPanel, menu.BackToMenu);
    }

    static void Training()
    {
        TrainingModeScript training = new GameObject("TrainingMode").AddComponent<TrainingModeScript>();
        training.sfxSource = Source("TrainingSFX", "BagHit", null);
        training.skillSelectPanel = Label("SkillSelectPanel", "Pick a stat to train", null);
        // Stats are chosen by index: 0 power, 1 defense, 2 speed.
        ButtonFor("Power", training.skillSelectPanel, () => training.SetTraining(0));
        ButtonFor("Defense", training.skillSelectPanel, () => training.SetTraining(1));
        ButtonFor("Speed", training.skillSelectPanel, () => training.SetTraining(2));
        // The bag is a button whose object also gets an Image, and the script holds that Image;
        // clicking the bag calls Train.
        training.punchinBag = ButtonFor("PunchBag", null, training.Train).gameObject.AddComponent<Image>();
        training.timerDisplay = Label("Timer", "", Child("TimerPanel", null)).GetComponent<Text>();
        training.summaryPanel = Label("SummaryPanel", "Training done", null);
        training.numPunches = Label("NumPunches", "", training.summaryPanel).GetComponent<Text>();
        training.statRaisedSummary = Label("StatRaised", "", training.summaryPanel).GetComponent<Text>();
        training.availablitlityPanel = Label("AvailabilityPanel", "Training is available again after a fight", null);
        training.tutorialPanel = Panel("TutorialPanel", "Pick a stat, wait for Go, then click the bag as fast as you can for 5 s");
        ButtonFor("Tutorial", null, training.Tutorial);

        // The menu script serves the way back.
        MainMenuScript menu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
        ButtonFor("Back", null, menu.BackToMenu);
    }

    // The same blank head sprites serve the fighter and the opponent.
    static List<Sprite> Heads()
    {
        // Each call makes a new list of three new sprites; only their names match between the
        // scenes.
        return new List<Sprite> { new Sprite("Head0"), new Sprite("Head1"), new Sprite("Head2") };
    }

    // A tap target: tagged with its name, with a circle collider.
    static GameObject Node(string name, float x, float y)
    {
        GameObject node = new GameObject(name);
        node.tag = name;
        node.transform.position = new Vector3(x, y);
        // On an 800x600 screen with the camera at the origin and size 5, a unit is 60 pixels. The
        // left dodge node at (-2, -3) is at screen (280, 120), and this radius covers 60 pixels
        // around it.
        node.AddComponent<CircleCollider2D>().radius = 1f;
        return node;
    }

    static Collider2D Glove(string tag, GameObject fighter, float x)
    {
        GameObject glove = Child(tag, fighter);
        glove.tag = tag;
        // The position is worked out once, from the fighter's position at the time of the call.
        glove.transform.position = new Vector3(fighter.transform.position.x + x, fighter.transform.position.y + 0.5f);
        CircleCollider2D collider = glove.AddComponent<CircleCollider2D>();
        collider.radius = 0.2f;
        return collider;
    }

    static SpriteRenderer SpriteFor(string name, GameObject parent, float scale)
    {
        GameObject gameObject = Child(name, parent);
        gameObject.transform.localScale = new Vector3(scale, scale, 1);
        SpriteRenderer sprite = gameObject.AddComponent<SpriteRenderer>();
        sprite.sprite = new Sprite(name);
        return sprite;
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
        // Children take on this inactive state, so the panel's buttons are skipped by updates,
        // raycasts and the host's listing until the panel is activated.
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
        // GetField with these flags finds only non-public instance fields of the script's own
        // type. If the name matches none, it returns null and the call throws, stopping the scene
        // build.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
