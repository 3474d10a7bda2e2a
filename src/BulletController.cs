/*
 * A shot that starts its "shoot" animation in preSet and deactivates when that animation ends or
 * on contact. An Attack contact cancels it and clears player.attack. A Player contact adds 1 to
 * player.hp only while player.hit is false, except in stage 2 with StartController.boss 1, where
 * it always does.
 */
using UnityEngine;

public class BulletController : MonoBehaviour {
    public GameObject PL;
    public GameObject SM;

	// Use this for initialization
	public void preSet() {
        gameObject.SetActive(true);
        Animator animator = GetComponent<Animator>();
        animator.SetTrigger("shoot");
	}
	
	// Update is called once per frame
	void Update () {
        Animator animator = GetComponent<Animator>();
        if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f){
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D col){
        var player = PL.GetComponent<PlayerController>();

        if(col.CompareTag("Attack")) {
            gameObject.SetActive(false);
            player.attack=false;
            return;
        }
        if(col.CompareTag("Player")){
            if (StartController.stage == 2 && StartController.boss == 1){
                player.hp++;
                player.HitSet();
                player.HpControl();
                SM.GetComponent<SoundController>().ESPlay(3);
            }
            else if(!player.hit){
                player.hp++;
                player.HitSet();
                player.HpControl();
                SM.GetComponent<SoundController>().ESPlay(3);
            }
            // Deactivates on any Player contact, including when the hit flag blocked the hp
            // change.
            gameObject.SetActive(false);
        }
    }
}
