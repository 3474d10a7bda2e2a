/*
 * Scrolls the camera and a two-piece repeating background. Update picks the camera's x speed from
 * player.boss, follows the player's vertical velocity only outside a band around the camera, and
 * derives the background speed. FixedUpdate then applies these stored values as Rigidbody2D
 * velocities. Pieces falling more than leng behind the camera jump ahead of the other.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    public GameObject refPL;
    //背景用オブジェクト
    public GameObject Back;
    public GameObject Back2;
    //背景移動量
    public float leng;

    //停止地点
    public float mid;
    //ボス終了地点
    public float las;
    float framespeedx=5;
    float framespeedy;
    float backx;

    // Use this for initialization
    void Start() {
        Transform BackTrans = Back.GetComponent<Transform>();
        Transform Back2Trans = Back2.GetComponent<Transform>();
        PlayerController player = refPL.GetComponent<PlayerController>();

        // Back starts at the player's restx entry for the current StartController.boss, with Back2
        // exactly leng to its right, so the pieces tile.
        BackTrans.position = new Vector2(player.restx[StartController.boss], BackTrans.position.y);
        Back2Trans.position = new Vector2(player.restx[StartController.boss]+leng, Back2Trans.position.y);
    }

    // Update is called once per frame
    void Update() {
        PlayerController player = refPL.GetComponent<PlayerController>();
        Rigidbody2D playerRb = refPL.GetComponent<Rigidbody2D>();
        Transform trans = GetComponent<Transform>();
        Transform playerTrans = refPL.GetComponent<Transform>();
        Vector2 dire = playerTrans.position - trans.position;
        // Boss values below 2 scroll toward mid, 2 and 3 toward las, and 4 never stops. For values
        // above 4 no block runs, and framespeedx keeps the previous frame's value.
        if (player.boss < 2){
            //カメラの進む速度
            framespeedx = player.dfs;
            //プレイヤーが先に進んだら加速
            if (dire.x > 4f){
                framespeedx = player.dfs + player.dps;
            }
            //停止地点に近づいたら減速して止まる
            float diff = mid - trans.position.x;
            // The later check wins: with mid 100, a camera at x 98.5 gives diff 1.5 and speed 1,
            // while x 100.2 gives diff -0.2 and speed 0.
            if (diff < 3) {
                framespeedx = 1;
            }
            if (diff < 0) {
                framespeedx = 0;
            }
        }
        if (player.boss == 2 | player.boss == 3){
            //カメラの進む速度
            framespeedx = player.dfs;
            //プレイヤーが先に進んだら加速
            if (dire.x > 4f){
                framespeedx = player.dfs + player.dps;
            }

            //ボス終了地点に近づいたら減速して止まる
            float diff = las - trans.position.x;
            if (diff < 3) {
                framespeedx = 1;
            }
            if (diff < 0) {
                framespeedx = 0;
            }
        }
        if (player.boss == 4){
            //カメラの進む速度
            framespeedx = player.dfs;
            //プレイヤーが先に進んだら加速
            if (dire.x > 4f) {
                framespeedx = player.dfs + player.dps;
            }
        }

        //ゲームオーバーなら止める
        if (player.gameover){
            framespeedy = 0;
        }
        else{
            //カメラのy座標を調整
            framespeedy = 0f;
            //プレイヤーがy=2を超えたら上に行く
            if(dire.y + 1 > 2f){
                // dire.y + 1 > 2 means the player is more than 1 unit above the camera; only
                // upward velocity is followed here.
                framespeedy = playerRb.velocity.y;
                //上に上がった後に下に落ちた時にはもとのスピードに戻す
                if(framespeedy<0f){
                    framespeedy = 0f;
                }
            }
            //プレイヤーがy=-0.5fをだったら下に行く
            if(dire.y + 1 < -0.5f){
                // dire.y + 1 < -0.5 means the player is more than 1.5 units below the camera; only
                // downward velocity is followed here.
                framespeedy = playerRb.velocity.y;
                //下に下がった後に上に上がった時にはもとのスピードに戻す
                if(framespeedy>0f){
                    framespeedy = 0f;
                }
            }
        }
        

        //ゲームオーバーマスクで止める
        if (player.gameover) {
            framespeedx = 0f;
            backx = 0;
        }
        // On clear the camera and the background stop.
        if (player.clear) {
            framespeedx = 0f;
            backx = 0;
        }
        //クリアとボス戦闘中は背景を止める
        if (player.boss == 1 | player.boss == 3){
            // During boss 1 and 3 the background moves with the camera and stays still on screen.
            // Otherwise it runs 1 slower, so a camera speed of 5 gives 4 and the background drifts
            // left on screen at 1 unit per second.
            backx = framespeedx;
        }
        else{
            backx = framespeedx - 1f;
        }
        // Repeated after backx is recalculated, since that step would otherwise make it -1 on game
        // over or clear.
        if (player.gameover | player.clear){
            backx = 0;
        }

        //背景の無限スクロール
        Transform BackTrans = Back.GetComponent<Transform>();
        Transform Back2Trans = Back2.GetComponent<Transform>();
        Vector2 dire2 = BackTrans.position - trans.position;
        Vector2 dire3 = Back2Trans.position - trans.position;

        // With leng 20 and the camera at x 50, Back at 29 gives dire2.x -21, so Back jumps to
        // Back2's x plus 20.
        if(dire2.x < -leng){
            BackTrans.position = new Vector3(Back2Trans.position.x + leng, Back2Trans.position.y ,0);
        }
        if(dire3.x < -leng){
            Back2Trans.position = new Vector3(BackTrans.position.x + leng, BackTrans.position.y ,0);
        }
    }
    void FixedUpdate(){
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        //カメラを動かす
        rb.velocity = new Vector2(framespeedx,framespeedy);
        //背景を動かす
        Back.GetComponent<Rigidbody2D>().velocity = new Vector2(backx,0);
        // Both pieces share backx, so their spacing stays leng.
        Back2.GetComponent<Rigidbody2D>().velocity = new Vector2(backx,0);
    }
}
