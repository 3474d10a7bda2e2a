using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Player runner: the stage scrolls by framespeed while input adds to x; hp counts damage upward,
/// and 10 is game over.
/// </summary>
public class PlayerController : MonoBehaviour
{
	/// <summary>アニメーションモード 歩行</summary>
	const int ANIM_WALK = 1;
	/// <summary>アニメーションモード 停止</summary>
	const int ANIM_STOP = 2;
	/// <summary>アニメーションモード ジャンプアップ</summary>
	const int ANIM_JUMP_UP = 3;
	/// <summary>アニメーションモード ジャンプダウン</summary>
	const int ANIM_JUMP_DOWN = 4;
	/// <summary>アニメーションモード 着地</summary>
	const int ANIM_LAND = 5;
	/// <summary>アニメーションモード 敗北</summary>
	const int ANIM_OVER = 6;

	/// <summary>float型の変数 framespeedを宣言し、１フレーム間の移動 難易度０は4 難易度１は５ 難易度２は６ ボス戦中は０</summary>
	public float framespeed = 6f;
	/// <summary>float型の変数 dfsを宣言し、framespeedの６を入れる</summary>
	public float dfs = 6f;
	/// <summary>float型の変数 dpsを宣言し、入力による移動の速さ</summary>
	public float dps = 6f;
	/// <summary>float型の変数 svを宣言し、ジャンプの速さ</summary>
	float sv = 10f;

	/// <summary>int型の変数 ステージ番号を決める変数</summary>
	public int stageIndex;

	/// <summary>bool型の変数 jumpを宣言する　jump 押した場合true</summary>
	bool jump;

	/// <summary>bool型の変数 airを宣言する　air 押していない場合false</summary>
	bool air;

	/// <summary>bool型の変数 jumpsetを宣言する　jumpset 押さない場合false</summary>
	bool jumpset;

	/// <summary>float型の変数 xを宣言する　X軸</summary>
	public float x;

	/// <summary>float型の変数 yを宣言する　Y軸</summary>
	float y;

	/// <summary>float型の変数 ｘdireを宣言する　ｘｄｉｒｅ</summary>
	public float xdire;

	/// <summary>float型の変数 prexdireを宣言する　preｘｄｉｒｅ(前)</summary>
	float prexdire;

	/// <summary>int型の変数 HPを宣言する　hp 初めてゲームを進むときは1</summary>
	public int hp;

	/// <summary>float型の配列 restx[]を宣言する　ｒｅｓｔｘ　１はプレイヤー位置の変数 ２はボス１位置の変数 ３はボス２位置の変数 ４ボス３位置人の変数</summary>
	public float[] restx;

	/// <summary>float型の配列 resty[]を宣言する　ｒｅｓｔｙ　１はプレイヤー位置の変数 ２はボス１位置の変数 ３はボス２位置の変数４ボス３位置人の変数</summary>
	public float[] resty;

	/// <summary>bool型の変数 groundedを宣言する　grounded 地面に立っている時true</summary>
	bool grounded;

	/// <summary>LayerMask型の変数 slopeを宣言する　slope 坂道</summary>
	public LayerMask slope;

	/// <summary>bool型の変数 slpを宣言する　坂道の上にいる時true</summary>
	bool slp;

	/// <summary>LayerMask型の変数 Groundを宣言する　ground ステージ床</summary>
	public LayerMask Ground;

	/// <summary>LayerMask型の変数 Enemyを宣言する　ｅｎｅｍｙ ボスや雑魚</summary>
	public LayerMask Enemy;

	///<summary>GameObject型の変数 data</summary>	
	public GameObject overtext;
	public GameObject cleartext;
	public GameObject[] conti;
	bool select;

	/// <summary>int型の変数 bossを宣言する　0はボスが出ていない 1は中間ボス１が出ている 2は中間ボス１ クリアして次のステージ行く 3は中間ボス２が出ている　</summary>
	public int boss;

	/// <summary>float型の変数 ゲームオーバーになった時間 ２秒後に選択画面</summary>
	float overtime;

	/// <summary>bool型の変数 oversetを宣言する　ゲームオーバー処理をまだしていない時true</summary>
	bool overset = true;


	/// <summary>bool型の変数 gameoverを宣言する　ゲーム画面 失敗したら出る</summary>
	public bool gameover;

	/// <summary>bool型の変数 clearを宣言する　クリア画面 成功したら出る</summary>
	public bool clear;

	/// <summary>bool型の変数 wallを宣言する　ウォール</summary>
	bool wall;

