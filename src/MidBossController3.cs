/*
 * Drives a mid-boss that walks, jumps, dashes and attacks in timed rounds and can take fifteen
 * hits. Once PlayerController.boss is 1, preSet runs once. After that, each time the boss is
 * grounded and nexttime has elapsed, Update measures the player's offset with GetLocation, picks a
 * motion and a move in AttackDicision, and starts them. Between rounds, Update drives the current
 * motion frame by frame, and FixedUpdate applies the horizontal speed x plus any jump impulse.
 * Triggers tagged right and left block movement toward them.
 */
using UnityEngine;


public class MidBossController3 : MonoBehaviour
{
	/// <summary>プレイヤー GameObject型の変数 PLを宣言</summary>
	public GameObject PL;

	/// <summary>サウンドマネージャー GameObject型 SMを宣言</summary>
	public GameObject SM;

	/// <summary>壁 GameObject型の変数 BossWallを宣言</summary>
	public GameObject BossWall;

	/// <summary>攻撃アニメーションオブジェクト GameObject型の変数 Attackを宣言</summary>
	public GameObject Attack;

	/// <summary>攻撃判定オブジェクト GameObject型の変数 Combatを宣言</summary>
	public GameObject Combat;

	/// <summary>上攻撃オブジェクト GameObject型の変数 Waveを宣言</summary>
	public GameObject Wave;

	/// <summary>ビーム GameObject型の変数 Candyを宣言</summary>
	public GameObject Candy;

	/// <summary>採掘HP GameObject型の変数 hptextを宣言</summary>
	public GameObject hptext;

	/// <summary>UIManager GameObject型の変数 UIMを宣言</summary>
	public GameObject UIM;

	/// <summary>セットする為の変数 bool型を宣言</summary>
	bool set;

	/// <summary>モーションを決める用の変数 int型のmotionを宣言</summary>
	int motion = -1;

	/// <summary>移動方向を決める用の変数 int型 moveを宣言</summary>
	int move = -2;


	/// <summary>速さを決める用の変数 float型 dxを宣言</summary>
	float dx = 6;

	/// <summary>向き 右向きは１</summary>
	public float xdire = 1;


	/// <summary>ボスのダッシュ倍率 float型のdushを宣言</summary>
	float dush = 1.5f;

	/// <summary>ジャンプの速さ float型のsvを宣言</summary>
	float sv = 10;

	/// <summary>ボスの体力</summary>
	int mbhp = 15;

	/// <summary>効果音の変数 bool型のseを宣言</summary>
	bool se = true;

	/// <summary>randm int型 randmを宣言</summary>
	int randm;

	/// <summary>距離変数を決めるように x float型のxを宣言</summary>
	float x;

	/// <summary>距離変数を決めるように y float型のyを宣言</summary>
	float y;

	/// <summary>ジャンプできるようにする為の変数 bool型 jumpsetを宣言</summary>
	bool jumpset;

	/// <summary>時間を決める用にする変数 time float型を宣言</summary>
	float time;

	/// <summary>時間を決める用にする変数 nexttime float型を宣言</summary>
	float nexttime;

	/// <summary>float型のdelayを宣言</summary>
	float delay;

	/// <summary> float型のrandを宣言</summary>
	float rand;

	/// <summary> int型のpを宣言</summary>
	int p;

	/// <summary> Vector2型のposを宣言</summary>
	Vector2 pos;

	/// <summary> Vector2型のtempを宣言</summary>
	Vector2 temp;

	/// <summary> bool型のattackを宣言</summary>
	bool attack;


	/// <summary> 地面を決める用の変数Groundを宣言</summary>
	public LayerMask Ground;

	void preSet()
	{
		// 制限時間のスタート位置
		time = Time.time;

		// 制限時間
		nexttime = 3f;

		mbhp = 15;
		UIController ui = UIM.GetComponent<UIController>();
		ui.Hp(mbhp, 15);

		hptext.SetActive(true);

		// Higher levels walk faster and wait less: level 0 gives dx 3 and delay 0.7, while level 2
		// gives dx 5 and delay 0.3.
		switch (StartController.level)
		{

			case 0:
				dx = 3;
				delay = 0.7f;
				break;
			case 1:
				dx = 4;
				delay = 0.5f;
				break;
			case 2:
				dx = 5;
				delay = 0.3f;
				break;
		}
	}

