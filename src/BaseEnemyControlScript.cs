/*
 * Drives one enemy boxer. Start picks a difficulty from the player's win count and rolls health,
 * defense and animation speed for it, and each frame Update runs that difficulty's AI routine. All
 * three routines share one state machine in enemyState: they fire Punch and Block at random
 * per-frame odds and wait on Animator states to return to Idle. Player glove triggers lower
 * currentHp, by full damage when Idle and by damage divided by defense when Blocking, and the
 * health bar's scale follows each change. Reaching zero sets Dead, which the fight tracker reads;
 * that tracker also forces Waiting and Idle from outside.
 */
using UnityEngine;

public class BaseEnemyControlScript : MonoBehaviour
{
    public enum EnemyDifficulty
    {
        Easy,
        Medium,
        Hard
    }

    public enum EnemyState
    {
        Idle,
        Blocking,
        Punching,
        Damaged,
        Dead,
        Waiting
    }

    float currentHp;
    float maxHp;

    /// <summary>
    /// Damage per unblocked glove hit, set in Start from the player's power stat.
    /// </summary>
    public float damageToTake;

    GameObject enemyHealthBar;

    Animator enemyAnim;

    public float enemySpeed;

    public bool blocking;

    /// <summary>
    /// Counts down the 0.5 second stun that starts when takenHit is set; while it runs, Punch does
    /// nothing.
    /// </summary>
    float hitStunTimer;

    bool takenHit;

    public EnemyDifficulty difficulty;

    float defense;

    public AudioSource punchHitSource;

    public AudioSource blockHitSource;

    public EnemyState enemyState;

    /// <summary>
    /// Used only by Hard: set after recovering from a hit so that the next Idle frame uses the
    /// counter odds.
    /// </summary>
    bool canBlock;

    // Start is called before the first frame update
    void Start()
    {
        // Sets the difficulty based on player fighter stats
        if (GameTrackerScript.playerFighter.numFightsWon > 5)
        {
            // More than 5 wins gives Medium, though the roll below can still override it with
            // Hard.
            difficulty = EnemyDifficulty.Medium;
        }
        else
        {
            difficulty = EnemyDifficulty.Easy;
        }

        // Int Random.Range excludes its upper bound, so it returns 1 to 4 and this is a
        // one-in-four chance; players with 5 or fewer wins never meet Hard.
        if (GameTrackerScript.playerFighter.numFightsWon > 10 && Random.Range(1, 5) == 2)
        {
            difficulty = EnemyDifficulty.Hard;
        }

        blocking = false;
        enemyState = EnemyState.Idle;

        enemyAnim = GetComponent<Animator>();
        // powerStat is a float, so the division keeps fractions: the default power of 1 gives 5 +
        // 0.1 = 5.1 damage.
        damageToTake = 5 + (GameTrackerScript.playerFighter.powerStat/10);
        hitStunTimer = 0.5f;

        takenHit = false;
        if (difficulty == EnemyDifficulty.Medium)
        {
            // Float Random.Range includes both ends, so Medium health lies anywhere from 250 to
            // 400, while Hard always takes 400.
            maxHp = Random.Range(250f, 400f);
            defense = 3.0f;
        }
        else if (difficulty == EnemyDifficulty.Hard)
        {
            maxHp = 400;
            defense = 4.0f;
        }
        else
        {
            maxHp = Random.Range(100f, 250f);
            defense = 2.0f;
        }
        currentHp = maxHp;

        // The scene needs an object tagged EnemyHealth, because UpdateHealthBar scales it
        // directly.
        enemyHealthBar = GameObject.FindGameObjectWithTag("EnemyHealth");
        UpdateHealthBar();


        // Set the enemy speed to a random value to make the game more unique each session
        enemySpeed = Random.Range(1.0f, 1.5f);

        if (difficulty == EnemyDifficulty.Hard)
        {
            enemySpeed = 1.4f;
        }
        // Animator speed scales every enemy clip, so a faster enemy also punches and recovers
        // sooner.
        enemyAnim.speed = enemySpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // No case handles Waiting, so the AI stays still during the start countdown.
        switch (difficulty)
        {
            case EnemyDifficulty.Easy:
                EasyEnemyAIProcess();
                break;
            case EnemyDifficulty.Medium:
                MediumEnemyAIProcess();
                break;
            case EnemyDifficulty.Hard:
                HardEnemyAIProcess();
                break;
        }

        // Stun only runs down after a hit; at zero the flag clears and the timer goes back to 0.5
        // for the next hit.
        if (takenHit)
        {
            hitStunTimer -= Time.deltaTime;
        }

        if (takenHit && hitStunTimer <= 0)
        {
            takenHit = false;
            hitStunTimer = 0.5f;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only Idle and Blocking take hits, so the enemy cannot be hit again while Damaged until
        // its hurt clip ends.
        if (enemyState == EnemyState.Idle)
        {
            if (other.gameObject.tag == "LeftGlove" || other.gameObject.tag == "RightGlove")
            {
                // Example on Easy with 5.1 damage: 120 health falls to 114.9, and the enemy enters
                // Damaged with hit stun.
                if (currentHp > 0)
                {
                    currentHp -= damageToTake;
                    punchHitSource.PlayOneShot(punchHitSource.clip);
                    enemyAnim.SetTrigger("TakeDamage");
                    takenHit = true;
                    enemyState = EnemyState.Damaged;
                    UpdateHealthBar();
                }
                if (currentHp <= 0)
                {
                    currentHp = 0;
                    UpdateHealthBar();
                }
            }
        }
        else if (enemyState == EnemyState.Blocking)
        {
            if (other.gameObject.tag == "LeftGlove" || other.gameObject.tag == "RightGlove")
            {
                if (currentHp > 0)
                {
                    // On Easy, a blocked hit takes 5.1 / 2 = 2.55.
                    currentHp -= damageToTake/defense;
                    blockHitSource.PlayOneShot(blockHitSource.clip);
                    UpdateHealthBar();
                }
                if (currentHp <= 0)
                {
                    // A blocked hit never kills, because health is held at 0.1; only an unblocked
                    // hit can make the check below true.
                    currentHp = 0.1f;
                    UpdateHealthBar();
                }
            }
        }

        if (currentHp <= 0)
        {
            enemyState = EnemyState.Dead;
        }
    }

    void UpdateHealthBar()
    {
        // A Vector3 built from two values leaves z at zero. x is the health fraction, so 60 of 120
        // draws the bar at half width.
        enemyHealthBar.transform.localScale = new Vector3(currentHp / maxHp, enemyHealthBar.transform.localScale.y);
    }

    void Punch()
    {
        if (!takenHit)
        {
            // Range(1,3) yields 1 or 2, so each side is chosen half the time.
            if (Random.Range(1,3) == 1)
            {
                enemyAnim.SetTrigger("PunchLeft");
            }
            else
            {
                enemyAnim.SetTrigger("PunchRight");
            }

            enemyState = EnemyState.Punching;
        }
    }

    void Block()
    {
        // Each call flips the guard, raising it on one call and lowering it on the next; the
        // Animator bool and enemyState follow the flag.
        blocking = !blocking;
        enemyAnim.SetBool("Blocking", blocking);

        if (blocking)
        {
            enemyState = EnemyState.Blocking;
        }
        else
        {
            enemyState = EnemyState.Idle;
        }
    }

    void EasyEnemyAIProcess()
    {
        switch (enemyState)
        {
            case EnemyState.Idle:
                // Easy: each Idle frame has a 1 in 200 chance to punch, otherwise 1 in 200 to
                // block, so action frequency depends on frame rate.
                if (Random.Range(0, 200) == 46)
                {
                    Punch();
                }
                else if (Random.Range(0, 200) == 36)
                {
                    Block();
                }
                break;
            case EnemyState.Blocking:
                if (Random.Range(0, 100) == 36)
                {
                    Block();
                }
                break;
            case EnemyState.Punching:
                AnimatorStateInfo stateInfo = enemyAnim.GetCurrentAnimatorStateInfo(0);
                // Punching ends only when the Animator is back in EnemyIdle, so punch clips must
                // transition there.
                if (stateInfo.IsName("EnemyIdle"))
                {
                    enemyState = EnemyState.Idle;
                }
                break;
            case EnemyState.Damaged:
                AnimatorStateInfo hurtStateInfo = enemyAnim.GetCurrentAnimatorStateInfo(0);
                if (hurtStateInfo.IsName("EnemyTakeDamage"))
                {
                    // Leave Damaged near the end of the hurt clip; a normalizedTime of 0.95 means
                    // 95 percent through one play.
                    if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f)
                    {
                        enemyState = EnemyState.Idle;
                    }
                }
                break;
            case EnemyState.Dead:
                break;
        }
    }

