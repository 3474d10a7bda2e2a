using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour
{
    public AudioClip bgm;

    public GameObject MC;
    public GameObject EN;
    public GameObject AkoN;
    public GameObject AkoD;
    public GameObject AkoK;
    public GameObject YakoN;
    public GameObject YakoI;
    public GameObject Text;
    public GameObject keytext1;
    public GameObject keytext2;
    public GameObject keyicon1;
    public GameObject keyicon2;
    public GameObject keyicon3;
    public GameObject keyicon4;
    public GameObject sttex;
    public GameObject tea;
    public GameObject back;
    

    private List<string> sentList = new List<string>()
    {
        "アコ\n体を動かすといい気分だね。\nあれ？なんかいい香りがする……\nあ！" ,
        "　　\n朝限定発売のメロンパンだって、\n買いに行こうよやこ！\nそれにコンビニには新発売の饅頭が！",
        "やこ\nもう、お姉ちゃんたら……\n誘惑に負けたら意味ないでしょ！？" ,
        "アコ\nそ、そうだけど、つい食べちゃう…" ,
        "やこ\nそうやって食べ物を食べるたびに\nカロリーが増えちゃうんだよ！" ,
        "　　\nカロリーがいっぱいになったら\nダイエット失敗なんだからね。" ,
        "　　\nちゃんと食べ物を避けたり、" ,
        "　　\n踏んだり、ダンベルで追い払うの！" ,
        "アコ\nダ、ダンベル？踏む？",
        "やこ\nちゃんと筋肉をつけなきゃ\n代謝がよくならないからね！" ,
        "　　\nそうだ、代謝をよくする\n特製脂肪燃焼黒ウーロン茶をあげる\n摂取カロリーを減らしてくれるよ！" ,
        "アコ\nありがと！\nよーし、わたし頑張るよ！",
        "やこ\nその調子だよお姉ちゃん！\n続きも、あきらめずに頑張ってね！" ,
        ""   ,
        ""
    };
    /// <summary>
    /// ev records that the current line's event has run or was skipped.
    /// </summary>
    private bool ev;

    private bool con = true;
    /// <summary>
    /// cnt is how many characters of the line are shown, restarting at 1 each line.
    /// </summary>
    private int cnt = 1;
    public int index;

    private float time;

    public float[] sentT;
    /// <summary>
    /// sentT needs an entry for each line reached. evtime may be shorter since its reads are
    /// bounds-checked, and a negative entry means the line has no event.
    /// </summary>
    public float[] evtime;

    Vector2 pos;

    public void preSet() {

        Transform en = EN.GetComponent<Transform>();
        Transform mc = MC.GetComponent<Transform>();
        // preSet puts EN one unit ahead of MC at height -0.69.
        pos= new Vector2(mc.position.x + 1.0f, -0.69f);

        en.position = pos;
        EN.SetActive(true);
    }

        void Start()
    {
        time = Time.time;

        AudioSource auS = MC.GetComponent<AudioSource>();
        auS.clip = bgm;
        auS.loop = true;
        auS.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if(index > 12)
        {
            con = false;
        }

        // Character k appears about 0.07·k s into the line, so a 20-character line is fully typed
        // after about 1.4 s.
        if (Time.time > time + 0.07f* cnt && con){
            string sent = sentList[index].Substring(0, cnt);
            Text.GetComponent<Text>().text = sent;
            cnt++;
        }

        // Once the whole line shows, typing pauses until the next line re-enables con.
        if (cnt > sentList[index].Length)
        {
            con = false;
            cnt = 1;
        }


        // Example: with sentT[index] 3, the line advances 3 s after it began, resetting the timer,
        // the typing and the event flag.
        if (Time.time > time + sentT[index])
        {
            index++;
            con = true;
            ev = false;
            time = Time.time;
            cnt = 1;
            
            


            if(index == 14)
            {
                StartController.stage = 1;
                UnityEngine.SceneManagement.SceneManager.LoadScene("Stage1-1");
            }
        }

        if (Input.GetButtonDown("Cancel"))
            {
            StartController.stage = 1;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Stage1-1");
            }

        if (!ev && index < evtime.Length && evtime[index] < 0)
        {
            ev = true;
        }

        // The event runs evtime[index] seconds into the line, once.
        if(!ev && index < evtime.Length && Time.time > time + evtime[index])
        {
            ev = true;
            AkoYako();
        }

        Transform en = EN.GetComponent<Transform>();
        Transform mc = MC.GetComponent<Transform>();
        pos = en.position - mc.position;

        // EN is hidden once it falls more than 8 units behind MC.
        if(pos.x < -8.0f)
        {
            EN.SetActive(false);
        }

        if(!EN.activeSelf && index > 3 && index < 10)
        {
            pos = new Vector2(mc.position.x+8.0f + Random.value * 10, -0.69f);
            en.position = pos;
            EN.SetActive(true);
        }
    }

    void AkoYako()
    {
        // Only the listed line numbers have events; any other index does nothing.
        switch (index)
        {
            case 1:
                YakoN.SetActive(false);
                YakoI.SetActive(true);
                break;
            case 2:
                AkoN.SetActive(false);
                AkoK.SetActive(true);
                break;
            case 4:
                preSet();
                break;
            case 6:
                back.SetActive(true);
                keytext1.SetActive(true);
                keyicon1.SetActive(true);
                keyicon2.SetActive(true);
                keyicon3.SetActive(true);
                break;
            case 8:
                keytext1.SetActive(false);
                keyicon1.SetActive(false);
                keyicon2.SetActive(false);
                keyicon3.SetActive(false);
                keytext2.SetActive(true);
                keyicon4.SetActive(true);
                break;
            case 9:
                YakoN.SetActive(true);
                YakoI.SetActive(false);
                break;
            case 10:
                tea.SetActive(true);
                Transform tr = tea.GetComponent<Transform>();
                Transform mc = MC.GetComponent<Transform>();
                // tea goes 10 units ahead of MC and keeps its height.
                tr.position = new Vector2(mc.position.x+10, tr.position.y);
                break;
            case 11:
                AkoD.SetActive(true);
                AkoK.SetActive(false);
                back.SetActive(false);
                keytext2.SetActive(false);
                keyicon4.SetActive(false);
                break;
            case 13:
                sttex.SetActive(true);
                break;
            default:
                break;
        }
    }
}
