/*
 * Plays whole fights through the host with scripted clicks, taps and waits, then checks animator
 * states, which objects are active, the opponent's health bar and the saved profile. StartFight
 * sets stats on the static GameTrackerScript.playerFighter and seeds Random before the fight is
 * entered, so each test fixes its stats and its random draws. Several tests then step time in
 * small waits, or force the opponent's state, to hit a moment inside an animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    /// <summary>
    /// The profile is edited after Game.Start and before Fight is clicked, so the fight reads these
    /// values; the seed is set last, so the fight's random draws follow from it.
    /// </summary>
    static Host StartFight(int seed, float power = 1, int wins = 0)
    {
        Host host = Game.Start();
        GameTrackerScript.playerFighter.powerStat = power;
        GameTrackerScript.playerFighter.numFightsWon = wins;
        GameTrackerScript.playerFighter.canTrain = false;
        Random.InitState(seed);
        host.Do("click Fight");
        host.Do("click StartFight");
        return host;
    }

    static bool InState(string name, string state)
    {
        return Game.Get<Animator>(name).GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    static bool OpponentPunching()
    {
        return InState("Opponent", "EnemyPunchLeft") || InState("Opponent", "EnemyPunchRight");
    }

    /// <summary>
    /// Polls in 0.01 s steps for at most 6000 steps, which is 60 s of game time. If no punch comes
    /// it returns without failing, and the caller's later asserts fail instead.
    /// </summary>
    static void WaitForOpponentPunch(Host host)
    {
        for (int frame = 0; frame < 6000 && !OpponentPunching(); frame++)
        {
            host.Do("wait 0.01");
        }
    }

    // A fight won by punching and dodging is counted once, unlocks training and is saved.
    [Fact]
    public void FightWonByTapsIsCountedOnceAndSaved()
    {
        Host host = StartFight(3, 100);
        // The first 3 s are the countdown, when taps do nothing, as the countdown test checks.
        host.Do("wait 3");
        // Makes at most 60 * 120 = 7200 taps, and stops as soon as either end panel is active.
        for (int frame = 0; frame < 60 * 120 && !Game.Shown("VictoryPanel") && !Game.Shown("DefeatPanel"); frame++)
        {
            host.Do(OpponentPunching() && InState("Player", "PlayerIdle") ? "tap LeftDodgeNode" : "tap PunchNode");
        }
        Assert.True(Game.Shown("VictoryPanel"));
        host.Do("wait 1");
        FighterProfile saved = Game.Saved();
        // Fought and won are both 1, so the ending was counted once, and canTrain is true even
        // though StartFight set it false.
        Assert.Equal((1, 1, true), (saved.numFightsFought, saved.numFightsWon, saved.canTrain));
        Assert.Equal(0f, GameObject.Find("EnemyHealth").transform.localScale.x);
    }

    // Left alone, the fighter loses to the opponent's punches; the loss is counted once, and the
    // panel's button goes back to the menu.
    [Fact]
    public void FightLostToPunchesIsCountedOnceAndSaved()
    {
        Host host = StartFight(1);
        host.Do("wait 60");
        Assert.True(Game.Shown("DefeatPanel"));
        FighterProfile saved = Game.Saved();
        Assert.Equal((1, 0), (saved.numFightsFought, saved.numFightsWon));
        host.Do("click DefeatMenu");
        Assert.True(Game.Shown("Customise"));
    }

    [Fact]
    public void TapsDuringTheCountdownDoNothingThenPunchesAlternate()
    {
        // A tap at 1 s falls in the countdown: the player stays idle and the start panel is still
        // active. At 3 s the first punch is a left one, and the next, 1 s later, is a right one.
        Host host = StartFight(1);
        host.Do("wait 1");
        host.Do("tap PunchNode");
        Assert.True(InState("Player", "PlayerIdle"));
        Assert.True(Game.Shown("FightStartPanel"));
        host.Do("wait 2");
        host.Do("tap PunchNode");
        Assert.True(InState("Player", "PlayerPunchLeft"));
        host.Do("wait 1");
        host.Do("tap PunchNode");
        Assert.True(InState("Player", "PlayerPunchRight"));
    }

    // A dodge lets the opponent's punch pass and ends back on the idle node as before; a punch on an idle
    // fighter hides one HP icon.
    [Fact]
    public void DodgeAvoidsThePunchAndAHitHidesAnHPIcon()
    {
        Host host = StartFight(1);
        host.Do("wait 3");
        WaitForOpponentPunch(host);
        host.Do("tap LeftDodgeNode");
        Assert.Equal("OutfitDodge", Game.Get<SpriteRenderer>("Outfit").sprite.name);
        // Mid-dodge the outfit shows its dodge sprite, and the body's scale has a negative x,
        // which mirrors it.
        Assert.Equal(new Vector3(-0.8f, 0.75f, 1), GameObject.Find("PlayerBody").transform.localScale);
        host.Do("wait 1");
        Assert.True(Game.Shown("HP1") && Game.Shown("HP2") && Game.Shown("HP3"));
        Assert.Equal("Outfit", Game.Get<SpriteRenderer>("Outfit").sprite.name);
        Assert.Equal("PlayerBody", Game.Get<SpriteRenderer>("PlayerBody").sprite.name);
        Assert.Equal(new Vector3(0.5f, 0.5f, 1), GameObject.Find("Outfit").transform.localScale);
        Assert.Equal(GameObject.Find("IdleNode").transform.position, GameObject.Find("Player").transform.position);

        // The same dodge again, tapped as the last one's clip ends, plays with the dodge sprite.
        host.Do("tap LeftDodgeNode");
        // At 0.96 s after the tap the left dodge is still playing, so the next tap falls at the
        // end of its clip.
        host.Do("wait 0.96");
        Assert.True(InState("Player", "PlayerDodgeLeft"));
        host.Do("tap LeftDodgeNode");
        host.Do("wait 0.1");
        Assert.Equal("OutfitDodge", Game.Get<SpriteRenderer>("Outfit").sprite.name);

        WaitForOpponentPunch(host);
        host.Do("wait 1");
        Assert.False(Game.Shown("HP1"));
        Assert.True(Game.Shown("HP2") && Game.Shown("HP3"));
    }

    /// <summary>
    /// With seed 1, 5 wins give Easy and 6 give Medium. At 11 wins, seed 2 gives Medium and seed 3
    /// gives Hard, so at that count the seeded draw decides.
    /// </summary>
    [Theory]
    [InlineData(5, 1, BaseEnemyControlScript.EnemyDifficulty.Easy)]
    [InlineData(6, 1, BaseEnemyControlScript.EnemyDifficulty.Medium)]
    [InlineData(11, 2, BaseEnemyControlScript.EnemyDifficulty.Medium)]
    [InlineData(11, 3, BaseEnemyControlScript.EnemyDifficulty.Hard)]
    public void OpponentDifficultyFollowsWins(int wins, int seed, BaseEnemyControlScript.EnemyDifficulty difficulty)
    {
        StartFight(seed, 1, wins);
        Assert.Equal(difficulty, Game.Get<BaseEnemyControlScript>("Opponent").difficulty);
    }

    // A landed punch takes damage from the bar, a blocked one damage / defense, and a blocked punch never
    // finishes the opponent.
    [Fact]
    public void BlockedPunchesDoLessDamageAndNeverFinish()
    {
        Host host = StartFight(1);
        host.Do("wait 3");
        BaseEnemyControlScript opponent = Game.Get<BaseEnemyControlScript>("Opponent");
        Transform bar = GameObject.Find("EnemyHealth").transform;
        float landed = PunchWhile(host, opponent, BaseEnemyControlScript.EnemyState.Idle, bar);
        host.Do("wait 1.5");
        float blocked = PunchWhile(host, opponent, BaseEnemyControlScript.EnemyState.Blocking, bar);
        // A landed punch takes twice as much of the bar as a blocked one, checked to three decimal
        // places.
        Assert.Equal(2f, landed / blocked, 3);

        // Even with power 10000, a blocked punch leaves the bar above 0, and no victory panel
        // follows a second later.
        host = StartFight(1, 10000);
        host.Do("wait 3");
        opponent = Game.Get<BaseEnemyControlScript>("Opponent");
        PunchWhile(host, opponent, BaseEnemyControlScript.EnemyState.Blocking, GameObject.Find("EnemyHealth").transform);
        Assert.True(GameObject.Find("EnemyHealth").transform.localScale.x > 0);
        host.Do("wait 1");
        Assert.False(Game.Shown("VictoryPanel"));
    }

    // Punches with the opponent held in a state as the glove lands; returns how much of the bar it took.
    static float PunchWhile(Host host, BaseEnemyControlScript opponent, BaseEnemyControlScript.EnemyState state, Transform bar)
    {
        // The state is forced 0.4 s after the tap, over whatever state the opponent chose, and the
        // bar is read 0.2 s later; the return value is the drop in the bar's x scale.
        float before = bar.localScale.x;
        host.Do("tap PunchNode");
        host.Do("wait 0.4");
        opponent.enemyState = state;
        host.Do("wait 0.2");
        return before - bar.localScale.x;
    }

    [Fact]
    public void OpponentHeadAndColourAreRandom()
    {
        HashSet<string> looks = new HashSet<string>();
        for (int seed = 1; seed <= 3; seed++)
        {
            StartFight(seed);
            SpriteRenderer head = Game.Get<SpriteRenderer>("OpponentHead");
            Assert.StartsWith("Head", head.sprite.name);
            // Each look is the head sprite's name joined to the colour's text, so two seeds differ
            // if either part changes; the three seeds must give more than one look.
            looks.Add(head.sprite.name + head.color);
        }
        Assert.True(looks.Count > 1);
    }
}
