/*
 * Runs a mid-boss that fires timed bullet volleys at the player and is beaten after ten hits.
 * Nothing happens until PlayerController.boss becomes 1, which triggers preSet once. After that,
 * Update fires a volley whenever nexttime seconds have passed, using MotDicision to choose the
 * pattern. OnTriggerEnter2D takes hits from the player's attack and hurts the player on contact.
 * At zero hit points the boss sets boss to 2, removes the wall, shows the floors and destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class MidBossController2 : MonoBehaviour
{
	/// <summary>プレイヤー（メインキャラクター）GameObject型の変数 refObj2を宣言</summary>
	/// プレイヤーを割り当てる用の変数
	public GameObject refObj2;

	/// <summary>サウンドマネージャー GameObject型 SMを宣言</summary>
	/// サウンドを割り当てる用の変数
	public GameObject SM;

	/// <summary>攻撃アニメーション GameObject型の変数attackを宣言</summary>
	/// 攻撃アニメーションを割り当てる変数
	public GameObject attack;

	/// <summary>壁 GameObject型の変数 BossWallを宣言</summary>
	/// 壁を割り当てる用の変数
	public GameObject BossWall;

	/// <summary>床 GameObject型の変数 stepを宣言</summary>
	/// 床を割り当てる用の変数
	public GameObject[] step;

	/// <summary>弾 GameObject型の変数 bulletを宣言</summary>
	/// 弾を割り当てる時用の変数
	public GameObject[] bullet;

	/// <summary>照準 GameObject型の変数 aimを宣言</summary>
	/// 照準を割り当てる用の変数
	public GameObject aim;

	/// <summary>採掘HP GameObject型の変数 hptextを宣言</summary>
	/// 採掘HPを割り当てる用の変数
	public GameObject hptext;

	/// <summary>UI GameObject型の変数 UIMを宣言</summary>
	public GameObject UIM;

	/// <summary>bool型の変数 setを宣言</summary>
	/// 戦闘開始時の初期設定を済ませたか
	bool set;

	/// <summary>弾の動作を決める用の変数motion</summary>
	/// 弾の動作を決める用の変数
	int motion;

	/// <summary>
	/// Drawn from 0 to 3 in MotDicision. Only 3 switches to the aimed shot, so about one volley in
	/// four is aimed.
	/// </summary>
	int randm;

	/// <summary>制限時間決める用の変数time</summary>
	float time;

	/// <summary>制限時間決める用の変数nexttime</summary>
	float nexttime;


	/// <summary>
	/// Whole seconds between volleys after the first one, set from the level in preSet: 5, 4 or 3.
	/// </summary>
	int delay;

	/// <summary>弾を打つタイミングを決める用の変数randを宣言</summary>
	/// 弾を打つタイミングを決める用の変数
	float rand;


	/// <summary>ループ用の変数 iを宣言</summary>
	int i;

	/// <summary>プレイヤーの位置（左右）を決める用の変数 pを宣言</summary>
	int p;

	/// <summary>HP 採掘HPを割り当てる用の変数 </summary>
	int mbhp = 10;


	void preSet()
	{
		// 制限時間のスタート位置
		time = Time.time;

		// 制限時間
		nexttime = 1.7f;

		mbhp = 10;
		UIController ui = UIM.GetComponent<UIController>();
		// The second argument is the maximum, so the bar starts full at 10 of 10.
		ui.Hp(mbhp, 10);

		hptext.SetActive(true);

		switch (StartController.level)
		{
			case 0:
				delay = 5;
				break;
			case 1:
				delay = 4;
				break;
			case 2:
				delay = 3;
				break;
		}
	}

	void Update()
	{
		//PlayerコントロールのGetComponentでrefObj2を使用する宣言
		PlayerController pl = refObj2.GetComponent<PlayerController>();
		SoundController sm = SM.GetComponent<SoundController>();

		// The set flag keeps preSet from running again during the fight, which would reset the hit
		// points and the timer.
		if (pl.boss == 1 && !set)
		{
			set = true;
			preSet();
		}

		// HPが0になったらボスを倒した処理
		if (mbhp <= 0)
		{
			UIController ui = UIM.GetComponent<UIController>();
			ui.Hp(15, 10);
			hptext.SetActive(false);

			pl.boss = 2;
			pl.SpeedSet();

			sm.BGMPlay(0);
			sm.ESPlay(11);

			Destroy(BossWall);

			// The floors in step appear only once the boss is beaten.
			for (i = 0; i < step.Length; i++)
			{
				step[i].SetActive(true);
			}

			Destroy(gameObject);
		}

		//弾
		if (pl.boss == 1)
		{
			if (Time.time > time + nexttime)
			{
				time = Time.time;

				MotDicision();

				// Random.Range with int bounds 0 and 1 returns only 0, so the interval is delay
				// times 1.017. At level 1 that is 4 × 1.017 = 4.068 seconds.
				rand = (Random.Range(0, 1) + delay) * 1.017f;

				switch (motion)
				{
					//１パターン目の攻撃
					case 1:
						nexttime = rand;

						// Pattern 1 uses bullet slots 0 to 7 and pattern 2 uses slots 8 to 15, so
						// bullet needs at least sixteen entries.
						for (i = 0; i <= 7; i++)
						{
							BulletController bc = bullet[i].GetComponent<BulletController>();
							bc.preSet();
						}
						sm.ESPlay(6);
						break;

					// ２パターン目の攻撃
					case 2:

						nexttime = rand;

						for (i = 8; i <= 15; i++)
						{
							BulletController bc = bullet[i].GetComponent<BulletController>();
							bc.preSet();
						}
						sm.ESPlay(6);
						break;


					// ３パターン目の攻撃
					case 3:

						nexttime = rand;

						AimController aimController = aim.GetComponent<AimController>();
						aimController.preSet();
						sm.ESPlay(5);
						break;
				}
			}
		}
	}

	//プレイヤーが攻撃したときにダメージになる
	void OnTriggerEnter2D(Collider2D col)
	{
		SoundController sm = SM.GetComponent<SoundController>();
		PlayerController pl = refObj2.GetComponent<PlayerController>();
		if (col.CompareTag("Attack"))
		{
			mbhp--;

			attack.GetComponent<AttackController>().OnHitEffectEnd();
			sm.ESPlay(2);
			UIController ui = UIM.GetComponent<UIController>();
			ui.Hp(mbhp, 10);
		}


		if (col.CompareTag("Player") && pl.hit == false)
		{
			pl.HitSet();
			// Player hp counts damage upward. HpControl caps it at 10, which PlayerController
			// treats as game over.
			pl.hp++;
			pl.HpControl();
			sm.ESPlay(3);
		}
	}



	void MotDicision()
	{
		Transform pos = refObj2.GetComponent<Transform>();


		// A player left of x = 220 gets pattern 1, otherwise pattern 2. For example, x = 230 gives
		// p = 1 and motion 2 unless randm is 3.
		if (pos.position.x < 220)
		{
			p = 0;
		}
		else
		{
			p = 1;
		}

		randm = Random.Range(0, 4);

		switch (p)
		{
			case 0:
				motion = 1;
				if (randm == 3)
				{
					motion = 3;
				}
				break;

			case 1:
				motion = 2;
				if (randm == 3)
				{
					motion = 3;
				}
				break;
		}
	}
}
