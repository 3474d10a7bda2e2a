/*
 * Drives the player's attack object. PreAni places it 0.6 units ahead of the player in the facing
 * direction, sets its speed, starts the "Sta" animation and enables its collider. Update ends it
 * when the animation finishes or ground is touched, while an Enemy trigger destroys that enemy and
 * starts the hit effect. The ending paths in Update and OnHitEffect clear player.attack.
 */
using UnityEngine;

public class AttackController : MonoBehaviour {
    public GameObject PL;
    public GameObject SM;
    public LayerMask Ground;

    // Use this for initialization
    public void PreAni () {
        var player = PL.GetComponent<PlayerController>();
        var Playertrans = PL.GetComponent<Transform>();
        var rb = GetComponent<Rigidbody2D>();
        var trans = GetComponent<Transform>();

        Vector2 PlayerPos = Playertrans.position;
        Vector2 AttPos;
        // With the player at x 10 and xdire -1, the attack appears at x 9.4.
        AttPos.x = PlayerPos.x + 0.6f * player.xdire;
        AttPos.y = PlayerPos.y;

        trans.position = AttPos;
        // Horizontal speed is player.x + player.framespeed plus 4 in the facing direction; for
        // example, x 0, framespeed 3 and xdire 1 give 7.
        rb.velocity = new Vector2(player.x + player.framespeed + 4f * player.xdire, 0);

        Animator animator = GetComponent<Animator>();
        animator.SetTrigger("Sta"); 
        // Re-enabled here because OnHitEffect turns the collider off.
        GetComponent<Collider2D>().enabled = true;
    }

    void Update () {
        Animator animator = GetComponent<Animator>();
        AnimatorStateInfo animeInfo = animator.GetCurrentAnimatorStateInfo(0);
        var player = PL.GetComponent<PlayerController>();

        if (animeInfo.normalizedTime >= 1.0f) {
            player.attack=false;
            gameObject.SetActive(false);
        }
        // Skips the ground test when the animation check above has just deactivated the object.
        if (gameObject.activeSelf){
            var trans = GetComponent<Transform>();
            // Tests a 0.4-unit segment centred on the attack along its local x axis; touching any
            // collider on the Ground layer ends the attack.
            bool isHit = Physics2D.Linecast(trans.position + trans.right * 0.2f, trans.position - trans.right * 0.2f, Ground);
            if (isHit){
                player.attack=false;
                gameObject.SetActive(false);
            }
        }
    }
    
    void OnTriggerEnter2D(Collider2D coll){
        if(coll.tag =="Enemy"){
            Destroy(coll.gameObject);
            SoundController SC = SM.GetComponent<SoundController>();
            SC.ESPlay(2);
            OnHitEffect(); 
        }
    }

    public void OnHitEffect(){
        Animator animator = GetComponent<Animator>();
        animator.SetTrigger("Hit");

        // With the collider off, this attack cannot hit further enemies while the Hit animation
        // plays.
        GetComponent<Collider2D>().enabled = false;
        var player = PL.GetComponent<PlayerController>();
        player.attack=false;
    }

    public void OnHitEffectEnd(){
        // Deactivates the attack; OnHitEffect does not do so itself.
        gameObject.SetActive(false);
    }
}
