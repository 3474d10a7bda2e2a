/*
 * Runs a boss that drifts toward the player along x and attacks on a timer once the player's boss
 * value is 3. Each frame Update recomputes the offset pos from OB to the player and turns it into
 * a horizontal speed x, which FixedUpdate applies as OB's velocity. The active motion can override
 * x with 0 or a fixed speed. Every nexttime seconds MotionDicision picks a motion from the
 * player's distance band, and Update then runs its timed effects: waking bullets, playing sounds,
 * or handing off to SepCake objects and deactivating this object. Attack contacts lower mbhp, and
 * End releases Flag and destroys the boss at zero health.
 */
using UnityEngine;
using UnityEngine.UI;

public class LasBossController3 : MonoBehaviour
{

    public GameObject PL;
    public GameObject SM;
    public GameObject OB;
    public GameObject Attack;
    public GameObject[] bullet;
    public GameObject[] SepCake;
    public GameObject Flag;
    public GameObject hptext;
    public GameObject UIM;

    private bool set;
    private int motion = -1;
    private int randm;
    private float x;
    private float time;
    private float nexttime;
    private float delay;
    private float rand;
    /// <summary>
    /// Distance band from MotionDicision, -2 to 2; negative means the player is at lower x than OB.
    /// </summary>
    private int p;

    /// <summary>
    /// Field used as the loop counter for the bullet and SepCake loops.
    /// </summary>
    private int i;

    /// <summary>
    /// Health out of 20. End runs on the first Update after it drops to 0 or below.
    /// </summary>
    public int mbhp = 20;
    /// <summary>
    /// Scale factor on the chase speed.
    /// </summary>
    private float r = 0.5f;
    /// <summary>
    /// Player position minus OB position, refreshed in Update before MotionDicision reads it.
    /// </summary>
    Vector2 pos;

    private bool move = true;
    /// <summary>
    /// One-shot latch for the current motion's effect, set again at each new motion.
    /// </summary>
    private bool attack;

