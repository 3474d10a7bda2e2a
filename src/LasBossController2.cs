/*
 * Runs a boss that switches between two sides, bp 0 and 1, starting once the player's boss value
 * is 3. Every nexttime seconds Update calls MotDicision, which maps the player's x zone and bp to
 * a weighted random motion. Update then fires the matching animator trigger and sets the next
 * interval and side. The fire flag sequences each motion's timed effects: motions 3–6 launch the
 * single Bullet, and motions 1–2 play a sound mid-jump and later trigger every water animator.
 * Trigger contacts lower lbhp or raise the player's hp; at zero health the boss lets Flag fall and
 * destroys itself and BossWall.
 */
using UnityEngine;
using UnityEngine.UI;

public class LasBossController2 : MonoBehaviour
{

    public GameObject attack;
    public GameObject Player;
    public GameObject SM;
    public GameObject BossWall;
    public GameObject Bullet;
    public GameObject Flag;
    public GameObject[] water;
    public GameObject hptext;
    public GameObject UIM;

    private bool set;
    /// <summary>
    /// Starts at -1 so the timed-effects block in Update is skipped until the first motion is
    /// chosen.
    /// </summary>
    private int motion = -1;
    private int randm;
    private int p;
    private int pp;

    private float time;
    private float nexttime;
    private float delay;
    private float rand;

    private int lbhp = 8;
    /// <summary>
    /// Side value 0 or 1. Motions 1 and 2 are only chosen from the side they keep; every other
    /// motion moves to the opposite side.
    /// </summary>
    private int bp = 1;

    /// <summary>
    /// Stage latch for the current motion's effects; what it gates depends on the motion, as traced
    /// in Update.
    /// </summary>
    private bool fire;
    private int cnt;

    /// <summary>
    /// delay is 0.6, 0.3 or 0 s by level, and no random term is added to it later.
    /// </summary>
    void preSet()
    {
        time = Time.time;
        nexttime = 2f;
        bp = 1;
        fire = false;

        lbhp = 8;
        UIController refUIM = UIM.GetComponent<UIController>();
        refUIM.Hp(lbhp, 8);

        hptext.SetActive(true);

        switch (StartController.level)
        {
            case 0:
                delay = 0.6f;
                break;
            case 1:
                delay = 0.3f;
                break;
            case 2:
                delay = 0.0f;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

        PlayerController refPlayer = Player.GetComponent<PlayerController>();

        if (refPlayer.boss == 3 && !set)
        {
            set = true;
            preSet();
        }

        SoundController refSound = SM.GetComponent<SoundController>();

        if (lbhp <= 0)
        {
            // Turning off isKinematic hands Flag over to gravity and collisions.
            Rigidbody2D refFlag = Flag.GetComponent<Rigidbody2D>();
            refFlag.isKinematic = false;

            UIController refUIM = UIM.GetComponent<UIController>();
            refUIM.Hp(10, 8);

            hptext.SetActive(false);
            refSound.BGMPlay(0);
            refSound.ESPlay(11);
            Destroy(BossWall);
            Destroy(gameObject);
        }

        // Starts a new motion once nexttime seconds have passed since the last one began.
        if (Time.time > time + nexttime && refPlayer.boss == 3)
        {
            time = Time.time;

            MotDicision();

            fire = true;

            // Intervals are fixed for each level. At level 1, motions 3–6 wait 5.3 s before the
            // next pick.
            rand = delay;

            Animator refAn = GetComponent<Animator>();
            // Motions 7 and 8 clear fire, so the effects block below does nothing for them.
            switch (motion)
            {
                case 1:
                    refAn.SetTrigger("RJ");
                    nexttime = 4 + rand;
                    bp = 1;
                    refSound.ESPlay(7);
                    break;

                case 2:
                    refAn.SetTrigger("LJ");
                    nexttime = 4 + rand;
                    bp = 0;
                    refSound.ESPlay(7);
                    break;

                case 3:
                    refAn.SetTrigger("RH");
                    nexttime = 5 + rand;
                    bp = 1;
                    break;

                case 4:
                    refAn.SetTrigger("RL");
                    nexttime = 5 + rand;
                    bp = 1;
                    break;

                case 5:
                    refAn.SetTrigger("LH");
                    nexttime = 5 + rand;
                    bp = 0;
                    break;

                case 6:
                    refAn.SetTrigger("LL");
                    nexttime = 5 + rand;
                    bp = 0;
                    break;

                case 7:
                    refAn.SetTrigger("R");
                    nexttime = 2 + rand;
                    bp = 1;
                    fire = false;
                    break;

                case 8:
                    refAn.SetTrigger("L");
                    nexttime = 2 + rand;
                    bp = 0;
                    fire = false;
                    break;
            }
        }

        if(motion > 0)
        {
            if (fire)
            {
                // Projectile motions: 1.333 s in, Bullet is moved to (378, -2), activated and
                // given the trigger that matches the motion. Clearing fire first makes this run
                // once.
                if(motion >= 3 && Time.time > time + 1.333f)
                {
                    fire = false;

                    Bullet.GetComponent<Transform>().position = new Vector2(378, -2);
                    Bullet.SetActive(true);

                    Animator refBu = Bullet.GetComponent<Animator>();

                    if (motion == 3) { refBu.SetTrigger("RH"); }
                    if (motion == 4) { refBu.SetTrigger("RL"); }
                    if (motion == 5) { refBu.SetTrigger("LH"); }
                    if (motion == 6) { refBu.SetTrigger("LL"); }

                    if (motion <= 6)
                    {
                        refSound.ESPlay(10);
                    }
                }

                
                // Jump motions: the first frame between 1.8 and 2.5 s plays sound 8 and clears
                // fire, which passes the motion to the else branch.
                if (motion <= 2 && Time.time > time + 1.8f && Time.time < time + 2.5f)
                {
                    fire = false;
                    refSound.ESPlay(8);
                }

            }
            else
            {
                // From 2.7 s this sets fire again so it runs once. Every water object's animator
                // gets the "water" trigger and sound 9 plays. With fire true and the time past 2.5
                // s, neither branch above runs again.
                if (motion <= 2 && Time.time > time + 2.7f)
                {
                    fire = true;

                    cnt = 0;

                    while (cnt < water.Length)
                    {
                        water[cnt].GetComponent<Animator>().SetTrigger("water");
                        cnt++;
                    }

                    refSound.ESPlay(9);
                }
            }


        }
    }

    /// <summary>
    /// Uses trigger contacts. Each Attack contact costs one of 8 health; touching a player that is
    /// not already hit adds 3 to its hp.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        SoundController refSound = SM.GetComponent<SoundController>();
        PlayerController refPlayer = Player.GetComponent<PlayerController>();

        if (col.CompareTag("Attack"))
        {

            lbhp--;

            AttackController refAt = attack.GetComponent<AttackController>();
            refAt.OnHitEffectEnd();
            refSound.ESPlay(2);

            UIController refUIM = UIM.GetComponent<UIController>();
            refUIM.Hp(lbhp, 8);

        }

        if (col.CompareTag("Player") && !refPlayer.hit)
        {
            refPlayer.HitSet();
            refPlayer.hp += 3;
            refPlayer.HpControl();
            refSound.ESPlay(3);
        }
    }