	/// <summary>float型の変数cleartimeを宣言する　クリアタイム</summary>
	float cleartime;

	/// <summary>bool型の変数 attackを宣言する　攻撃できる時true</summary>
	public bool attack;

	/// <summary>float型の変数 attime を宣言する 攻撃した時間 0.5秒後に再攻撃可能</summary>
	float attime;

	/// <summary>int型の変数 cnt を宣言する</summary>
	int cnt;




	/// <summary>GameObject型 MCを割り当て</summary>
	public GameObject MC;

	/// <summary>GameObject型 SMを割り当て</summary>
	public GameObject SM;

	/// <summary>GameObject型 UIを割り当て</summary>
	public GameObject UIM;

	/// <summary>GameObject型 AttackObj 攻撃アクション を割り当て</summary>
	public GameObject AttackObj;

	/// <summary>GameObject型 MidBW 中間ボスウォール１を割り当て</summary>
	public GameObject MidBW;

	/// <summary>GameObject型 LasBW 中間ボスウォール２を割り当て</summary>
	public GameObject LasBW;

	/// <summary>bool型 hit 攻撃を受けた直後の無敵中 true</summary>
	public bool hit;

	/// <summary>float型 hittime　攻撃を受けた時間 １秒で無敵終了</summary>
	float hittime;

	/// <summary>float型 alpha</summary>
	float alpha;

	/// <summary>int型 animode 今のアニメーションモード</summary>
	int animode = ANIM_WALK;

	/// <summary>int型 preanimode 再生中のアニメーションモード</summary>
	int preanimode = ANIM_WALK;

	/// <summary>string型 aniClip 再生中のアニメーションクリップ名</summary>
	string aniClip = "";

	void Start()
	{
		//ゲームが始まる前 stage という変数に、stageIndexを初期化する プレイ中に stage は変動しない
		StartController.stage = stageIndex;

		//ゲームオーバー状態を解除
		gameover = false;
		clear = false;

		hit = false;

		// hp starts at the value stored at the checkpoint: 1 on a new stage, the stored hp on a retry.
		hp = StartController.hp;
		HpControl();

		//向きは右
		xdire = 1;

		//最初のフレームで向きを反映させるため prexdireに-１が入る
		prexdire = -1;

		//攻撃できる状態にする
		attack = true;


		//自分とカメラのTransformを取得
		Transform myTrans = GetComponent<Transform>();
		Transform mcTrans = MC.GetComponent<Transform>();

		// Returning to a checkpoint puts the camera on restx and resty at index 1 to 3, with the
		// player 3 left and 1.2 below; cases 3 and 4 share index 3.
		switch (StartController.boss)
		{
			case 0:
				boss = 0;
				break;
			case 1:
				boss = 0;
				mcTrans.position = new Vector3(restx[1], resty[1], -10);
				myTrans.position = new Vector2(restx[1] - 3, resty[1] - 1.2f);
				break;
			case 2:
				boss = 2;
				mcTrans.position = new Vector3(restx[2], resty[2], -10);
				myTrans.position = new Vector2(restx[2] - 3, resty[2] - 1.2f);
				break;
			case 3:
				boss = 2;
				mcTrans.position = new Vector3(restx[3], resty[3], -10);
				myTrans.position = new Vector2(restx[3] - 3, resty[3] - 1.2f);
				break;
			case 4:
				boss = 2;
				mcTrans.position = new Vector3(restx[3], resty[3], -10);
				myTrans.position = new Vector2(restx[3] - 3, resty[3] - 1.2f);
				break;
		}

		// Difficulty sets the same value for auto-scroll, input speed and the restore value dfs.
		switch (StartController.level)
		{
			case 0:
				framespeed = 4;
				dps = 4;
				dfs = 4;
				break;
			case 1:
				framespeed = 5;
				dps = 5;
				dfs = 5;
				break;
			case 2:
				framespeed = 6;
				dps = 6;
				dfs = 6;
				break;
		}
	}

	/// <summary>
	/// In a boss fight, auto-scroll stops and input speed is fixed at 6; otherwise the difficulty
	/// speeds come back.
	/// </summary>
	public void SpeedSet()
	{
		//ボス１なら３なら
		if (boss == 1 || boss == 3)
		{
			framespeed = 0;
			dps = 6;

		}
		// ボス１でもボス３でもないなら
		else
		{
			framespeed = dfs;

			switch (StartController.level)
			{
				case 0:
					framespeed = 4;
					dps = 4;
					dfs = 4;
					break;
				case 1:
					framespeed = 5;
					dps = 5;
					dfs = 5;
					break;
				case 2:
					framespeed = 6;
					dps = 6;
					dfs = 6;
					break;
			}
		}
	}

