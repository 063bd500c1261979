/*
 * Runs a single fight. A three-second countdown holds both fighters in Waiting, then sets them to
 * Idle and hides the start panel. After that it checks both fighters each frame, and on the first
 * death it shows the matching panel, updates the shared profile's fight counts and saves once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FightTrackerScript : MonoBehaviour
{
    private GameTrackerScript gcInstance;

    public GameObject player;

    public GameObject enemy;

    public GameObject victoryPanel;

    public GameObject defeatPanel;

    float fightStartTimer;
    public GameObject fightStartPanel;

    public AudioSource fightStartSFX;

    bool fightStarted;

    /// <summary>
    /// Guards the result block so that the counts and the save happen once per fight, even though
    /// the Dead state is seen every frame.
    /// </summary>
    bool doOnce;
    // Start is called before the first frame update
    void Start()
    {
        gcInstance = GameTrackerScript.gcInstance;
        fightStartPanel.SetActive(true);
        fightStarted = false;
        fightStartTimer = 3.0f;
        victoryPanel.SetActive(false);
        defeatPanel.SetActive(false);
        doOnce = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (fightStartTimer <= 0 && !fightStarted)
        {
            player.GetComponent<PlayerMovementScript>().fighterState = PlayerMovementScript.FighterState.Idle;
            enemy.GetComponent<BaseEnemyControlScript>().enemyState = BaseEnemyControlScript.EnemyState.Idle;
            fightStartSFX.PlayOneShot(fightStartSFX.clip);
            fightStartPanel.SetActive(false);
            fightStarted = true;
        }
        else if (!fightStarted)
        {
            // These states are forced on every frame of the countdown, overriding anything the
            // fighter scripts set.
            player.GetComponent<PlayerMovementScript>().fighterState = PlayerMovementScript.FighterState.Waiting;
            enemy.GetComponent<BaseEnemyControlScript>().enemyState = BaseEnemyControlScript.EnemyState.Waiting;
            fightStartTimer -= Time.deltaTime;
        }

        // Player death is checked first, so if both fighters are Dead on the same frame the fight
        // counts as a defeat.
        if (player.GetComponent<PlayerMovementScript>().fighterState == PlayerMovementScript.FighterState.Dead)
        {
            if (!doOnce)
            {
                fightStartSFX.PlayOneShot(fightStartSFX.clip);
                defeatPanel.SetActive(true);
                GameTrackerScript.playerFighter.numFightsFought += 1;
                GameTrackerScript.playerFighter.canTrain = true;
                doOnce = true;
                gcInstance.Save();
            }
        }
        else if (enemy.GetComponent<BaseEnemyControlScript>().enemyState == BaseEnemyControlScript.EnemyState.Dead)
        {
            if (!doOnce)
            {
                fightStartSFX.PlayOneShot(fightStartSFX.clip);
                victoryPanel.SetActive(true);
                GameTrackerScript.playerFighter.numFightsFought += 1;
                // The win count sets the enemy's difficulty in the next fight and the league badge
                // shown in the menu.
                GameTrackerScript.playerFighter.numFightsWon += 1;
                GameTrackerScript.playerFighter.canTrain = true;
                doOnce = true;
                gcInstance.Save();
            }
        }
    }
}
