/*
 * Runs a boss that moves between three columns spaced 4.5 units apart, starting once the player's
 * boss value is 3. Every nexttime seconds Update calls MotDicision, which reads the player's x and
 * the boss's column bp and picks a dash or a jump. Update then fires the animator trigger and sets
 * the direction, distance and next interval. On later frames it interpolates the field x from the
 * start column sx, and FixedUpdate writes x and y to OB's transform. Contacts raise the player's
 * hp or lower lbhp; at zero health the boss moves the player to stage 4 and destroys itself and
 * its wall.
 */
using UnityEngine;
using UnityEngine.UI;

public class LasBossController : MonoBehaviour
{

    public GameObject attack;
    public GameObject Player;
    public GameObject SM;
    public GameObject BossWall;
    public GameObject OB;
    public LayerMask LB;
    public GameObject hptext;
    public GameObject UIM;

    /// <summary>
    /// Latch so preSet runs once, on the first frame the player's boss value is 3; FixedUpdate also
    /// waits on it before moving OB.
    /// </summary>
    private bool set;
    private int motion;
    private int randm;
    /// <summary>
    /// Case index built in MotDicision as pp * 3 + bp, from 0 to 8.
    /// </summary>
    private int p;
    /// <summary>
    /// Player zone from MotDicision: 0, 1 or 2, split at x 275 and 279.
    /// </summary>
    private int pp;

    private int lbhp = 20;
    /// <summary>
    /// Column the boss occupies: 0 is lowest x, 1 middle, 2 highest. The motion table never picks a
    /// move that would take it outside 0..2.
    /// </summary>
    private int bp = 2;

    /// <summary>
    /// Current x of OB, written here and copied to the transform in FixedUpdate.
    /// </summary>
    private float x;
    /// <summary>
    /// x of the column the current move starts from, set from bp in MotDicision.
    /// </summary>
    private float sx;
    /// <summary>
    /// x of the middle column: the starting x minus 4.5, because the boss starts in column 2.
    /// </summary>
    private float dx;
    /// <summary>
    /// -1 moves toward lower x, +1 toward higher x.
    /// </summary>
    private float xdire;
    private float y;

    private float time;
    private float nexttime;
    private float delay;
    private float rand;

    /// <summary>
    /// Jump distance: 4.5 for one column, 9 for two.
    /// </summary>
    private float apti = 4.5f;

    /// <summary>
    /// One-shot sound flags, rearmed at each new move: es for the sound at take-off, es2 for the
    /// sound at the end of a jump.
    /// </summary>
    private bool es;
    private bool es2;