    /// <summary>
    /// Resets health to 20, waits 3 s before the first motion and sets delay by level.
    /// </summary>
    void preSet()
    {
        mbhp = 20;
        time = Time.time;
        nexttime = 3;
        mbhp = 20;
        UIController refUIM = UIM.GetComponent<UIController>();
        refUIM.Hp(mbhp, 20);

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

    /// <summary>
    /// Shows 25 of 20 on the bar, hides the health text, plays sound 5, lets Flag fall under
    /// physics and destroys this object.
    /// </summary>
    public void End()
    {
        UIController refUIM = UIM.GetComponent<UIController>();
        SoundController refSound = SM.GetComponent<SoundController>();
        refUIM.Hp(25, 20);
        hptext.SetActive(false);
        refSound.BGMPlay(0);
        refSound.ESPlay(5);
        Rigidbody2D refFlag = Flag.GetComponent<Rigidbody2D>();
        refFlag.isKinematic = false;
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        PlayerController refPlayer = PL.GetComponent<PlayerController>();
        SoundController refSound = SM.GetComponent<SoundController>();

        Transform refPL = PL.GetComponent<Transform>();
        Transform refOB = OB.GetComponent<Transform>();

        if(mbhp <= 0)
        {
            End();
        }

        if (refPlayer.boss == 3 && !set)
        {
            set = true;
            preSet();
        }

        // Subtracting the two Vector3 positions and storing the result in a Vector2 drops z.
        pos = refPL.position - refOB.position;

        // Chase speed grows with the square root of the distance, signed toward the player and
        // scaled by r. pos.x -16 gives sqrt(16) * -1 * 0.5 = -2. The pos.x != 0 test avoids 0/0,
        // which would make x NaN.
        if (pos.x != 0 && move)
        {
            x = Mathf.Pow(Mathf.Abs(pos.x), 0.5f) * pos.x /Mathf.Abs(pos.x) * r;
        }
        else
        {
            x = 0;
        }

        Animator refAn = GetComponent<Animator>();

        if (refPlayer.boss == 3 && Time.time > time + nexttime)
        {
            time = Time.time;

            attack = true;

            // rand lies in [delay, delay + 1).
            rand = 1 * Random.value + delay;

            MotionDicision();

            // Motion 0 only waits. Motion 3 uses a fixed 4 s, which case 3 below replaces with 2.7
            // s + rand if OB reaches its edge.
            switch (motion)
            {
                case 0:
                    nexttime = 0.5f + rand;
                    break;

                case 1:
                    nexttime = 1 + rand;
                    refAn.SetTrigger("rotate");
                    break;

                case 2:
                    refAn.SetTrigger("press");
                    refSound.ESPlay(9);
                    nexttime = 2 + rand;
                    break;
            
                case 3:
                    nexttime = 4;
                    break;

                // Wakes SepCake 4 to 9 and deactivates this object. The rest of this Update still
                // runs, but later Update and FixedUpdate calls stop until the object is active
                // again.
                case 4:
                    nexttime = 1.5f + rand;
                    for(i = 4; i < 10; i++)
                    {
                        SepCake[i].GetComponent<SepCakeController>().preSet();
                    }
                    refSound.ESPlay(11);
                    gameObject.SetActive(false);
                    break;
            }
        }


        if(motion >0)
        {
            
            switch (motion)
            {
                // Holds still for 0.82 s. At 0.2 s it calls preSet once on bullets 0 to 7 and
                // plays sound 8.
                case 1:

                    if (Time.time < time + 0.82f)
                    {
                        x = 0;
                    }

                    if (attack && Time.time > time + 0.2f)
                    {
                        attack = false;

                        for(i = 0; i < 8; i++)
                        {
                            bullet[i].GetComponent<BulletController>().preSet();
                        }
                        refSound.ESPlay(8);
                    }
                    break;

                // Holds still for 2.1 s and plays sound 10 once at 1.1 s.
                case 2:

                    if (Time.time < time + 2.1f)
                    {
                        x = 0;
                    }

                    if (attack && Time.time > time + 1.1f)
                    {
                        attack = false;
                        refSound.ESPlay(10);
                    }
                    break;

                // For up to 4 s, OB moves away from the player at 1.5 units/s: toward x 497 when p
                // < 0, toward 492 when p > 0. With p 0 it stands still. On arrival it restarts the
                // timer with 2.7 s + rand, deactivates itself and wakes one SepCake pair, setting
                // se on the second object of the pair. For example, pos.x 3 gives p 1, so OB heads
                // left until its x is at most 492.
                case 3:

                    if (Time.time < time + 4)
                    {
                        x = 0;

                        if (p < 0)
                        {
                            if(refOB.position.x < 497)
                            {
                                x = 1.5f;
                            }
                        }

                        if (p > 0)
                        {
                            if (refOB.position.x > 492)
                            {
                                x = -1.5f;
                            }
                        }

                        if (attack && p < 0)
                        {
                            if (refOB.position.x >= 497)
                            {
                                attack = false;
                                time = Time.time;
                                nexttime = 2.7f + rand;
                                gameObject.SetActive(false);
                                refSound.ESPlay(11);

                                SepCake[0].GetComponent<SepCakeController>().preSet();
                                SepCake[1].GetComponent<SepCakeController>().preSet();
                                SepCake[1].GetComponent<SepCakeController>().se = true;
                            }
                        }

                        if (attack && p > 0)
                        {
                            if (refOB.position.x <= 492)
                            {
                                attack = false;
                                time = Time.time;
                                nexttime = 2.7f + rand;
                                gameObject.SetActive(false);
                                refSound.ESPlay(11);

                                SepCake[2].GetComponent<SepCakeController>().preSet();
                                SepCake[3].GetComponent<SepCakeController>().preSet();
                                SepCake[3].GetComponent<SepCakeController>().se = true;
                            }
                        }
                    }
                    break;

                // Holds still for 1.35 s and plays sound 12 once at 0.9 s.
                case 4:
                    if (Time.time < time + 1.35f)
                    {
                        x = 0;
                    }
                    if(attack && Time.time > time + 0.9f)
                    {
                        attack = false;
                        refSound.ESPlay(12);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Bands: pos.x up to -5 gives -2, up to -2 gives -1, up to 2 gives 0, up to 5 gives 1, and
    /// above 5 gives 2. Later tests overwrite earlier ones.
    /// </summary>
    void MotionDicision()
    {
        p = -2;

        if (pos.x > -5)
        {
            p = -1;
        }

        if (pos.x > -2)
        {
            p = 0;
        }

        if (pos.x > 2)
        {
            p = 1;
        }

        if (pos.x > 5)
        {
            p = 2;
        }

        // Odds over randm 0–9. Band 0 gives motion 0 20%, 2 50% and 3 30%. Bands ±1 give 1 30%, 3
        // 30% and 4 40%. Bands ±2 give 0 20%, 1 40%, 3 20% and 4 20%.
        randm = Random.Range(0, 10);

        if (p == 0)
        {
            motion = 0;
            if (randm >= 2) { motion = 2; }
            if (randm >= 7) { motion = 3; }
        }

        if (Mathf.Abs(p) == 1)
        {
            motion = 1;
            if (randm >= 3) { motion = 3; }
            if (randm >= 6) { motion = 4; }
        }

        if (Mathf.Abs(p) == 2)
        {
            motion = 0;
            if (randm >= 2) { motion = 1; }
            if (randm >= 6) { motion = 3; }
            if (randm >= 8) { motion = 4; }
        }
     }

    /// <summary>
    /// Drives OB through velocity, so x is a speed here, and the vertical velocity is forced to 0.
    /// </summary>
    void FixedUpdate()
    {

        if (set)
        {
            Rigidbody2D refOB = OB.GetComponent<Rigidbody2D>();


            refOB.velocity = new Vector2(x, 0);
        }

        
    }

    /// <summary>
    /// Each Attack contact costs one of 20 health; a player contact while the player is not already
    /// hit adds 1 to its hp.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        SoundController refSound = SM.GetComponent<SoundController>();
        PlayerController refPlayer = PL.GetComponent<PlayerController>();

        if (col.gameObject.tag == "Attack")
        {
            mbhp--;
           
            AttackController refAt = Attack.GetComponent<AttackController>();
            refAt.OnHitEffectEnd();

            refSound.ESPlay(2);
            UIController refUIM = UIM.GetComponent<UIController>();
            refUIM.Hp(mbhp, 20);
            
        }

        if (col.gameObject.CompareTag("Player") && !refPlayer.hit)
        {
            refPlayer.HitSet();
            refPlayer.hp++;
            refPlayer.HpControl();
            refSound.ESPlay(3);
        }
    }
}
