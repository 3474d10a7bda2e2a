/*
 * Launches a shot from beside the mid-boss. preSet places it 2 units left of and 1 up from the
 * boss and starts a timer. The next physics step throws it, and it hides itself 3 seconds after
 * preSet. It hurts the player on contact unless they are already hit.
 */
using UnityEngine;

public class MidShootController : MonoBehaviour
{
	/// <summary>ボス GameObject型の変数 MidBossを宣言</summary>
	public GameObject MidBoss;

	/// <summary>プレイヤー（メインキャラクター）GameObject型の変数 PLを宣言</summary>
	public GameObject PL;

	/// <summary>サウンドマネージャー GameObject型 SMを宣言</summary>
	/// サウンドを割り当てる用の変数
	public GameObject SM;

	/// <summary>発射開始 bool型の変数 startを宣言</summary>
	bool start;

	/// <summary>タイマー時間 float型の変数 timeを宣言</summary>
	float time;

	public void preSet()
	{
		Transform boss = MidBoss.GetComponent<Transform>();
		Transform my = GetComponent<Transform>();

		Vector2 pos = boss.position;
		my.position = pos + new Vector2(-2, 1);

		start = true;

		time = Time.time;
	}

	void Update()
	{
		//発射から3秒経ったら非表示にする
		if (gameObject.activeSelf && Time.time > time + 3)
		{
			gameObject.SetActive(false);
		}
	}

	void FixedUpdate()
	{
		if (start)
		{
			start = false;
			Rigidbody2D myRigid = GetComponent<Rigidbody2D>();
			// Velocity is set only once (8 left, 3 up), and afterwards the Rigidbody carries the
			// shot on its own.
			myRigid.velocity = new Vector2(-8, 3);
		}
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		//PlayerControllerのGetComponent関数でPLを扱う宣言をする
		PlayerController player = PL.GetComponent<PlayerController>();

		if (col.gameObject.tag == "Player" && player.hit == false)
		{
			player.HitSet();
			player.hp++;
			player.HpControl();
			SM.GetComponent<SoundController>().ESPlay(3);
		}
	}
}