    /// <summary>
    /// Takes OB's current position as column 2, resets health to 20 and picks the pause between
    /// moves by level. A level outside 0..2 leaves delay at 0.
    /// </summary>
    void preSet()
    {
        time = Time.time;
        nexttime = 2f;
        Transform refOB = OB.GetComponent<Transform>();
        x = refOB.position.x;
        y = refOB.position.y;
        dx = x - 4.5f;
        bp = 2;

        lbhp = 20;
        UIController refUIM = UIM.GetComponent<UIController>();
        refUIM.Hp(lbhp, 20);

        hptext.SetActive(true);

        switch (StartController.level)
        {
            case 0:
                delay = 0.7f;
                break;
            case 1:
                delay = 0.5f;
                break;
            case 2:
                delay = 0.3f;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

        PlayerController refPlayer = Player.GetComponent<PlayerController>();
        SoundController refSound = SM.GetComponent<SoundController>();

        if(refPlayer.boss == 3 && !set)
        {
            set = true;
            preSet();
        }

        // Setting boss to 4 also stops the timer block below from starting a move this frame,
        // because Destroy only takes effect after the frame's updates.
        if (lbhp <= 0)
        {
            hptext.SetActive(false);
            UIController refUIM = UIM.GetComponent<UIController>();
            refUIM.Hp(25, 20);
            refPlayer.boss = 4;
            refPlayer.SpeedSet();
            refSound.BGMPlay(0);
            refSound.ESPlay(10);
            Destroy(BossWall);
            Destroy(gameObject);
        }

        // Starts a new move once nexttime seconds have passed since the last one began.
        if (Time.time > time + nexttime && refPlayer.boss == 3)
        {
            time = Time.time;

            MotDicision();

            es = true;
            es2 = true;

            // rand lies in [delay, delay + 0.5). At level 1 that is 0.5 to 1.0, so a dash leaves
            // 1.5 to 2.0 s before the next move.
            rand = Random.value * 0.5f + delay;

            // Motions 1 and 2 dash one column, 3 and 5 jump one column, and 4 and 6 jump two
            // columns. bp is set now to the column the move ends in.
            switch (motion)
            {
                case 1:
                    GetComponent<Animator>().SetTrigger("Dash");
                    xdire = -1;
                    nexttime = 1 + rand;
                    bp--;
                    break;
                case 2:
                    GetComponent<Animator>().SetTrigger("Dash");
                    xdire = 1;
                    nexttime = 1 + rand;
                    bp++;
                    break;
                case 3:
                    GetComponent<Animator>().SetTrigger("Jump");
                    xdire = -1;
                    apti = 4.5f;
                    nexttime = 1.7f + rand;
                    bp--;
                    break;
                case 4:
                    GetComponent<Animator>().SetTrigger("Jump");
                    xdire = -1;
                    apti = 9f;
                    nexttime = 1.7f + rand;
                    bp = 0;
                    break;
                case 5:
                    GetComponent<Animator>().SetTrigger("Jump");
                    xdire = 1;
                    apti = 4.5f;
                    nexttime = 1.7f + rand;
                    bp++;
                    break;
                case 6:
                    GetComponent<Animator>().SetTrigger("Jump");
                    xdire = 1;
                    apti = 9f;
                    nexttime = 1.7f + rand;
                    bp = 2;
                    break;

            }
        }

        // motion is 0 until the first pick, so nothing moves before then.
        if(motion > 0)
        {
            // Dash: x keeps its last value for 0.24 s, then slides linearly over 0.46 s. At 0.47 s
            // in, x = sx + xdire * 4.5 * 0.23 / 0.46, which is sx ± 2.25, halfway.
            if (motion <= 2 && Time.time >= time + 0.24f)
            {
                
                if (es)
                {
                    es = false;
                    refSound.ESPlay(7);
                }

                // Clamps to the end column so x matches the column that bp now names.
                if (Time.time >= time + 0.7f)
                {
                    x = sx + 4.5f * xdire;
                }

                else
                {
                    x = sx + xdire * 4.5f * (Time.time - time - 0.24f) / (0.46f);
                }
            }

            // Jump: after a 0.3 s wind-up it moves linearly over 0.9 s by apti. At 1.2 s it clamps
            // to the target and plays sound 9 once.
            if (motion >= 3 && Time.time >= time + 0.3f)
            {
                if (es)
                {
                    es = false;
                    refSound.ESPlay(8);
                }

                if (Time.time >= time + 1.2f)
                {
                    x = sx + apti * xdire;
                    if (es2)
                    {
                        es2 = false;
                        refSound.ESPlay(9);
                    }
                }

                else
                {
                    // With apti 9 at 0.75 s in, the offset is 9 * 0.45 / 0.9 = 4.5, one column of
                    // the two.
                    x = sx + apti * xdire * (Time.time - time - 0.3f) / 0.9f;
                }
                
            }
        }
    }

    /// <summary>
    /// Places OB directly each physics step instead of using velocity; y is only assigned in
    /// preSet.
    /// </summary>
    void FixedUpdate()
    {
        if (set)
        {
            Transform refOB = OB.GetComponent<Transform>();
            refOB.position = new Vector2(x, y);
        }
    }

    /// <summary>
    /// A player contact counts only when the player is not already in its hit state, and HitSet is
    /// called before hp changes.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        SoundController refSound = SM.GetComponent<SoundController>();
        PlayerController refPlayer = Player.GetComponent<PlayerController>();

        if (col.gameObject.tag == "Player" && !refPlayer.hit)
        {
            refPlayer.HitSet();

            Transform refPL = Player.GetComponent<Transform>();

            // Casts a 2-unit line upward from the player against the LB layers. A hit adds 3 to
            // the player's hp instead of 1.
            bool sentou = Physics2D.Linecast(refPL.position, refPL.position + refPL.up * 2f, LB);

            if (sentou)
            {
                refPlayer.hp += 3;
            }
            else
            {
                refPlayer.hp += 1;
            }


            refPlayer.HpControl();
            refSound.ESPlay(3);
        }

        // Each Attack contact costs one of 20 health and ends the attack's hit effect. Hits past
        // zero push lbhp negative, which the <= 0 check in Update still catches.
        if (col.gameObject.CompareTag("Attack"))
        {

            Debug.Log("hit");

            lbhp--;

            AttackController refAt = attack.GetComponent<AttackController>();
            refAt.OnHitEffectEnd();
            refSound.ESPlay(2);
            UIController refUIM = UIM.GetComponent<UIController>();
            refUIM.Hp(lbhp, 20);

        }
    }

