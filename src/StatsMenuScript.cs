/*
 * Shows the player fighter's name, fight counts and stats from GameTrackerScript.playerFighter,
 * and lets the player rename it. Update redraws the name every frame and shows the input field
 * only while editable is set. The EditName and SetName methods copy the field's text into the
 * fighter only after NameEdited has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsMenuScript : MonoBehaviour
{
    [SerializeField] private Text nameDisplay;
    [SerializeField] private Text fightsFoughtDisplay;
    [SerializeField] private Text fightsWonDisplay;
    [SerializeField] private Text powerDisplay;
    [SerializeField] private Text defenseDisplay;
    [SerializeField] private Text speedDisplay;

    [SerializeField] private InputField editField;

    private bool editable;
    /// <summary>
    /// Set by NameEdited and cleared after each copy, so a later call does not copy the same text
    /// again.
    /// </summary>
    private bool safeToSet;        

    // Start is called before the first frame update
    void Start()
    {
        nameDisplay.text = GameTrackerScript.playerFighter.fighterName;
        fightsFoughtDisplay.text = GameTrackerScript.playerFighter.numFightsFought.ToString();
        fightsWonDisplay.text = GameTrackerScript.playerFighter.numFightsWon.ToString();

        powerDisplay.text = GameTrackerScript.playerFighter.powerStat.ToString();
        defenseDisplay.text = GameTrackerScript.playerFighter.defenseStat.ToString();
        speedDisplay.text = GameTrackerScript.playerFighter.speedStat.ToString();

        editable = false;
    }

    // Update is called once per frame
    void Update()
    {
        nameDisplay.text = GameTrackerScript.playerFighter.fighterName;
        editField.gameObject.SetActive(editable);
    }

    /// <summary>
    /// This acts as a toggle. The first call makes the field editable, and a later call copies any
    /// edited text and then hides the field. For example: EditName, then typing, then NameEdited,
    /// then EditName again stores the new name.
    /// </summary>
    public void EditName()
    {
        if (editable && safeToSet)
        {
            GameTrackerScript.playerFighter.fighterName = editField.text;
            safeToSet = false;
        }

        editable = !editable;
    }

    /// <summary>
    /// This copies the text like EditName but leaves the field open.
    /// </summary>
    public void SetName()
    {
        if (editable && safeToSet)
        {
            GameTrackerScript.playerFighter.fighterName = editField.text;
            safeToSet = false;
        }
    }

    public void NameEdited()
    {
        safeToSet = true;
    }
}
