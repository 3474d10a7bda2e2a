using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Epilogue : MonoBehaviour {
    public GameObject AkoN,AkoK;
    public GameObject YakoN,YakoB,YakoI,YakoK;
    public GameObject Black,Text;
    bool ev;
    int cnt = 1;
    int index;
    float time;
    public float[] evtime;
    const string next = "➤";

	/// <summary>
	/// The index after the last line returns to the title.
	/// </summary>
	List<string> sentList = new List<string>(){
        "アコ\nやった！\nやこ、やりきったよ！" + next,
        "やこ\nお疲れさま、おねえちゃん！" + next,
        "アコ\n前より気分がすっきりした気がする……！\nランニング、続けてみてよかった！" + next,
        "やこ\nあのお姉ちゃんが毎日走りきるなんて\nびっくりしたよ！　がんばったね！" + next,
        "アコ\n馬鹿にしないでよ？\nお姉ちゃんだってやるときはやるんだから！" + next,
        "やこ\nふふ、そんなお姉ちゃんにご褒美です。" +　next,
        "アコ\nえ？　なになに……？" + next,
        "やこ\nじゃーん、最近オープンした和菓子屋さんで買った\nミルククリームとあんこの大判焼きだよ！" + next,
        "アコ\nきゃー、おいしそう！\n買ってきてくれたの？" + next,
        "やこ\nそうだよ！\nよーく味わってね！" + next,
        "アコ\nあ……\nでもこれ食べると、これまでの努力が……" + next,
        "やこ\n毎日食べていたらそりゃ太るよ！\nでも、たまには食べないと！\nお菓子は元気のもとだからね！" + next,
        "アコ\nそうだよね！\nちょっとなら平気だよね。\nそれじゃあ、いただきまーす！" + next,
        "やこ\nその時、私は忘れていました……\nお姉ちゃんがいかにお菓子好きかを。" + next,
        "　　\n甘い蜜の味を知ってしまったお姉ちゃんは、\n再び悲劇を目にすることになってしまいます……\nそう――" + next,
        "　　\nお姉ちゃんは、リバウンドしてしまったのです―" + next,
        "　　\nさ、またお姉ちゃんにはっぱをかけて\n走らせないとね！" + next,
        "\n\n　　　　　　　　　　　　　　　おしまい" + next,
    };
    bool con = true;

    void Start () {
        time = Time.time;
    }

	void Update () {
        // cnt counts visible characters; at most one is added per frame, following a
        // 0.07-second-per-character schedule measured from time.
        if (Time.time > time + 0.07f * cnt && con) {
            string s = sentList[index].Substring(0, cnt);
            Text.GetComponent<UnityEngine.UI.Text>().text = s;
            cnt++;
        }
        // Ends the reveal after the last character. With 18 lines, evtime must have 18 entries.
        if(cnt > sentList[index].Length) {
            con = false;
            cnt = 1;
        }
        if (Input.anyKeyDown) {
            // A key during reveal shows the full line and fires its pending event; a key after
            // that advances index and restarts the timer.
            if (con) {
                if (!ev) {
                    ev = true;
                    AkoYako();
                }
                string s = sentList[index];
                Text.GetComponent<UnityEngine.UI.Text>().text = s;
                con = false;
            } else if (con == false) {
                index++;
                ev = false;
                time = Time.time;
                cnt = 1;
                con = true;
            }
            // Scene load is requested and Update left before evtime[index] is read below, which would
            // be out of range here.
            if(index == sentList.Count) {
                SceneManager.LoadScene("Start_Scene");
                return;
            }
        }

        if (Input.GetButtonDown("Cancel")) {
            SceneManager.LoadScene("Start_Scene");
        }

        // A negative evtime entry means the line has no event.
        if (!ev && (evtime[index] < 0)) {
            ev = true;
        }
        if(!ev && Time.time > time + evtime[index]) {
            ev = true;
            AkoYako();
        }
    }

    void AkoYako() {
        // Only indices 3, 4, 5, 13 and 16 change images. Indices 14 and 15 keep the state set by
        // 13, and any other index does nothing.
        switch (index) {
            //ヤコがアコに驚く
            case 3:
                YakoN.SetActive(false);
                YakoB.SetActive(true);
                AkoN.SetActive(false);
                AkoK.SetActive(true);
                break;
            case 4:
                AkoK.SetActive(false);
                AkoN.SetActive(true);
                break;
            case 5:
                YakoB.SetActive(false);
                YakoN.SetActive(true);
                break;
            //ヤコの一撃
            case 13:
                Black.SetActive(true);
                AkoN.SetActive(false);
                YakoN.SetActive(false);
                YakoK.SetActive(true);
                break;
            case 14:
            case 15:
                break;
            case 16:
                Black.SetActive(false);
                YakoK.SetActive(false);
                YakoI.SetActive(true);
                break;
        }
    }
}
