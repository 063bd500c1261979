using UnityEngine.UI;
using Xunit;

public class TrainingTests
{
    static void Punch(Host host, int times)
    {
        for (int i = 0; i < times; i++)
        {
            host.Do("click PunchBag");
        }
    }

    // Clicks before the countdown ends don't count, then 5 s of clicks raise the stat by the rounded
    // boost; the summary shows, training locks and is saved, and a locked training shows its panel.
    [Fact]
    public void TrainingSessionRaisesThePickedStatAndLocksTraining()
    {
        Host host = Game.Start();
        host.Do("click Training");
        host.Do("click Tutorial");
        Assert.True(Game.Shown("TutorialPanel"));
        host.Do("click Tutorial");
        Assert.False(Game.Shown("TutorialPanel"));
        Assert.False(Game.Shown("AvailabilityPanel"));

        host.Do("click Power");
        Assert.Equal("Ready...", Game.Get<Text>("Timer").text);
        Punch(host, 3);
        host.Do("wait 2");
        Assert.Equal("Go!", Game.Get<Text>("Timer").text);
        Punch(host, 3);
        host.Do("wait 1");
        Punch(host, 12);
        host.Do("wait 5");
        Assert.Equal("FINISH!", Game.Get<Text>("Timer").text);
        Assert.Equal("12 Punches Thrown", Game.Get<Text>("NumPunches").text);
        Assert.Equal("POW = +5", Game.Get<Text>("StatRaised").text);
        FighterProfile saved = Game.Saved();
        Assert.Equal(6f, saved.powerStat);
        Assert.False(saved.canTrain);

        host.Do("click Back");
        host.Do("click Training");
        Assert.True(Game.Shown("AvailabilityPanel"));
    }

    // Skill index 2 trains speed, and a stat ends at 100 at most.
    [Fact]
    public void SpeedTrainingEndsAt100()
    {
        Host host = Game.Start();
        GameTrackerScript.playerFighter.speedStat = 99;
        host.Do("click Training");
        host.Do("click Speed");
        host.Do("wait 3");
        Punch(host, 10);
        host.Do("wait 5");
        Assert.Equal("SPE = +4", Game.Get<Text>("StatRaised").text);
        Assert.Equal(100f, Game.Saved().speedStat);
        Assert.Equal(1f, Game.Saved().powerStat);
    }
}