    /// <summary>
    /// Sets sx to the x of column bp, then builds case p from the player zone and bp, and draws
    /// randm to weight the choice of motion.
    /// </summary>
    void MotDicision()
    {
        Transform refPL = Player.GetComponent<Transform>();

        if (refPL.position.x < 275f)
        {
            pp = 0;
        }
        else if (refPL.position.x < 279f)
        {
            pp = 1;
        }
        else
        {
            pp = 2;
        }

        if(bp == 0)
        {
            sx = dx - 4.5f;
        }
        if (bp == 1)
        {
            sx = dx;
        }
        if (bp == 2)
        {
            sx = dx + 4.5f;
        }

        if (pp == 0)
        {
            if(bp == 0)
            {
                p = 0;
            }
            if (bp == 1)
            {
                p = 1;
            }
            if (bp == 2)
            {
                p = 2;
            }
        }
        if (pp == 1)
        {
            if (bp == 0)
             {
                 p = 3;
             }
             if (bp == 1)
             {
                 p = 4;
             }
             if (bp == 2)
             {
                 p = 5;
             }
         }
        if (pp == 2)
        {
            if (bp == 0)
            {
                p = 6;
            }
            if (bp == 1)
            {
                p = 7;
            }
            if (bp == 2)
            {
                p = 8;
            }
        }

        // With int arguments Random.Range excludes 10, so a test randm >= n passes with (10 - n) ×
        // 10 % odds.
        randm = Random.Range(0, 10);
        
        // Example: player at x 273 and the boss in column 2 give p 2. randm 5 passes >= 3, so
        // motion 4 jumps two columns to column 0. Case 0 gives motion 2 70%, 5 20% and 6 10%.
        switch (p)
        {
            case 0:
                motion = 2;
                if (randm >= 7) { motion = 5; }
                if (randm >= 9) { motion = 6; }
                break;
            case 1:
                motion = 3;
                break;
            case 2:
                motion = 1;
                if (randm >= 3) { motion = 4; }
                break;
            case 3:
                motion = 2;
                if (randm >= 5) { motion = 5; }
                break;
            case 4:
                motion = 1;
                if (randm >= 3) { motion = 2; }
                if (randm >= 6) { motion = 3; }
                if (randm >= 8) { motion = 5; }
                break;
            case 5:
                motion = 1;
                if (randm >= 5) { motion = 3; }
                break;
            case 6:
                motion = 2;
                if (randm >= 3) { motion = 6; }
                break;
            case 7:
                motion = 5;
                break;
            case 8:
                motion = 1;
                if (randm >= 7) { motion = 3; }
                if (randm >= 9) { motion = 4; }
                break;
        }
    }

}
