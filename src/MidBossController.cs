/*
 * Runs a boss fight that starts once the player's boss value is 1. Every nexttime seconds
 * MotDicision weighs the player's side of x 131 and the boss's spot bp to pick Dash, Back, an
 * Attack swing using MidAttack, or a Shoot using Niku. Update then fires the animator trigger and
 * drives the timed effects, while FixedUpdate applies the speed x as the Rigidbody2D velocity.
 * Contacts lower mbhp or raise the player's hp. At zero health the boss sets the player's boss
 * value to 2 and destroys itself and BossWall.
 */
using UnityEngine;
using UnityEngine.UI;

public class MidBossController : MonoBehaviour
{

    /// <summary>
    /// The player object; its PlayerController and Transform are read.
    /// </summary>
    public GameObject refObj2;
    public GameObject SM;
    public GameObject attack;
    public GameObject MidAttack;
    public GameObject Niku;
    public GameObject BossWall;
    public GameObject hptext;
    public GameObject UIM;

    private bool set;

    private int motion;
    private int randm;

    private float x;
    private float time;
    private float nexttime;
    private float delay;
    private float rand;

    private int pp;
    /// <summary>
    /// 0 after a Dash and 1 after a Back. The table picks Dash only from 1 and Back only from 0, so
    /// the two alternate.
    /// </summary>
    private int bp;
    private int p;

    /// <summary>
    /// Speed in units per second during Dash and Back.
    /// </summary>
    private float dx = 8;
    private int mbhp = 10;

    /// <summary>
    /// One-shot latch for the current motion's effect, cleared at each new motion. In motion 3 it
    /// also tracks whether MidAttack is shown.
    /// </summary>
    private bool Mattack;

