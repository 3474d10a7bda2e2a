/*
 * Launches an object from a fixed spot toward the player. preSet must run first to activate, place
 * and aim it. A collision with an Attack, Ground or Player object deactivates it, and a Player hit
 * also adds 2 to player.hp, calls HitSet and HpControl, and calls ESPlay(3) on SM's
 * SoundController.
 */
using UnityEngine;

public class AimController : MonoBehaviour {
    public GameObject PL;
    public GameObject SM;
    float t = 2.0f;
    float g = 4f;
    float r = 3.3f;


    // Use this for initialization
    public void preSet () {
        gameObject.SetActive(true);
        var Playertrans = PL.GetComponent<Transform>();
        var rb = GetComponent<Rigidbody2D>();
        var trans = GetComponent<Transform>();
        trans.position = new Vector2 (226.5f, 4f);
        var dire = Playertrans.position - trans.position;
        // Ballistic aim uses dx/t horizontally and dy/t + g*t/2 vertically, then scales by r. With
        // the player at (230.5, 4), dire is (4, 0) and the velocity is (2, 4) * 3.3 = (6.6, 13.2).
        rb.velocity = new Vector2(dire.x / t, (dire.y/t)+(g*t/2)) * r;
    }

    void OnCollisionEnter2D(Collision2D col){
        var player = PL.GetComponent<PlayerController>();

        if(col.gameObject.tag == "Attack") {
            gameObject.SetActive(false);
            player.attack = false;
        }
        if(col.gameObject.tag == "Ground"){
            gameObject.SetActive(false);
        }
        if (col.gameObject.tag == "Player") {
            gameObject.SetActive(false);
            player.hp = player.hp + 2;
            player.HitSet();
            player.HpControl();
            SM.GetComponent<SoundController>().ESPlay(3);
        }
    }
}
