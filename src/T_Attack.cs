/*
 * Launches the T_Player's shot. PreAni puts it 0.6 units right of the player, sends it right and
 * restarts its animation with the collider on. On hitting an "Enemy" trigger it hides the enemy,
 * plays es2 on MC and clears the player's attack flag so it can fire again. It then switches to
 * the "Hit" animation with the collider off.
 */
using UnityEngine;

public class T_Attack : MonoBehaviour
{
    public GameObject PL;
    public GameObject MC;
    public AudioClip es2;
    public LayerMask Ground;
    public void PreAni()
    {
        T_Player Tp = PL.GetComponent<T_Player>();
        Transform Ptr = PL.GetComponent<Transform>();

        Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();
        Transform tr = GetComponent<Transform>();
        Vector2 pos = Ptr.position;
        pos.x += 0.6f;
        pos.y += 0.0f;
        tr.position =  pos;

        // With dps and dfs at 4, as T_Player.Start sets them, the speed is 4 + 4 + 2 = 10.
        rigidBody.velocity = new Vector2(Tp.dps + Tp.dfs + 2, 0);



        Animator anim = GetComponent<Animator>();

        gameObject.SetActive(true);
        anim.SetTrigger("Sta");
        GetComponent<Collider2D>().enabled = true;
    }

    public void OnHitEffectEnd()
    {
        gameObject.SetActive(false);
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        // 敵のタグが着いたオブジェクトに衝突した時
        if (coll.CompareTag("Enemy"))
        {
            // 敵オブジェクトを非表示にする
            coll.gameObject.SetActive(false);

            AudioSource audio = MC.GetComponent<AudioSource>();
            audio.PlayOneShot(es2);

            T_Player pla = PL.GetComponent<T_Player>();
            pla.attack = false;
            GetComponent<Collider2D>().enabled = false;
            GetComponent<Animator>().SetTrigger("Hit");

        }
    }
}