    void MediumEnemyAIProcess()
    {
        switch (enemyState)
        {
            case EnemyState.Idle:
                if (Random.Range(0, 100) == 46)
                {
                    Punch();
                }
                else if (Random.Range(0, 700) == 36)
                {
                    Block();
                }
                break;
            case EnemyState.Blocking:
                if (Random.Range(0, 100) == 36)
                {
                    Block();
                }
                break;
            case EnemyState.Punching:
                AnimatorStateInfo stateInfo = enemyAnim.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName("EnemyIdle"))
                {
                    enemyState = EnemyState.Idle;
                    Debug.Log("Return to idle");
                }
                break;
            case EnemyState.Damaged:
                AnimatorStateInfo hurtStateInfo = enemyAnim.GetCurrentAnimatorStateInfo(0);
                if (hurtStateInfo.IsName("EnemyTakeDamage"))
                {
                    if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f)
                    {
                        enemyState = EnemyState.Idle;
                    }
                }
                break;
            case EnemyState.Dead:
                break;
        }
    }

    void HardEnemyAIProcess()
    {
        switch (enemyState)
        {
            case EnemyState.Idle:
                if (!canBlock)
                {
                    if (Random.Range(0, 80) == 46)
                    {
                        Punch();
                    }
                    else if (Random.Range(0, 700) == 36)
                    {
                        Block();
                    }
                }
                else
                {
                    // Counter frame: a 1 in 100 chance to block, otherwise 1 in 60 to punch.
                    // canBlock is cleared either way, so the window lasts a single Idle frame.
                    if (Random.Range(0, 100) == 16)
                    {
                        Block();
                    }
                    else if (Random.Range(0, 60) == 26)
                    {
                        Punch();
                    }
                    canBlock = false;
                }
                break;
            case EnemyState.Blocking:
                if (Random.Range(0, 100) == 36)
                {
                    Block();
                }
                break;

            case EnemyState.Punching:
                AnimatorStateInfo stateInfo = enemyAnim.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName("EnemyIdle"))
                {
                    enemyState = EnemyState.Idle;
                    Debug.Log("Return to idle");
                }
                break;
            case EnemyState.Damaged:
                AnimatorStateInfo hurtStateInfo = enemyAnim.GetCurrentAnimatorStateInfo(0);
                if (hurtStateInfo.IsName("EnemyTakeDamage"))
                {
                    if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f)
                    {
                        enemyState = EnemyState.Idle;
                        // Opens the counter window for the next Idle frame.
                        canBlock = true;
                    }
                }
                break;
            case EnemyState.Dead:
                break;
        }
    }
}
