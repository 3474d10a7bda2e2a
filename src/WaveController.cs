/*
 * A short-lived wave from the MB object. PreSet arms it, starts "St" and places it 2 units from MB
 * in the MBc.xdire direction. It mirrors the scale to face that way and sends it at speed 4.
 * Update hides it 0.6 s after PreSet. The first "Player" contact while armed plays sound 3 and
 * adds 2 to the player's hp.
 */
using UnityEngine;

public class WaveController : MonoBehaviour {
    public GameObject PL;
    public GameObject MB;
    public GameObject SM;
    private float time;

    public bool act;

    public void PreSet()
    {
        act = true;
        time = Time.time;
        Transform MBtr = MB.GetComponent<Transform>();
        MidBossController3 MBc = MB.GetComponent<MidBossController3>();
        Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();
        Transform tr = GetComponent<Transform>();
        gameObject.SetActive(true);
        Animator anim = GetComponent<Animator>();
        anim.SetTrigger("St");
        Vector2 pos;
        pos.x = MBtr.position.x + 2f * MBc.xdire;
        pos.y = tr.position.y;
        tr.position = pos;
        // With xdire 1, the scale becomes (-4, 4), flipping the sprite horizontally.
        pos.x = 4 * -MBc.xdire;
        pos.y = 4;
        tr.localScale = pos;
        rigidBody.velocity = new Vector2(4 * MBc.xdire, 0);
    }
	
	// Update is called once per frame
	void Update () {

        if(Time.time > time + 0.6f){
            gameObject.SetActive(false);
        }
	}

    void OnCollisionEnter2D( Collision2D coll)
    {
        if (act &&coll.gameObject.tag == "Player")
        {
            act = false;
            SoundController sc = SM.GetComponent<SoundController>();
            sc.ESPlay(3);
            PlayerController pla = PL.GetComponent<PlayerController>();
            pla.hp += 2;
            pla.HitSet();
            pla.HpControl();

        }
    }
}
