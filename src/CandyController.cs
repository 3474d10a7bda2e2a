/*
 * A short-lived object set up beside MB. PreSet picks one of the first three sprites at random,
 * starts an animation chosen by MB's facing, moves CA 1 unit ahead of MB and mirrors this object's
 * scale; Update deactivates it 1.4 seconds later. Player contact adds 2 to player.hp and plays
 * ESPlay(3). Attack contact plays ESPlay(2), starts AT's OnHitEffect and clears player.attack.
 */
using UnityEngine;

public class CandyController : MonoBehaviour {
    public GameObject PL;
    public GameObject MB;
    public GameObject SM;
    public GameObject AT;
    public GameObject CA;
    public Sprite[] color;
    float time;

    // Use this for initialization
    public void PreSet () {
        time = Time.time;
        var Midtrans = MB.GetComponent<Transform>();
        var MidController = MB.GetComponent<MidBossController3>();
        var trans = GetComponent<Transform>();
        var Candytrans = CA.GetComponent<Transform>();
        var spriteRenderer = GetComponent<SpriteRenderer>();
        gameObject.SetActive(true);
        // Random.Range with int bounds excludes 3, so color needs at least three sprites.
        spriteRenderer.sprite = color[Random.Range(0, 3)];
		if(MidController.xdire > 0){
            GetComponent<Animator>().SetTrigger("St+");
        }
        else{
            GetComponent<Animator>().SetTrigger("St-");
        }

        Vector2 pos;
        var p  = Midtrans.position;
        pos.x = p.x + 1f * MidController.xdire;
        pos.y = Candytrans.position.y;
        Candytrans.position = pos;
        // pos is reused as the scale: xdire 1 gives (-3.5, 3.5), flipping the sprite horizontally.
        pos.x = 3.5f * -MidController.xdire;
        pos.y = 3.5f;
        trans.localScale = pos;
    }
	
	// Update is called once per frame
	void Update () {
	    if(Time.time > time + 1.4f){
            gameObject.SetActive(false);
        }
	}

    void OnTriggerEnter2D(Collider2D coll){
        var player = PL.GetComponent<PlayerController>();

        if (coll.CompareTag("Player")) {
            SoundController SC = SM.GetComponent<SoundController>();
            SC.ESPlay(3);
            player.hp = player.hp + 2;
            player.HitSet();
            player.HpControl();
            gameObject.SetActive(false);
        }
        if (coll.CompareTag("Attack")) {
            SoundController SC = SM.GetComponent<SoundController>();
            SC.ESPlay(2);
            gameObject.SetActive(false);
            var attack = AT.GetComponent<AttackController>();
            attack.OnHitEffect();
            player.attack=false;
        }
    }

}