	void Update()
	{
		PlayerController pl = PL.GetComponent<PlayerController>();
		SoundController sm = SM.GetComponent<SoundController>();
		Rigidbody2D myRigid = GetComponent<Rigidbody2D>();
		Transform myTrans = GetComponent<Transform>();

		if (pl.boss == 1 && !set)
		{
			set = true;
			preSet();
		}

		if (mbhp <= 0)
		{
			pl.boss = 2;
			pl.SpeedSet();

			sm.BGMPlay(0);
			sm.ESPlay(5);

			UIController ui = UIM.GetComponent<UIController>();
			ui.Hp(20, 15);

			hptext.SetActive(false);

			Destroy(BossWall);

			Destroy(gameObject);
		}

		// Casts 0.9 units down from the pivot. New rounds start only while this hits the Ground
		// layer, so no action is chosen in mid-air.
		bool landcheck = Physics2D.Linecast(myTrans.position, myTrans.position - myTrans.up * 0.9f, Ground);

		Animator myAnim = GetComponent<Animator>();

		if (pl.boss == 1)
		{
			if (landcheck)
			{
				//次の行動の時間になったら行動を決める
				if (Time.time > time + nexttime)
				{
					time = Time.time;

					attack = false;

					// Extra wait added to each motion's base time. At level 1 it lies between 0.5
					// and 1.0, so a melee round (0.8 base) lasts 1.3 to 1.8 seconds.
					rand = (Random.value * 0.5f) + delay;

					// GetLocation must run first because AttackDicision reads the p it writes.
					GetLocation();
					AttackDicision(p);

					// A nonzero move overrides the facing that AttackDicision set, so a boss
					// walking away from the player also faces away. Only move 0 keeps it facing
					// the player.
					switch (move)
					{
						case -1:
							x = -dx;
							xdire = -1;
							myAnim.SetBool("stop", false);
							myAnim.SetBool("walk", true);
							break;
						case 0:
							x = 0;
							myAnim.SetBool("walk", false);
							myAnim.SetBool("stop", true);
							break;
						case 1:
							x = dx;
							xdire = 1;
							myAnim.SetBool("stop", false);
							myAnim.SetBool("walk", true);
							break;
					}

					switch (motion)
					{
						case 0:
							nexttime = 0.8f + rand;
							break;
						case 1:
							jumpset = true;
							sm.ESPlay(0);
							myAnim.SetBool("jumpDown", false);
							myAnim.SetBool("land", false);
							myAnim.SetTrigger("jumpUp");
							nexttime = 1.6f + rand;
							sm.ESPlay(0);
							break;
						case 2:
							nexttime = 1f + rand;
							// The dash starts at dx times 1.5, and the per-frame branch below
							// drops it back to dx after 0.8 seconds.
							x = x * dush;
							break;
						case 3:
							myAnim.SetTrigger("combat");
							Combat.GetComponent<MidAttackControler>().act = true;
							nexttime = 0.8f + rand;
							sm.ESPlay(6);
							break;
						case 4:
							jumpset = true;
							myAnim.SetBool("jumpADown", false);
							myAnim.SetBool("Aland", false);
							myAnim.SetTrigger("jumpAUp");
							nexttime = 1.7f + rand;
							sm.ESPlay(0);
							se = true;
							break;
						case 5:
							myAnim.SetTrigger("bullet");
							nexttime = 1.3f + rand;
							break;
					}

					temp = myTrans.localScale;
					// Scale x becomes -3.5 when xdire is 1 and 3.5 when xdire is -1.
					temp.x = (3.5f * -xdire);
					myTrans.localScale = temp;
				}
			}
		}

		if (motion > 0)
		{
			switch (motion)
			{
				case 1:
					if (landcheck)
					{
						if (myRigid.velocity.y <= 2)
						{
							myAnim.SetBool("land", true);
						}
					}
					else
					{
						if (myRigid.velocity.y < 0f)
						{
							myAnim.SetBool("jumpDown", true);
						}
					}
					break;
				case 2:
					if (Time.time > time + 0.8f)
					{
						x = dx * xdire;
					}
					break;
				case 3:
					// The melee hitbox is live only from 0.12 to 0.5 seconds into the round. The
					// attack flag, cleared at round start, keeps SetActive from repeating.
					if (!attack && Time.time > time + 0.12f && Time.time < time + 0.5f)
					{
						attack = true;
						Combat.SetActive(true);
					}
					if (attack && Time.time > time + 0.5f)
					{
						attack = false;
						Combat.SetActive(false);
					}
					break;
				case 4:
					if (landcheck)
					{
						// The one-second wait stops this from firing at take-off while the boss
						// still touches the ground. The attack flag makes the wave spawn once per
						// jump.
						if (myRigid.velocity.y <= 1f && Time.time > time + 1)
						{
							myAnim.SetBool("Aland", true);
							if (!attack)
							{
								sm.ESPlay(7);
								attack = true;
								WaveController wc = Wave.GetComponent<WaveController>();
								wc.PreSet();
							}
						}
					}
					else
					{
						if (myRigid.velocity.y < 1 && se)
						{
							myAnim.SetBool("jumpADown", true);
							se = false;
						}
					}
					break;
				case 5:
					if (!attack && Time.time > time + 0.5f)
					{
						attack = true;
						Candy.GetComponent<CandyController>().PreSet();
						sm.ESPlay(1);
					}
					break;
			}
		}
	}

	void FixedUpdate()
	{
		Rigidbody2D myRigid = GetComponent<Rigidbody2D>();

		// Y keeps the physics velocity, so gravity still acts. When Update has raised jumpset, it
		// is replaced with sv for a single step.
		y = myRigid.velocity.y;

		//もしjumpsetがtrueだったら、y＝svにして、jumpsetの値をfalseにする。
		if (jumpset)
		{
			y = sv;
			jumpset = false;
		}
		// Ｘ軸はｘ、Ｙ軸はｙにmyrigidのベロシティーで移動する
		myRigid.velocity = new Vector2(x, y);
	}

