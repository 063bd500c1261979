/*
 * Plain data for the player's fighter, written and read as XML through its public fields. The
 * parameterless constructor supplies the defaults and lets XmlSerializer create instances.
 */
using System.Xml.Serialization;
using UnityEngine;

public class FighterProfile 
{
    public string fighterName;

    public int numFightsWon;

    public int numFightsFought;

    public float powerStat;

    public float defenseStat;

    public float speedStat;

    public bool canTrain;

    public int headIndex;

    public int colourIndex;

    public FighterProfile()
    {
        fighterName = "Joe";
        numFightsWon = 0;
        powerStat = 1.0f;
        defenseStat = 1.0f;
        speedStat = 1.0f;
        canTrain = true;
        headIndex = 0;
        colourIndex = 0;
        numFightsFought = 0;
    }

    public void ChangePowerStat(int statChange)
    {
        // Adds the change with no limit, so a negative value lowers the stat.
        powerStat += statChange;
    }

    public void ChangeDefenseStat(int statChange)
    {
        defenseStat += statChange;
    }

    public void ChangeSpeedStat(int statChange)
    {
        speedStat += statChange;
    }

    public void ChangeHead(int index)
    {
        // Stores the index as given; the sync scripts use it to pick an entry from their lists.
        headIndex = index;
    }

    public void ChangeColour(int index)
    {
        colourIndex = index;
    }

    public void ChangeFightsFought(int fights)
    {
        numFightsFought += fights;
    }

    /// <summary>
    /// Uses the same defaults as the constructor; keep the two in step so a reset matches a fresh
    /// save.
    /// </summary>
    public void Reset()
    {
        fighterName = "Joe";
        numFightsWon = 0;
        powerStat = 1.0f;
        defenseStat = 1.0f;
        speedStat = 1.0f;
        canTrain = true;
        headIndex = 0;
        colourIndex = 0;
        numFightsFought = 0;
    }
}
