/*
 * Runs a one-shot animated hazard tied to the LB boss. preSet rearms it and fires the "St"
 * trigger; Update follows the animation, playing sound 12 once after 60% and hiding itself at the
 * end. A "Player" contact raises the player's hp once per activation, and an "Attack" contact
 * takes one point off LB's mbhp and redraws the UI gauge against a maximum of 20.
 */
using UnityEngine;

public class SepCakeController : MonoBehaviour {
    public GameObject PL;
    public GameObject LB;
    public GameObject SM;
    public GameObject UIM;
    public bool se;
    private bool hit;
    public void preSet()
    {
        // Clearing hit lets the player be hit once per activation.
        hit = false;
        gameObject.SetActive(true);

        Animator anim = GetComponent<Animator>();

        anim.SetTrigger("St");


    }
    // Update is called once per frame
    void Update () {

        Animator anim = GetComponent<Animator>();

        AnimatorStateInfo StateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // A normalizedTime of 1 means the clip has played through once, so the object hides and
        // reactivates LB if LB was off.
        if(StateInfo.normalizedTime >= 1.0f)
        {
            if (!LB.activeSelf) {
                LB.SetActive(true);
            }
            se = false;
            gameObject.SetActive(false);
        }

        LasBossController3 lb = LB.GetComponent<LasBossController3>();
        if(lb.mbhp == 0)
        {
            lb.End();
            gameObject.SetActive(false);
        }

        // se lets sound 12 play only once per activation. It is also cleared when the clip ends.
        if(se &&  StateInfo.normalizedTime >= 0.6)
        {
            se = false;
            SM.GetComponent<SoundController>().ESPlay(12);
        }

    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        PlayerController p = PL.GetComponent<PlayerController>();
        if (!hit && col.gameObject.tag == "Player")
        {
            hit = true;
            p.hp += 1;
            p.HitSet();
            p.HpControl();
            SM.GetComponent<SoundController>().ESPlay(3);
        }

        

        if (col.gameObject.tag == "Attack")
        {
            col.gameObject.SetActive(false);
            p.attack = false;
            LasBossController3 lb = LB.GetComponent<LasBossController3>();
            lb.mbhp -= 1;
            SM.GetComponent<SoundController>().ESPlay(2);
            UIController uic = UIM.GetComponent<UIController>();
            uic.Hp(lb.mbhp,20);
            

        }
    }
}
