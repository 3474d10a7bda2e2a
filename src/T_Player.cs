/*
 * Controls the tutorial player. Update reads tutorial progress, input and ground contact and picks
 * an animation mode, and FixedUpdate applies the velocities. Jumping and shooting T_Attack work
 * only while TutorialController.index is 5 to 12, and MC is moved right at dfs until index reaches
 * 13. Trigger zones tagged "left" or "right" block input toward them. "HP" pickups reset hp, and
 * "Enemy" contacts are either a stomp or add to hp with a one-second flash.
 */
using UnityEngine;

public class T_Player : MonoBehaviour
{
    /// <summary>
    /// Start replaces these 6s with 4.
    /// </summary>
    private float framespeed = 6f;
    public float dfs = 6f;
    public float dps = 6f;

    private bool fin;
    private bool jump;
    private bool jumpset;
    private float x;
    /// <summary>
    /// Upward speed applied on the one physics step after a jump press.
    /// </summary>
    private float sv = 10f;
    private float y;
    public LayerMask Ground;
    public LayerMask Enemy;
    public GameObject[] hpobj;
    public bool boss = false;
    public bool lasboss = false;
    public int hp = 2;
    /// <summary>
    /// Mode codes: 1 walk, 2 stop, 3 rising, 4 falling, 5 landing. preanimode holds the same code
    /// for the clip actually playing.
    /// </summary>
    private int animode = 1;
    private int preanimode = 1;
    private string aniClip = string.Empty;
    private float attime;
    private float framespeedx = 5f;
    private bool right;
    private bool left;
    public bool attack;
    public GameObject MC;
    public GameObject AttackObj;
    public GameObject TC;

    private bool hit = false;
    private float hittime;
    private float alpha;

    public AudioClip[] es;
    private float framespeedy;
    /// <summary>
    /// Vertical force on MC when the player drifts too far above or below it.
    /// </summary>
    private float cff = 200;
    private bool cont;

    void Start()
    {
        HpControl();
        framespeed = 4f;
        dps = 4f;
        dfs = 4f;
    }



    void Update()
    {
        TutorialController tc = TC.GetComponent<TutorialController>();
        if (tc.index > 4 && tc.index < 13)
        {
            cont = true;
        }
        else {
            cont = false;
        }

        if (tc.index == 13)
        {
            fin = true;
        }

        SpriteRenderer sr = GetComponent<SpriteRenderer>();

        if (hit && Time.time > hittime + 1.0f)
        {
            hit = false;
            sr.color = new Color(1, 1, 1, 1);
        }
        if (hit)
        {
            // The green and blue channels swing between 0.2 and 1.0, so the sprite pulses red
            // until the one-second check above restores white.
            alpha = Mathf.Abs(Mathf.Sin(Time.time * 20f)) * 0.8f;
            sr.color = new Color(1, 0.2f + alpha, 0.2f + alpha, 1);
        }



        Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();
        Transform tr = GetComponent<Transform>();
        x = Input.GetAxis("Horizontal");

        // x spans -dps to dps. With dps 4, full left input gives a body speed of 4 - 4 + 0.2 =
        // 0.2, so the player never moves backward.
        x *= dps;



        // The ground probe is a line one unit below the centre, from 0.1 right to 0.8 left, tested
        // against the Ground layer.
        var isGrounded = Physics2D.Linecast(
            tr.position - tr.up * 1.0f + tr.right * 0.1f,
            tr.position - tr.up * 1.0f - tr.right * 0.8f,
            Ground
        );
        if (isGrounded)
        {
            // On the ground, a horizontal speed under 0.7 either way counts as standing.
            if (rigidBody.velocity.x < 0.7 && rigidBody.velocity.x > -0.7)
            {
                animode = 2;
            }
            else
            {
                animode = 1;
            }
            // jumpset is cleared only after FixedUpdate applies sv, so landing is detected only
            // after a jump has started and the upward speed has fallen to 2 or below.
            if (jump && !jumpset)
            {
                if (rigidBody.velocity.y <= 2)
                {
                    jump = false;
                    animode = 5;
                }
            }
        }
        else
        {
            if (rigidBody.velocity.y > 0)
            {
                animode = 3;
            }
            else
            {
                animode = 4;
            }
        }




        //アニメーション


        Animator anim = GetComponent<Animator>();

        // A jump sets the animator bools at once, but the velocity waits for FixedUpdate through
        // jumpset.
        if (Input.GetButtonDown("Jump"))
        {
            if (isGrounded && cont)
            {
                jump = true;
                jumpset = true;
                animode = 3;
                anim.SetBool("jumpDown", false);
                anim.SetBool("land", false);
                anim.SetBool("stop", false);
                anim.SetBool("walk", false);
                anim.SetBool("jumpUp", true);

                



                Sound(0);

            }
        }

        // attack blocks a new shot until 0.5 s pass or T_Attack clears it on a hit.
        if (Input.GetButtonDown("Fire1") && !attack && cont)
        {
            attack = true;
            attime = Time.time;
            AttackObj.SetActive(true);

            T_Attack ta = AttackObj.GetComponent<T_Attack>();
            ta.PreAni();

            Sound(1);
        }
        if (attack && Time.time > attime + 0.5f)
        {
            attack = false;
            AttackObj.SetActive(false);
        }


        AnimatorClipInfo acInfo = anim.GetCurrentAnimatorClipInfo(0)[0];
        Debug.Log("AnimationClip =" + acInfo.clip.name);
        aniClip = acInfo.clip.name;

        // The playing clip's name is mapped to a mode, so AniControl runs only when the chosen
        // mode differs from what is showing.
        if (aniClip == "walk")
        {
            preanimode = 1;
        }
        if (aniClip == "stop")
        {
            preanimode = 2;
        }
        if (aniClip == "jumpUp")
        {
            preanimode = 3;
        }
        if (aniClip == "jumpDown")
        {
            preanimode = 4;
        }
        if (aniClip == "land")
        {
            preanimode = 5;
        }
        if (preanimode != animode)
        {
            AniControl();
        }


        //MCオブジェクト

        Transform MCtr = MC.GetComponent<Transform>();

        // Player position minus MC position. MC is pushed up by cff when the player is over 2
        // units higher, and down by twice cff when the player is over 0.5 lower.
        Vector2 diff = tr.position - MCtr.position;
        if (!fin)
        {
            framespeedx = dfs;
        }
        else
        {
            framespeedx = 0;
        }


        if (fin)
        {
            framespeedy = 0;
        }
        else {

            framespeedy = 0;  
            if(diff.y > 2.0f)
            {
                framespeedy = cff;
            }
            if (diff.y < -0.5f)
            {
                framespeedy = -cff * 2;
            }
        }
        




    }
    void FixedUpdate()
    {
        // A zone blocks only movement into it. Inside a "left" zone negative input is dropped, but
        // rightward input still works.
        if (left)
        {
            if (x < 0)
            {
                x = 0;
            }
        }
        if (right)
        {
            if (x > 0)
            {
                x = 0;
            }
        }

        Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();


        // On a jump, the vertical velocity is replaced by sv for one step. Otherwise the current
        // vertical speed, including gravity, is kept.
        if (jumpset)
        {
            y = sv;
            jumpset = false;
        }
        else {
            y = rigidBody.velocity.y;
        }

        // The 0.2 on top of framespeed keeps the body moving right even against full opposing
        // input.
        rigidBody.velocity = new Vector2(framespeed + x + 0.2f, y);


        Rigidbody2D MCrigidBody = MC.GetComponent<Rigidbody2D>();

       MCrigidBody.AddForce(new Vector2(0f, framespeedy));

        MCrigidBody.velocity = new Vector2(framespeedx, 0);

    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.CompareTag("left"))
        {

            left = false;
        }

