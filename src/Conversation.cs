/*
 * Plays the opening dialogue as typewriter text on this object's UI Text. It advances on any key
 * and loads Stage0-0 after the last line or on Cancel. Update keeps its state across frames in
 * fields: con is true while a line is still being revealed, cnt counts the characters shown, and
 * time marks when the line began. Each line can fire one AkoYako call, which swaps character
 * images. That call comes evtime seconds after the line starts, or at once when a key completes
 * the line.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Conversation : MonoBehaviour {
    public GameObject AkoN;
    public GameObject AkoF;
    public GameObject AkoK;
    public GameObject YakoN;
    public GameObject YakoB;
    public GameObject YakoI;
    public GameObject black;
    bool ev;
    int cnt = 1;
    int index;
    float time;
    public float[] evtime;
    const string next = "➤";

	/// <summary>
	/// Each line's first row is the speaker's name; the index after the last line loads the next scene.
	/// </summary>
	List<string> sentList = new List<string>(){
        "アコ\n" + "ふう、いいお湯だった……\n" + "やこー、お風呂空いたよ！" + next,
        "やこ\n" + "まったく……お姉ちゃんたら毎日長風呂だね、\n" + "待ちくたびれたよ……ってお姉ちゃん！" + next,
        "　　\n" + "あの……お姉ちゃん？\n" + "言いにくいんだけど――" + next,
        "アコ\n" + "どうしたの？\n" + "お母さんがお風呂上がりのアイス\n" +"食べちゃったとか？" + next,
        "やこ\n" + "そうじゃなくて、お姉ちゃん。\n" + "その……太った？" + next,
        "アコ\n" + "え、うそ？　そうかな……\n" + "そういえば昨日はシュークリームを食べたし、\n" + "先週は焼肉、\n" + "その前はスイーツの食べ放題にいったっけ……",
        "　　\n" + "―確かにそういわれてみると太ってる気がする！\n" +"ど、どうしよう……" + next,
        "やこ\n" + "もう、お姉ちゃん食べすぎだよ！\n" + "お姉ちゃん、明日から走るよ！\n" + "ダイエットだよ！" + next,
        "アコ\n" + "は、走るのー……" + next,
        "　　\n" + "………" + next,
        "　　\n" + "翌朝――" + next,
        "アコ\n" + "おはよう！\n"+ "それじゃあ、今日からガンガン走ってやせるぞ！\n" + "行ってくるねー！" + next,
        "やこ\n" + "……待って、最初はわたしもついていく。" + next,
        "アコ\n" + "どうして？　一人で平気だって！" + next,
        "やこ\n" + "なんだか嫌な予感がするんだもん！" + next,
        "アコ\n" + "なにそれ？　まあいいか…\n" + "じゃあ、お母さん行ってきまーす！" + next,
    };
    bool con=true;

    void Start(){
        time = Time.time;
    }

	void Update () {
        // Character cnt appears 0.07 * cnt seconds after the line starts, so a 30-character line
        // takes about 2.1 seconds. At most one character is added per frame, so slow frames fall
        // behind this schedule.
        if(Time.time > time + 0.07f * cnt && con){
            string s = sentList[index].Substring(0,cnt);
            gameObject.GetComponent<UnityEngine.UI.Text>().text = s;
            cnt ++;
        }
        // Once every character is shown, revealing stops and cnt is reset for the next line.
        if(cnt > sentList[index].Length){
            con = false;
            cnt = 1;
        }
        //押したら次の文章を表示する。文章が終わったらステージセレクトシーンに戻る
        if(Input.anyKeyDown){
            // A key press during reveal shows the whole line at once and fires its event if the
            // timer has not yet done so; the next key moves on.
            if (con){
                if (!ev) {
                    ev = true;
                    AkoYako();
                }
                string s = sentList[index];
                gameObject.GetComponent<UnityEngine.UI.Text>().text = s;
                con = false;
            }
            else if(con == false){
                index ++;
                ev = false;
                time = Time.time;
                cnt = 1;
                con = true;
            }
            // Must be checked, and Update left, before the evtime lookup below, where this index would
            // be past the end of the array.
            if(index == sentList.Count){
                SceneManager.LoadScene ("Stage0-0");
                return;
            }
        }
        //キーボードのBで飛ばす
        if (Input.GetButtonDown("Cancel")) {
            SceneManager.LoadScene("Stage0-0");
        }
        // A negative evtime entry marks a line with no event; evtime needs an entry for each of
        // the 16 lines.
        if(!ev && (evtime[index] < 0)) {
            ev = true;
        }
        if(!ev && Time.time > time + evtime[index]) {
            ev = true;
            AkoYako();
            
        }
    }

    /// <summary>
    /// Switches character images by index; indices with an empty case change nothing. Case 0 also
    /// moves YakoN to (3.5, -0.33) and starts its yakoN animation.
    /// </summary>
    void AkoYako() {
        var trans = YakoN.GetComponent<Transform>();
        switch (index) {
            //ヤコが靴を履く
            case 0:
                YakoN.GetComponent<Animator>().SetTrigger("yakoN");
                trans.position = new Vector2(3.5f, -0.33f);
                break;
            //ヤコがアコに驚く
            case 1:
                YakoN.SetActive(false);
                YakoB.SetActive(true);
                AkoN.SetActive(false);
                AkoF.SetActive(true);
                break;
            //アコが考え中
            case 2:
                break;
            case 3:
                break;
            //アコが太ったことに気が付く
            case 4:
                AkoF.SetActive(false);
                AkoK.SetActive(true);
                break;
            //ヤコがイラつく
            case 5:
                YakoB.SetActive(false);
                YakoI.SetActive(true);
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            //両者が真顔 ⇒ 走るのは嫌
            case 9:
                black.SetActive(true);
                break;
            //アコが走ろうとする
            //ヤコはまだ真顔 ⇒ はしるのいや
            case 10:
                // Restores AkoN and hides YakoI and the black overlay turned on by earlier cases.
                AkoK.SetActive(false);
                AkoN.SetActive(true);
                YakoI.SetActive(false);
                black.SetActive(false);
                break;
            case 11:
                break;
            //ヤコがついていこうとする
            case 12:
                YakoN.SetActive(true);
                YakoN.GetComponent<Animator>().SetTrigger("yakoN");
                break;
            case 13:
                break;
            case 14:
                break;
            case 15:
                break;
            //アコが走ろうとする
            case 16:
                break;
        }
    }
}
