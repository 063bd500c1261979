/*
 * Runs one timed training session that raises a single player stat by tapping a punching bag.
 * SetTraining picks the stat and starts a 3 second countdown. Update then calls StartTraining to
 * tint the bag and enable its Button, and runs a 5 second timer. Train adds 0.4 to the boost for
 * each tap. TrainingDone rounds the boost and adds it to the stat, which CheckStats caps at 100.
 * It then shows the summary, clears canTrain and saves through GameTrackerScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingModeScript : MonoBehaviour
{
    private GameTrackerScript gcInstance;

    public enum TrainingStat
    {
        Power,
        Defense,
        Speed
    }

    public TrainingStat trainingStat;

    public GameObject skillSelectPanel;
    public GameObject summaryPanel;
    public GameObject availablitlityPanel;
    public Image punchinBag;
    public Text timerDisplay;    
    public Text numPunches;
    public Text statRaisedSummary;    

    private bool trainingInProgress;
    /// <summary>
    /// Seconds left in the tapping phase; it starts at 5 and TrainingDone sets it back to 5.
    /// </summary>
    private float trainingTimer;

    private string stat;
    private float statBoost;
    private int punchCount;

    public GameObject tutorialPanel;

    public AudioSource sfxSource;

    /// <summary>
    /// Seconds before tapping starts: it shows "Ready..." above 1 and "Go!" from 1 down to 0.
    /// </summary>
    private float countDownTimer;

    // Start is called before the first frame update
    void Start()
    {
        // The panel is only shown or hidden here; nothing else in this class reads canTrain.
        if (!GameTrackerScript.playerFighter.canTrain)
        {
            availablitlityPanel.SetActive(true);
        }
        else
        {
            availablitlityPanel.SetActive(false);
        }

        gcInstance = GameTrackerScript.gcInstance;
        
        punchCount = 0;
        statBoost = 0f;

        trainingStat = TrainingStat.Power;

        trainingInProgress = false;
        trainingTimer = 5f;

        timerDisplay.transform.parent.gameObject.SetActive(false);
        punchinBag.gameObject.SetActive(false);
        summaryPanel.SetActive(false);

        countDownTimer = 3f;
    }

    // Update is called once per frame
    void Update()
    {
        if (trainingInProgress)
        {
            if(countDownTimer <= 0)
            {
                trainingTimer -= Time.deltaTime;
                // For example, 3.14159 seconds left is shown as 3.14.
                timerDisplay.text = System.Math.Round(trainingTimer,2).ToString();

                if (trainingTimer <= 0)
                {
                    TrainingDone();
                }
            }
            else
            {
                countDownTimer -= Time.deltaTime;

                if (countDownTimer > 1f)
                {
                    timerDisplay.text = "Ready...";
                }
                else if (countDownTimer > 0f)
                {
                    timerDisplay.text = "Go!";
                }
                else
                {
                    // This runs on the frame the countdown first drops to 0 or below. After that
                    // the first branch takes over, so StartTraining is called once per countdown.
                    StartTraining();
                }
            }
        }
    }

    /// <summary>
    /// 0 picks Power, 1 picks Defense and any other value picks Speed.
    /// </summary>
    public void SetTraining(int statIndex)
    {
        if (statIndex == 0)
        {
            trainingStat = TrainingStat.Power;
        }
        else if (statIndex == 1)
        {
            trainingStat = TrainingStat.Defense;
        }
        else
        {
            trainingStat = TrainingStat.Speed;
        }

        StartCountDown();
    }   

    public void StartCountDown()
    {
        trainingInProgress = true;
        // The bag's Button becomes interactable only in StartTraining, so taps during the
        // countdown do not register.
        punchinBag.gameObject.GetComponent<Button>().interactable = false;

        timerDisplay.transform.parent.gameObject.SetActive(true);
        skillSelectPanel.SetActive(false);
        punchinBag.gameObject.SetActive(true);
    }

    public void StartTraining()
    {
        punchinBag.gameObject.GetComponent<Button>().interactable = true;

        //based on stat selected, "tint" the punching bag
        switch (trainingStat)
        {
            case TrainingStat.Power:
                punchinBag.color = new Color(0.7921569f, 0.3490196f, 0.3620358f);
                break;
            case TrainingStat.Defense:
                punchinBag.color = new Color(0.3490196f, 0.7921569f, 0.4351336f);
                break;
            case TrainingStat.Speed:
                punchinBag.color = new Color(0.3490196f, 0.6773849f, 0.7921569f);
                break;
        }
    }

    //stops training loop and shows train summary window
    public void TrainingDone()
    {
        // For example, 12 taps add up to about 4.8, which rounds to 5 points.
        statBoost = Mathf.RoundToInt(statBoost);

        trainingTimer = 5f;
        trainingInProgress = false;
        punchinBag.gameObject.GetComponent<Button>().interactable = false;
        timerDisplay.text = "FINISH!";        

        //update playerfighter stat
        RaiseStat();

        summaryPanel.SetActive(true);

        numPunches.text = punchCount + " Punches Thrown";
        statRaisedSummary.text = stat + " = +" + statBoost;

        // This caps each stat at 100 after the raise, so a boost of 5 on a stat of 98 leaves it at
        // 100.
        CheckStats();

        // Saving after clearing canTrain makes the used training opportunity part of the saved
        // state.
        GameTrackerScript.playerFighter.canTrain = false;
        gcInstance.Save();
    }    
    public void Train()
    {
        sfxSource.Stop();
        sfxSource.PlayOneShot(sfxSource.clip);

        statBoost = statBoost + 0.4f;

        punchCount++;
    }
    /// <summary>
    /// This adds statBoost to the chosen stat and sets the short label shown in the summary.
    /// </summary>
    public void RaiseStat()
    {
        switch (trainingStat)
        {
            case TrainingStat.Power:
                GameTrackerScript.playerFighter.powerStat += statBoost;
                stat = "POW";
                break;
            case TrainingStat.Defense:
                GameTrackerScript.playerFighter.defenseStat += statBoost;
                stat = "DEF";
                break;
            case TrainingStat.Speed:
                GameTrackerScript.playerFighter.speedStat += statBoost;
                stat = "SPE";
                break;
        }
    }

    public void Tutorial()
    {
        if (tutorialPanel.activeInHierarchy)
        {
            tutorialPanel.SetActive(false);
        }
        else
        {
            tutorialPanel.SetActive(true);
        }
    }

    public void CheckStats()
    {
        if (GameTrackerScript.playerFighter.powerStat >= 100)
        {
            GameTrackerScript.playerFighter.powerStat = 100;
        }

        if (GameTrackerScript.playerFighter.defenseStat >= 100)
        {
            GameTrackerScript.playerFighter.defenseStat = 100;
        }

        if (GameTrackerScript.playerFighter.speedStat >= 100)
        {
            GameTrackerScript.playerFighter.speedStat = 100;
        }
    }
}