	public void HitSet()
	{
		hit = true;
		hittime = Time.time;
	}

	void Update()
	{
		if (clear)
		{
			framespeed = 0;
			// The clear banner holds for six seconds before the next stage loads; stage 4 goes to
			// the epilogue.
			if (Time.time > cleartime + 6)
			{
				StartController.stage++;
				StartController.hp = 1;
				StartController.boss = 0;
				switch (StartController.stage)
				{
					case 2:
						SceneManager.LoadScene("Stage1-2");
						break;
					case 3:
						SceneManager.LoadScene("Stage1-3");
						break;
					case 4:
						SceneManager.LoadScene("Epilogue");
						break;
				}
			}
		}

		Transform myTrans = GetComponent<Transform>();

		if (select && Input.GetKeyDown("space"))
		{
			SceneManager.LoadScene("Start_Scene");
		}


		//選択状態のときにジャンプボタンをおしたら今のステージをやり直す
		if (select && Input.GetButtonDown("Jump"))
		{
			// A retry carries the current boss state, so Start places the player at the matching
			// checkpoint.
			StartController.boss = boss;
			switch (StartController.stage)
			{
				case 1:
					SceneManager.LoadScene("Stage1-1");
					break;
				case 2:
					SceneManager.LoadScene("Stage1-2");
					break;
				case 3:
					SceneManager.LoadScene("Stage1-3");
					break;
				default:
					SceneManager.LoadScene("Stage1-1");
					break;
			}
		}


		//サウンドマネージャー スクリプトのデータを取得する sm変数のGetComponentで取得する
		SoundController sm = SM.GetComponent<SoundController>();

		//hpが10以上になったらゲームオーバーにする
		if (hp >= 10 && clear == false && select == false && overset)
		{
			hit = false;
			gameover = true;
			overtime = Time.time;
			overset = false;
			overtext.SetActive(true);
			sm.BGMPlay(3);
		}

		// Two seconds after game over, the continue options appear and select enables space and
		// Jump.
		if (gameover && Time.time > overtime + 2)
		{
			select = true;
			for (int i = 0; i <= 3; i++)
			{
				conti[i].SetActive(true);
			}
		}


		SpriteRenderer mySprite = GetComponent<SpriteRenderer>();

		if (hit && Time.time > hittime + 1)
		{
			hit = false;
			mySprite.color = new Color(1, 1, 1, 1);
		}

		if (hit)
		{
			// During one second of invincibility the sprite flashes red, with green and blue
			// swinging between 0.2 and 1.0.
			alpha = Mathf.Abs(Mathf.Sin(Time.time * 20)) * 0.8f;
			mySprite.color = new Color(1, 0.2f + alpha, 0.2f + alpha, 1);
		}

		//自分のデータを取得する Ridigdbody2Dで myRigidが変わる　読み込まれてある
		Rigidbody2D myRigid = GetComponent<Rigidbody2D>();

		// The sprite may face left only in a fight; during auto-scroll it always faces right.
		if (boss == 1 || boss == 3)
		{
			if (myRigid.velocity.x > 0)
			{
				//xdireの1はオブジェクト（今回は主人公）左右を反転させるために使われている変数
				xdire = 1;
			}

			if (myRigid.velocity.x < 0)
			{
				//xdireの-1はオブジェクト（今回は主人公）左右を反転させるために使われている変数
				xdire = -1;
			}
		}
		else
		{
			xdire = 1;
		}

		//xdireがprexdireと同じじゃないならspriteの向きを変える
		if (xdire != prexdire)
		{
			Vector2 temp = myTrans.localScale;
			temp.x = (3f * xdire);
			myTrans.localScale = temp;
		}

		prexdire = xdire;

		//gameover もしくはclearがTRUEだったらｘを0にする そうじゃないなら、getaxis
		if (gameover || clear)
		{
			x = 0;
		}
		else
		{
			x = Input.GetAxis("Horizontal");
		}

		//ｘの速さを 移動量は変わらない
		x = x * dps;


		// Wall blocks only leftward input outside fights, holding the player from falling behind
		// the scroll.
		if (wall && x < 0 && (boss == 0 | boss == 2 | boss == 4))
		{
			x = 0;
		}

		// Ray across the feet, 0.8 units wide, checks for a slope first; slopes count as ground
		// and lift the upward-speed clamp in FixedUpdate.
		slp = Physics2D.Linecast(myTrans.position - myTrans.up * 1 + myTrans.right * 0.4f, myTrans.position - myTrans.up * 1 - myTrans.right * 0.4f, slope);

		if (slp)
		{
			grounded = true;
		}
		else
		{
			//myTransの変数 時間が経過するにつれ増えるか減っていく プレイヤーが位置してる場所から位置に直線を描く
			// 0.8は移動距離 stageになったら grounded trueになる

			grounded = Physics2D.Linecast(myTrans.position, myTrans.position - myTrans.up * 0.8f, Ground);
		}


		//groundedがtrueになったら
		if (grounded)
		{
			//もしmyrigid.velocity.xが0.7以下なら
			if (myRigid.velocity.x < 0.7f && myRigid.velocity.x > -0.7f)
			{
				//animode を 2に入れる (止まる)
				animode = ANIM_STOP;
			}
			else
			{
				//animodeを１に入れる (歩行中)
				animode = ANIM_WALK;
			}

			// airがtrueなら
			if (air)
			{
				air = false;
				jump = false;
				//animodeは５が入る (着地)
				animode = ANIM_LAND;
			}
		}
		//もし Ｙベクトルが0以上なら=ジャンプ状態になったら
		else if (myRigid.velocity.y > 0)
		{
			//animode に３が入る (ジャンプアップ)
			animode = ANIM_JUMP_UP;
			//jumpがtrueの状態で
			if (jump)
			{
				// airは trueに戻す (宙に浮いている)
				air = true;
			}
		}
		//とびおりせってい
		else
		{
			//animodeに４が入る (ジャンプダウン)
			animode = ANIM_JUMP_DOWN;
			// airにtrueが入る ジャンプのモーション
			air = true;
		}


		if (gameover)
		{
			// animodeに6が入る 敗北状態
			animode = ANIM_OVER;
		}
		//myAni (今回は プレイヤー) スクリプトのデータを取得する 
		Animator myAni = GetComponent<Animator>();



		//もしジャンプボタンを押したら
		if (Input.GetButtonDown("Jump") && jump == false && gameover == false && clear == false)
		{
			//jump で true
			jump = true;

			//jumpset で true
			jumpset = true;
			//animode に 3が入る ジャンプアップ
			animode = ANIM_JUMP_UP;


			//sm変数を使って ジャンプの効果音を鳴らす ESPlayは引数0
			sm.ESPlay(0);

			//jumpdown アニメーションは無効
			myAni.SetBool("jumpDown", false);
			//landアニメーションは無効 
			myAni.SetBool("land", false);
			//stopアニメーションは無効 
			myAni.SetBool("stop", false);
			//walkアニメーションは無効 
			myAni.SetBool("walk", false);

			//ジャンプ アップ　アニメーションは有効 
			myAni.SetBool("jumpUp", true);
		}

		//アタックオブジェクトが false かつ
		if (AttackObj.activeSelf == false && Time.time > attime + 0.5f)
		{
			attack = true;
		}


		// A new attack needs the previous swing gone and 0.5 seconds since it began.
		if (Input.GetButtonDown("Fire1") && attack == true & gameover == false && clear == false)
		{
			attack = false;

			attime = Time.time;

			AttackObj.SetActive(true);


			AttackController ac = AttackObj.GetComponent<AttackController>();
			ac.PreAni();

			sm.ESPlay(1);
		}

		// The playing clip's name is mapped back to a mode so AniControl runs only when the wanted
		// mode differs; a clip with an unlisted name keeps the old preanimode.
		AnimatorClipInfo info = myAni.GetCurrentAnimatorClipInfo(0)[0];
		aniClip = info.clip.name;

		if (aniClip == "walk")
		{
			preanimode = ANIM_WALK;
		}

		if (aniClip == "stop")
		{
			preanimode = ANIM_STOP;
		}
		if (aniClip == "jumpUp")
		{
			preanimode = ANIM_JUMP_UP;
		}
		if (aniClip == "jumpDown")
		{
			preanimode = ANIM_JUMP_DOWN;
		}
		if (aniClip == "land")
		{
			preanimode = ANIM_LAND;
		}
		if (aniClip == "over")
		{
			preanimode = ANIM_OVER;
		}
		if (preanimode != animode)
		{
			AniControl();
		}
	}