        if (collider.CompareTag("right"))
        {

            right = false;
        }
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag("left"))
        {

            left = true;
        }

        if (collider.CompareTag("right"))
        {

            right = true;
        }

        if (collider.CompareTag("HP"))
        {
            hp = 1;
            HpControl();
            Sound(4);
            Destroy(collider.gameObject);
        }


        if (collider.CompareTag("Enemy"))
        {
            // The stomp probe is a line one unit below the centre, half a unit each side, tested
            // against the Enemy layer. A hit plays sound 2; otherwise hp rises and the flash
            // starts. In both cases the enemy is hidden.
            Transform tr = GetComponent<Transform>();
            var isEnemy = Physics2D.Linecast(
            tr.position - tr.up * 1.0f - tr.right * 0.5f,
            tr.position - tr.up * 1.0f + tr.right * 0.5f,
            Enemy
            );
            if (isEnemy)
            {
                Sound(2);
            }
            else
            {
                hp++;
                HpControl();
                Sound(3);
                hit = true;
                hittime = Time.time;
            }
                collider.gameObject.SetActive(false);
                
           
        }

    }

    /// <summary>
    /// hp is clamped to 1 through 10, and only hpobj[hp - 1] is shown; with hp 3, only element 2.
    /// If hpobj is shorter than hp, none shows.
    /// </summary>
    void HpControl()
    {
        if(hp > 10)
        {
            hp = 10;
        }
        if (hp < 1)
        {
            hp = 1;
        }
        int i;
        

        for (i = 0; i < hpobj.Length; i++)
        {

            if (i == hp - 1)
            {
                hpobj[i].SetActive(true);
            }
            else
            {
                hpobj[i].SetActive(false);
            }

        }
    }

    /// <summary>
    /// Each case sets only the bools it lists, and the others keep their earlier values.
    /// </summary>
    void AniControl()
    {
        Animator anim = GetComponent<Animator>();

        switch (animode)
        {
            case 1:
                anim.SetBool("stop", false);
                anim.SetBool("jumpUp", false);
                anim.SetBool("walk", true);
                break;
            case 2:
                anim.SetBool("walk", false);
                anim.SetBool("jumpUp", false);
                anim.SetBool("stop", true);
                break;
            case 3:
                anim.SetBool("land", false);
                anim.SetBool("jumpUp", true);
                break;
            case 4:
                anim.SetBool("land", false);
                anim.SetBool("jumpUp", true);
                anim.SetBool("jumpDown", true);
                break;
            case 5:
                anim.SetBool("jumpUp", false);
                anim.SetBool("jumpDown", false);
                anim.SetBool("land", true);
                break;

        }
    }

    void Sound(int st)
    {
        AudioSource audioS = MC.GetComponent<AudioSource>();

        audioS.PlayOneShot(es[st]);
    }

}
