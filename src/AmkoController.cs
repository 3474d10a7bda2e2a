/*
 * Deactivates itself once its animation has played through, or earlier on contact. An Attack
 * collider clears player.attack and starts that attack's OnHitEffect. The Player collider adds 1
 * to player.hp, calls HitSet and HpControl, and plays ESPlay(3).
 */
using UnityEngine;

public class AmkoController : MonoBehaviour {
    public GameObject PL;
    public GameObject SM;

	// Update is called once per frame
	void Update () {
        Animator animator = GetComponent<Animator>();
        // normalizedTime reaches 1.0 at the end of the first pass through the current layer-0
        // state.
        if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f){
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D col){
        var player = PL.GetComponent<PlayerController>();

        if(col.CompareTag("Attack")) {
            gameObject.SetActive(false);
            player.attack = false;
            var attack = col.gameObject.GetComponent<AttackController>();
            if (attack != null){
                attack.OnHitEffect();
            }
            
        }
        if (col.CompareTag("Player")) {
            gameObject.SetActive(false);
            player.hp++;
            player.HitSet();
            player.HpControl();
            SM.GetComponent<SoundController>().ESPlay(3);
        }
    }
}
