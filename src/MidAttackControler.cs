/*
 * Hit zone for the mid boss's Attack move: the first Player trigger contact while act is true adds
 * 1 to the player's hp and clears act, which MidBossController sets back when it hides this
 * object.
 */
using UnityEngine;

public class MidAttackControler : MonoBehaviour
{

    public GameObject PL;
    public GameObject SM;

    public bool act = true;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag("Player") && act)
        {
            act = false;
            PlayerController refPlayer = PL.GetComponent<PlayerController>();
            refPlayer.HitSet();
            refPlayer.hp++;
            refPlayer.HpControl();
            SoundController refSound = SM.GetComponent<SoundController>();
            refSound.ESPlay(3);
        }
    }
}
