/*
 * Runs the player fighter: touch events from EventManager start punches and dodges, and each frame
 * Update moves a small state machine on as the Animator's clips finish. Start reads speed and
 * defense from GameTrackerScript.playerFighter. Speed sets the animation playback rate, and
 * defense sets the odds of tanking a hit. An enemy glove touching the trigger collider calls
 * TakeDamage, and only while the fighter is Idle or Punching. TakeDamage either shows the block
 * indicator or takes one of three HP and hides one HP icon. Reaching zero HP leaves the fighter in
 * Dead, which no method leaves again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovementScript : MonoBehaviour
{
    /// <summary>
    /// Multiplier for playerAnim.speed, so a higher value makes every clip, and with it every
    /// state, end sooner.
    /// </summary>
    private float moveSpeed;    

    public enum FighterState
    {
        Idle,
        Dodge,
        Waiting,
        Punching,
        Damaged,
        Dead
    }

    private bool punchLeft;
    /// <summary>
    /// Cleared by both dodge methods and set by Update once the current clip reads under 95%, as
    /// the Dodge comment in Update describes.
    /// </summary>
    private bool dodgeClipStarted;

    private GameObject leftDodgeNode;
    private GameObject rightDodgeNode;
    private GameObject idleNode;
    /// <summary>
    /// Unused here; Start does not find a target node.
    /// </summary>
    private GameObject targetNode;

    private Vector3 dodgeDirection;

    public GameObject blockedObj;

    [SerializeField] private Sprite outfitDodgeSprite;
    private Sprite outfitBaseSprite;

    [SerializeField] private Sprite bodyDodgeSprite;
    private Sprite bodyBaseSprite;

    [SerializeField] private SpriteRenderer outfitSpriteRend;
    [SerializeField] private SpriteRenderer bodySpriteRend;

    private Vector3 rightDodgeScale;
    private Vector3 leftDodgeScale;
    private Vector3 baseScale;

    private Animator playerAnim;

    private float currentHp;
    private float maxHp;

    /// <summary>
    /// Seconds left before the block indicator may hide; TankTheHit resets it to 0.5.
    /// </summary>
    private float blockTimer;

    /// <summary>
    /// Lower bound for the tank roll in TakeDamage; a higher value gives a higher chance to tank.
    /// </summary>
    private int chanceToTank;

    /// <summary>
    /// HP icons, hidden one per hit in list order by UpdatePlayerHP.
    /// </summary>
    public List<GameObject> playerHP;

    public FighterState fighterState;

    public AudioSource punchHitSource;
    public AudioSource blockedSFX;
    public AudioSource dodgeSource;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled fighter from reacting to
    /// taps.
    /// </summary>
    private void OnEnable()
    {
        EventManager.tappedLeft += DodgeLeft;
        EventManager.tappedRight += DodgeRight;

        EventManager.tappedPunch += Attack;
    }

    private void OnDisable()
    {
        EventManager.tappedLeft -= DodgeLeft;
        EventManager.tappedRight -= DodgeRight;

        EventManager.tappedPunch -= Attack;
    }

    // Start is called before the first frame update
    void Start()
    {
        blockedObj.SetActive(false);
        punchLeft = true;

        rightDodgeScale = new Vector3(0.8f, 0.75f, transform.localScale.z);
        leftDodgeScale = new Vector3(-0.8f, 0.75f, transform.localScale.z);
        baseScale = new Vector3(0.5f, 0.5f, transform.localScale.z);

        moveSpeed = 1;
        // For example, speedStat 50 gives 1 + 0.5 = 1.5, and speedStat 100 gives 2.0, which the
        // cap below cuts to 1.9.
        moveSpeed = moveSpeed + (GameTrackerScript.playerFighter.speedStat/100);
        if (moveSpeed >= 1.9f)
        {
            moveSpeed = 1.9f;
        }

        blockTimer = 0.5f;

        fighterState = FighterState.Idle;

        dodgeDirection = new Vector3(0, 0, 0);

        // The sprites assigned in the scene are kept so a finished dodge can put them back.
        outfitBaseSprite = outfitSpriteRend.sprite;
        bodyBaseSprite = bodySpriteRend.sprite;

        leftDodgeNode = GameObject.FindGameObjectWithTag("LeftDodgeNode");
        rightDodgeNode = GameObject.FindGameObjectWithTag("RightDodgeNode");
        idleNode = GameObject.FindGameObjectWithTag("IdleNode");

        playerAnim = GetComponent<Animator>();
        playerAnim.speed = moveSpeed;

        maxHp = 3;
        currentHp = maxHp;

        // The decimal overload of Math.Round rounds halves to even. For example, defenseStat 35
        // gives 35 / 1.75 = 20, and defenseStat 100 gives 57.14, which rounds to 57.
        chanceToTank = (int)System.Math.Round((decimal)(GameTrackerScript.playerFighter.defenseStat/1.75f), 0);

    }

    // Update is called once per frame
    void Update()
    {
        // The Punching and Damaged states end when their clip reaches 95%. Idle pins the fighter
        // to the idle node every frame, and Dead and Waiting do nothing here.
        switch (fighterState)
        {            
            case FighterState.Idle:
                gameObject.transform.position = idleNode.transform.position;                
                break;
            case FighterState.Dodge:
                // A dodge ends at 95% of either dodge clip, not at 100%. At that point the
                // position, base sprites and base scale are restored before the fighter returns to
                // Idle. Until the new clip reads under 95%, the last dodge's clip may still be
                // playing, and its normalizedTime must not end this dodge.
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.95f)
                {
                    dodgeClipStarted = true;
                }
                if (dodgeClipStarted && (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PlayerDodgeRight") && playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f
                    || (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PlayerDodgeLeft") && playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f)))
                {
                    gameObject.transform.position = idleNode.transform.position;
                    outfitSpriteRend.sprite = outfitBaseSprite;
                    bodySpriteRend.sprite = bodyBaseSprite;
                    outfitSpriteRend.gameObject.transform.localScale = baseScale;
                    bodySpriteRend.gameObject.transform.localScale = baseScale;
                    fighterState = FighterState.Idle;
                }                
                break;
            case FighterState.Punching:
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PlayerPunchRight") && playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f
                    || (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PlayerPunchLeft") && playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f))
                {                    
                    fighterState = FighterState.Idle;
                }
                break;
            case FighterState.Damaged:
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PlayerTakeDamage"))
                {
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f)
                    {
                        fighterState = FighterState.Idle;
                    }
                }                
                break;
            case FighterState.Dead:                
                break;
        }

        // This runs after the switch, so a fighter at zero HP is forced to Dead even if a state
        // above just set Idle.
        if (currentHp <= 0)
        {
            fighterState = FighterState.Dead;
        }

        // The indicator hides only once its own Animator is back in "New State" and at least 0.5
        // seconds have passed since the last tank. The timer keeps counting down while the
        // indicator is active.
        if (blockedObj.activeInHierarchy)
        {
            if (blockedObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("New State"))
            {
                if (blockTimer <= 0)
                {
                    blockedObj.SetActive(false);
                }
            }

            blockTimer -= Time.deltaTime;
        }
        
    }

    /// <summary>
    /// Only an Idle fighter can punch. The left and right triggers alternate, starting with the
    /// left one.
    /// </summary>
    public void Attack()
    {        
        if (fighterState == FighterState.Idle)
        {
            if (punchLeft)
            {
                playerAnim.SetTrigger("PunchLeft");
            }
            else
            {
                playerAnim.SetTrigger("PunchRight");
            }

            fighterState = FighterState.Punching;                      
            punchLeft = !punchLeft;            
        }        
    }

    /// <summary>
    /// Only from Idle. This swaps in the dodge sprites and stretches both renderers, then Update
    /// restores them when the clip ends.
    /// </summary>
    public void DodgeLeft()
    {        
        if (fighterState == FighterState.Idle)
        {
            outfitSpriteRend.sprite = outfitDodgeSprite;
            bodySpriteRend.sprite = bodyDodgeSprite;

            // leftDodgeScale mirrors rightDodgeScale by its negative x, so one dodge sprite serves
            // both directions.
            outfitSpriteRend.gameObject.transform.localScale = leftDodgeScale;
            bodySpriteRend.gameObject.transform.localScale = leftDodgeScale;

            playerAnim.SetTrigger("DodgeLeft");
            dodgeClipStarted = false;
            
            fighterState = FighterState.Dodge;
            dodgeSource.PlayOneShot(dodgeSource.clip);
        }        
    }

    public void DodgeRight()
    {         
        if (fighterState == FighterState.Idle)
        {            
            outfitSpriteRend.sprite = outfitDodgeSprite;
            bodySpriteRend.sprite = bodyDodgeSprite;

            outfitSpriteRend.gameObject.transform.localScale = rightDodgeScale;
            bodySpriteRend.gameObject.transform.localScale = rightDodgeScale;

            playerAnim.SetTrigger("DodgeRight");
            dodgeClipStarted = false;

            fighterState = FighterState.Dodge;
            dodgeSource.PlayOneShot(dodgeSource.clip);
        }        
    }

    /// <summary>
    /// Random.Range with int arguments excludes 101, so the roll is uniform over chanceToTank..100
    /// and a tank has probability 1 / (101 - chanceToTank). For example, chanceToTank 20 gives 1 in
    /// 81, 57 gives 1 in 44, and 0 gives 1 in 101. A tanked hit costs no HP.
    /// </summary>
    public void TakeDamage()
    {
        if (Random.Range(chanceToTank,101) == chanceToTank)
        {
            TankTheHit();
        }
        else
        {
            if (currentHp > 0)
            {
                punchHitSource.PlayOneShot(punchHitSource.clip);

                currentHp = currentHp - 1;
                UpdatePlayerHP();
                playerAnim.SetTrigger("TakeDamage");
                fighterState = FighterState.Damaged;
            }
            else if (currentHp <= 0)
            {                             
                // This branch is reached only on a non-tanked hit when HP is already zero or less.
                fighterState = FighterState.Dead;
            }
        }
        
    }

    /// <summary>
    /// The done flag limits this to one icon: the first active one in list order. When HP is at
    /// max, no icon is touched.
    /// </summary>
    private void UpdatePlayerHP()
    {
        bool done = false;

        if (currentHp < maxHp)
        {
            for (int i = 0; i < playerHP.Count; i++)
            {
                if (playerHP[i].activeInHierarchy && done == false)
                {
                    playerHP[i].SetActive(false);
                    done = true;
                }
            }
        }
    }

    /// <summary>
    /// Shows the block indicator and restarts its animation and timer, so Update keeps it visible
    /// for at least another 0.5 seconds.
    /// </summary>
    private void TankTheHit()
    {
        blockedSFX.PlayOneShot(blockedSFX.clip);
        punchHitSource.PlayOneShot(punchHitSource.clip);


        blockedObj.SetActive(true);
        blockTimer = 0.5f;
        blockedObj.GetComponent<Animator>().SetTrigger("Block");
    }    

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "EnemyGlove")
        {
            // A glove that touches the fighter while it is Dodge, Damaged or Dead does nothing, so
            // the Damaged clip acts as a short window in which hits are ignored.
            if (fighterState == FighterState.Idle || fighterState == FighterState.Punching)
            {
                TakeDamage();
            }
        }
    }
}