	//プレイヤーが攻撃したときにダメージになる
	void OnCollisionEnter2D(Collision2D col)
	{
		SoundController sm = SM.GetComponent<SoundController>();
		PlayerController player = PL.GetComponent<PlayerController>();
		if (col.gameObject.tag == "Attack")
		{
			mbhp--;

			UIController ui = UIM.GetComponent<UIController>();
			ui.Hp(mbhp, 15);

			Attack.GetComponent<AttackController>().OnHitEffectEnd();
			sm.ESPlay(2);
		}

		if (col.gameObject.CompareTag("Player") && player.hit == false)
		{
			player.HitSet();
			player.hp++;
			player.HpControl();
			sm.ESPlay(3);
		}
	}

	void OnTriggerStay2D(Collider2D collider)
	{
		// This runs every physics step while inside the zone, so any x pointing into it is zeroed
		// even after a new round sets it.
		if (collider.CompareTag("right") && x > 0)
		{
			x = 0;
		}
		if (collider.CompareTag("left") && x < 0)
		{
			x = 0;
		}
	}

	void OnTriggerExit2D(Collider2D collider)
	{
		Animator myAnim = GetComponent<Animator>();
		if (collider.CompareTag("right"))
		{
			myAnim.SetBool("stop", false);
			myAnim.SetBool("walk", true);
		}

		if (collider.CompareTag("left"))
		{
			myAnim.SetBool("stop", false);
			myAnim.SetBool("walk", true);
		}
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		Animator myAnim = GetComponent<Animator>();
		if (collider.CompareTag("right"))
		{
			myAnim.SetBool("walk", false);
			myAnim.SetBool("stop", true);
		}
		if (collider.CompareTag("left"))
		{
			myAnim.SetBool("walk", false);
			myAnim.SetBool("stop", true);
		}
	}

	void GetLocation()
	{
		Transform my = GetComponent<Transform>();
		Transform pl = PL.GetComponent<Transform>();

		pos = pl.position - my.position;

		// Buckets the player's x offset: -8 or less gives -3, up to -3 gives -2, up to 0 gives -1,
		// up to 3 gives 1, up to 8 gives 2, and above 8 gives 3. For example, an offset of 5 gives
		// 2, and exactly 0 gives -1.
		p = -3;
		if (pos.x > -8)
			p = -2;
		if (pos.x > -3)
			p = -1;
		if (pos.x > 0)
			p = 1;
		if (pos.x > 3)
			p = 2;
		if (pos.x > 8)
			p = 3;
	}

	void AttackDicision(int para)
	{
		// Chooses the motion from a draw of 0 to 9. Far range gives 10% idle, 20% jump, 20% dash,
		// 20% jump attack and 30% shot. Mid range adds 30% melee. Near range has no shot and 30%
		// melee.
		randm = Random.Range(0, 10);
		switch (Mathf.Abs(para))
		{
			case 3:
				motion = 0;
				if (randm >= 1) motion = 1;
				if (randm >= 3) motion = 2;
				if (randm >= 5) motion = 4;
				if (randm >= 7) motion = 5;
				break;
			case 2:
				motion = 0;
				if (randm >= 1) motion = 1;
				if (randm >= 2) motion = 2;
				if (randm >= 3) motion = 3;
				if (randm >= 6) motion = 4;
				if (randm >= 8) motion = 5;
				break;
			case 1:
				motion = 0;
				if (randm >= 2) motion = 1;
				if (randm >= 4) motion = 2;
				if (randm >= 5) motion = 3;
				if (randm >= 8) motion = 4;
				break;
		}

		// A second draw picks the move. At mid or far range the boss walks toward the player 80%
		// of the time and stands still 20%. At near range it goes right 40%, left 40% and stands
		// 20%.
		randm = Random.Range(0, 10);
		switch (para)
		{
			case -3:
				move = -1;
				if (randm >= 8) move = 0;
				break;
			case -2:
				move = -1;
				if (randm >= 8) move = 0;
				break;
			case -1:
				move = 1;
				if (randm >= 4) move = -1;
				if (randm >= 8) move = 0;
				break;
			case 1:
				move = 1;
				if (randm >= 4) move = -1;
				if (randm >= 8) move = 0;
				break;
			case 2:
				move = 1;
				if (randm >= 8) move = 0;
				break;
			case 3:
				move = 1;
				if (randm >= 8) move = 0;
				break;
		}

		// Jump attacks and shots are made standing, and a dash always heads toward the player.
		if (motion == 4 | motion == 5)
		{
			move = 0;
		}
		if (motion == 2)
		{
			if (para > 0) move = 1;
			if (para < 0) move = -1;
		}

		// Reads the field p, which equals para when called from Update. The boss faces right only
		// when the player's offset is above 0.
		if (p > 0)
		{
			xdire = 1;
		}
		else
		{
			xdire = -1;
		}
	}
}