	void FixedUpdate()
	{
		//自分のデータを取得する Ridigdbody2Dで myRigidが変わる　
		Rigidbody2D myRigid = GetComponent<Rigidbody2D>();

		// Upward speed without a jump, fall or slope is zeroed so bumps do not launch the player;
		// all upward speed is capped at sv.
		if (myRigid.velocity.y > 0 && !jump && !air && !slp)
		{
			y = 0;
		}
		else
		{
			y = myRigid.velocity.y;
		}

		if (y > sv)
		{
			y = sv;
		}

		if (jumpset)
		{
			y = sv;
			jumpset = false;
		}
		if (gameover)
		{
			framespeed = 0;
			x = 0;
		}

		// Ｘ方向は framespeed と入力の合計 Ｙ方向は y
		myRigid.velocity = new Vector2(framespeed + x, y);
	}

	void OnTriggerExit2D(Collider2D collider)
	{
		if (collider.CompareTag("Wall"))
		{
			wall = false;
		}
	}
	void OnTriggerEnter2D(Collider2D collider)
	{

		SoundController sm = SM.GetComponent<SoundController>();

		if (collider.CompareTag("Wall"))
		{
			wall = true;
		}
		if (collider.CompareTag("HP"))
		{
			hp = 1;
			HpControl();
			sm.ESPlay(4);
			Destroy(collider.gameObject);
		}
		if (collider.CompareTag("Goal"))
		{
			Destroy(collider.gameObject);
			clear = true;
			cleartime = Time.time;
			cleartext.SetActive(true);
			sm.BGMPlay(2);
		}
		if (collider.CompareTag("Dead"))
		{
			// A pit sets hp to 12, which HpControl clamps to 10, so game over follows next frame.
			hp = 12;
			HpControl();
		}
		if (collider.CompareTag("MidBoss"))
		{
			Destroy(collider.gameObject);
			boss = 1;
			SpeedSet();
			sm.BGMPlay(1);
			MidBW.SetActive(true);
			// Stores hp when the wall closes, the value kept for a later checkpoint retry.
			StartController.hp = hp;
		}
		if (collider.CompareTag("LasBoss"))
		{
			Destroy(collider.gameObject);
			boss = 3;
			SpeedSet();
			sm.BGMPlay(1);
			LasBW.SetActive(true);
			StartController.hp = hp;
		}

		Transform myTrans = GetComponent<Transform>();

		//もし 触れたものが Enemyタグなら
		if (collider.CompareTag("Enemy"))
		{
			//足元に敵がいるか判定する いれば踏みつけ いなければダメージ
			bool isEnemy = Physics2D.Linecast(myTrans.position - myTrans.up * 1 - myTrans.right * 0.5f, myTrans.position - myTrans.up * 1 + myTrans.right * 0.5f, Enemy);
			if (isEnemy)
			{
				sm.ESPlay(2);

			}
			else if (!hit)
			{
				hit = true;
				hittime = Time.time;
				hp++;
				HpControl();
				sm.ESPlay(3);
			}

			//そして 敵が消える
			Destroy(collider.gameObject);
		}
	}
	/// <summary>
	/// Keeps hp within 1 to 10 and updates the bar; callers change hp first and then call this.
	/// </summary>
	public void HpControl()
	{
		if (hp < 1)
		{
			hp = 1;
		}
		if (hp > 10)
		{
			hp = 10;
		}
		UIController ui = UIM.GetComponent<UIController>();
		ui.Hp(hp, 10);
	}

	void AniControl()
	{
		Animator myAni = GetComponent<Animator>();

		switch (animode)
		{
			case ANIM_WALK:
				myAni.SetBool("stop", false);
				myAni.SetBool("jumpUp", false);
				myAni.SetBool("land", true);
				myAni.SetBool("walk", true);
				break;
			case ANIM_STOP:
				myAni.SetBool("walk", false);
				myAni.SetBool("jumpUp", false);
				myAni.SetBool("land", true);
				myAni.SetBool("stop", true);

				break;
			case ANIM_JUMP_UP:
				myAni.SetBool("land", false);
				myAni.SetBool("jumpDown", false);
				myAni.SetBool("jumpUp", true);
				break;
			case ANIM_JUMP_DOWN:
				myAni.SetBool("land", false);
				myAni.SetBool("jumpUp", true);
				myAni.SetBool("jumpDown", true);
				break;
			case ANIM_LAND:
				myAni.SetBool("jumpUp", false);
				myAni.SetBool("jumpDown", false);
				myAni.SetBool("land", true);
				break;
			case ANIM_OVER:
				myAni.SetTrigger("over");
				break;
		}
	}
}