    /// <summary>
    /// Starts at spot 1 with 10 health and waits 1.5 s before the first move; delay is set by
    /// level.
    /// </summary>
    void preSet()
    {
        time = Time.time;
        nexttime = 1.5f;
        bp = 1;
        mbhp = 10;
        UIController refUIM = UIM.GetComponent<UIController>();
        refUIM.Hp(mbhp, 10);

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
        PlayerController refPlayer = refObj2.GetComponent<PlayerController>();
        SoundController refSound = SM.GetComponent<SoundController>();

        if(refPlayer.boss == 1 && !set)
        {
            set = true;
            preSet();
        }

        // Setting boss to 2 also stops the timer block below this frame, since Destroy takes
        // effect after the frame's updates.
        if(mbhp <= 0)
        {
            UIController refUIM = UIM.GetComponent<UIController>();
            refUIM.Hp(15, 10);
            hptext.SetActive(false);
            refPlayer.boss = 2;
            refPlayer.SpeedSet();
            refSound.BGMPlay(0);
            refSound.ESPlay(10);
            Destroy(BossWall);
            Destroy(gameObject);
        }

        if (refPlayer.boss == 1 && Time.time > time + nexttime)
        {
            time = Time.time;
            
            Mattack = false;

            MotDicision();

            // rand lies in [delay, delay + 0.5).
            rand = Random.value * 0.5f + delay;

            switch (motion)
            {

                case 1:
                    GetComponent<Animator>().SetTrigger("Dash");
                    nexttime = 1.1f + rand;
                    bp = 0;
                    break;

                case 2:
                    GetComponent<Animator>().SetTrigger("Back");
                    nexttime = 1.1f + rand;
                    bp = 1;
                    break;

                case 3:
                    GetComponent<Animator>().SetTrigger("Attack");
                    nexttime = 0.9f + rand;
                    break;

                case 4:
                    GetComponent<Animator>().SetTrigger("Shoot");
                    nexttime = 0.7f + rand;
                    break;
            }
        }

        if (motion >0)
        {
            
            switch (motion)
            {
                // Dash: still for 0.367 s, then moves left at 8 units/s until 0.7 s, about 2.67
                // units in all, playing sound 7 once.
                case 1:
                    if (Time.time > time + 0.367f)
                    {

                        
                        x = 0 - dx;

                        if (!Mattack)
                        {
                            Mattack = true;
                            refSound.ESPlay(7);
                        }
                        
                    }
                    else
                    {
                        x = 0;
                    }

                   
                    if (Time.time > time + 0.7f)
                    {

                        x = 0;

                    }
                    break;

                // Back mirrors Dash toward higher x by the same distance.
                case 2:
                    if (Time.time > time + 0.367f)
                    {

                        
                        x = dx;

                        if (!Mattack)
                        {
                            Mattack = true;
                            refSound.ESPlay(7);
                        }
                        
                    }
                    else
                    {
                        x = 0;
                    }

                    if (Time.time > time + 0.7f)
                    {
                        x = 0f;
                    }
                    break;

                // The swing hitbox is shown only if a frame falls between 0.4 and 0.5 s. After 0.7
                // s it is hidden and its act flag is set back so the next swing can hit.
                case 3:

                    if (!Mattack && Time.time < time + 0.5f && Time.time > time + 0.4f)
                    {

                            Mattack = true;
                            MidAttack.SetActive(true);
                            refSound.ESPlay(5);
                        
                    }

                    if (Mattack && Time.time > time + 0.7f)
                    {

                        Mattack = false;
                        MidAttack.SetActive(false);

                        MidAttackControler refAttack = MidAttack.GetComponent<MidAttackControler>();
                        refAttack.act = true;
                    }

                    break;

                // At 0.4 s Niku is activated and its preSet is called once.
                case 4:

                    if (!Mattack && Time.time >= time + 0.4f)
                    {

                        Mattack = true;
                        Niku.SetActive(true);

                        MidShootController refNiku = Niku.GetComponent<MidShootController>();
                        refNiku.preSet();

                        refSound.ESPlay(6);
                        
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Writes the velocity every physics step, even before preSet; x starts at 0, so the boss
    /// stands still until a move.
    /// </summary>
    void FixedUpdate()
    {
        Rigidbody2D refOB = GetComponent<Rigidbody2D>();

        refOB.velocity = new Vector2(x, 0);
    }

    /// <summary>
    /// Each Attack contact costs one of 10 health; a player contact while the player is not already
    /// hit adds 1 to its hp.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        SoundController refSound = SM.GetComponent<SoundController>();
        PlayerController refPlayer = refObj2.GetComponent<PlayerController>();
        if (col.gameObject.tag == "Attack")
        {
            mbhp--;
            AttackController refAt = attack.GetComponent<AttackController>();
            refAt.OnHitEffectEnd();

            refSound.ESPlay(2);
            UIController refUIM = UIM.GetComponent<UIController>();
            refUIM.Hp(mbhp, 10);
        }

        if(col.gameObject.CompareTag("Player") && !refPlayer.hit)
        {
            refPlayer.HitSet();
            refPlayer.hp ++;
            refPlayer.HpControl();
            refSound.ESPlay(3);
        }
    }

    /// <summary>
    /// p = pp * 2 + bp, where pp is 0 left of x 131 and 1 otherwise. Odds over randm 0–9: p 0 gives
    /// Back 30%, Attack 50% and Shoot 20%; p 1 gives Dash 40% and Shoot 60%; p 2 gives Back 40% and
    /// Attack 60%; p 3 gives Dash 30%, Attack 50% and Shoot 20%.
    /// </summary>
    void MotDicision()
    {
        Transform refPL = refObj2.GetComponent<Transform>();

        if (refPL.position.x < 131)
        {
            pp = 0;
        }
        else
        {
            pp = 1;

        }

        if (pp == 0)
        {
            if(bp == 0)
            {
                p = 0;
            }
            else
            {
                p = 1;
            }
        }
        else
        {
            if (bp == 0)
            {
                p = 2;
            }
            else
            {
                p = 3;
            }
        }

        randm = Random.Range(0, 10);
        
        switch (p)
        {
            case 0:
                motion = 2;
                if (randm >= 3) { motion = 3; }
                if (randm >= 8) { motion = 4; }
                break;
            case 1:
                motion = 1;
                if (randm >= 4) { motion = 4; }
                break;
            case 2:
                motion = 2;
                if (randm >= 4) { motion = 3; }
                break;
            case 3:
                motion = 1;
                if (randm >= 3) { motion = 3; }
                if (randm >= 8) { motion = 4; }
                break;
        }
    }
}