    /// <summary>
    /// pp splits the player's x at 375, 378 and 381. The checks run in order, so the highest
    /// threshold passed wins: x 380 gives 2. p is bp * 4 + pp, from 0 to 7.
    /// </summary>
    void MotDicision()
    {
        Transform refPL = Player.GetComponent<Transform>();


        pp = 0;

        if (refPL.position.x > 375)
        {
            pp = 1;
        }
        if (refPL.position.x > 378)
        {
            pp = 2;
        }
        if (refPL.position.x > 381)
        {
            pp = 3;
        }


        if(bp == 0)
        {
            if(pp == 0)
            {
                p = 0;
            }
            if (pp == 1)
            {
                p = 1;
            }
            if (pp == 2)
            {
                p = 2;
            }
            if (pp == 3)
            {
                p = 3;
            }
        }
        if (bp == 1)
        {
            if (pp == 0)
            {
                p = 4;
            }
            if (pp == 1)
            {
                p = 5;
            }
            if (pp == 2)
            {
                p = 6;
            }
            if (pp == 3)
            {
                p = 7;
            }
        }

        randm = Random.Range(0, 10);

        // Example: bp 0 with the player at x 380 gives p 2. randm 0–5 picks motion 2, 6–7 picks
        // motion 3 and 8–9 picks motion 7.
        switch (p)
        {
            case 0:
                motion = 7;
                break;
            case 1:
                motion = 3;
                if (randm >= 7) { motion = 7; }
                break;
            case 2:
                motion = 2;
                if (randm >= 6) { motion = 3; }
                if (randm >= 8) { motion = 7; }
                break;
            case 3:
                motion = 2;
                if (randm >= 2) { motion = 4; }
                if (randm >= 8) { motion = 7; }
                break;
            case 4:
                motion = 1;
                if (randm >= 2) { motion = 6; }
                if (randm >= 8) { motion = 8; }
                break;
            case 5:
                motion = 1;
                if (randm >= 6) { motion = 5; }
                if (randm >= 8) { motion = 8; }
                break;
            case 6:
                motion = 5;
                if (randm >= 7) { motion = 8; }
                break;
            case 7:
                motion = 8;
                break;
        }
    }
}
