using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// In place of Unity's scene files: the code that makes each scene's objects, with their components,
/// tags, layers, boxes and field values. Art and sound are blank placeholders that carry a name.
/// </summary>
public static partial class Scenes
{
    public const int GroundLayer = 8, EnemyLayer = 9, BossLayer = 10, SlopeLayer = 11;

    public static void Register()
    {
        Add("Start_Scene", Title);
        Add("Conversation", Opening);
        Add("Epilogue", Ending);
        Add("Stage0-0", Tutorial);
        Add("Stage1-1", Stage1);
        Add("Stage1-2", Stage2);
        Add("Stage1-3", Stage3);
    }

    static void Add(string name, Action build) =>
        SceneManager.builders[name] = () => { Console.WriteLine("scene " + name); build(); };

    static GameObject Obj(string name, float x = 0, float y = 0, bool active = true, string tag = "Untagged", int layer = 0)
    {
        var o = new GameObject(name) { tag = tag, layer = layer };
        o.transform.position = new Vector2(x, y);
        o.SetActive(active);
        return o;
    }

    static GameObject Child(GameObject parent, string name, float dx, float dy, bool active = true)
    {
        var o = Obj(name, active: active);
        o.transform.parent = parent.transform;
        o.transform.localPosition = new Vector2(dx, dy);
        return o;
    }

    static BoxCollider2D Box(GameObject o, float w, float h, bool trigger = false, float dx = 0, float dy = 0)
    {
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.offset = new Vector2(dx, dy);
        box.isTrigger = trigger;
        return box;
    }

    static Rigidbody2D Body(GameObject o, float gravityScale = 1, bool kinematic = false)
    {
        var body = o.AddComponent<Rigidbody2D>();
        body.gravityScale = gravityScale;
        body.isKinematic = kinematic;
        return body;
    }

    static GameObject Label(string name, string text, bool active = true)
    {
        var o = Obj(name, active: active);
        o.AddComponent<Text>().text = text;
        return o;
    }

    static GameObject[] Row(string name, int count, bool active = false) =>
        Enumerable.Range(1, count).Select(i => Obj(name + " " + i, active: active)).ToArray();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static AudioClip[] Clips(string name, int count) => Enumerable.Range(0, count).Select(i => Clip(name + i)).ToArray();

    static GameObject Camera(float x, float y)
    {
        var mc = Obj("Main Camera");
        mc.transform.position = new Vector3(x, y, -10);
        mc.AddComponent<Camera>();
        mc.AddComponent<AudioSource>();
        return mc;
    }

    static void Title()
    {
        var title = Obj("Title").AddComponent<StartController>();
        title.MC = Camera(0, 0);
        title.icon0 = new[] { "Easy", "Normal", "Hard", "Easy (dim)", "Normal (dim)", "Hard (dim)" }.Select(n => Obj(n)).ToArray();
        title.icon1 = new[] { Obj("Start"), Obj("Start (selected)") };
        title.icon2 = new[] { Obj("Quit"), Obj("Quit (selected)") };
        title.leveltex = Label("level help", "left/right: choose the level");
        title.starttex = Label("start help", "space: decide");
        title.es1 = Clip("cursor");
        title.es2 = Clip("decide");
    }

    static void Opening()
    {
        Camera(0, 0);
        var talk = Obj("Text");
        talk.AddComponent<Text>();
        var c = talk.AddComponent<Conversation>();
        c.AkoN = Obj("Ako");
        c.AkoF = Obj("Ako (fresh)", active: false);
        c.AkoK = Obj("Ako (shocked)", active: false);
        c.YakoN = Obj("Yako", -2, -0.33f);
        c.YakoN.AddComponent<Animator>();
        c.YakoB = Obj("Yako (surprised)", active: false);
        c.YakoI = Obj("Yako (cross)", active: false);
        c.black = Obj("black", active: false);
        c.evtime = new[] { 1f, 1.5f, -1, -1, 2, 1, -1, -1, -1, 0.5f, 0.5f, -1, 1, -1, -1, -1 };
    }

    static void Ending()
    {
        Camera(0, 0);
        var e = Obj("Epilogue").AddComponent<Epilogue>();
        e.Text = Label("Text", "");
        e.AkoN = Obj("Ako");
        e.AkoK = Obj("Ako (proud)", active: false);
        e.YakoN = Obj("Yako");
        e.YakoB = Obj("Yako (surprised)", active: false);
        e.YakoI = Obj("Yako (cross)", active: false);
        e.YakoK = Obj("Yako (strike)", active: false);
        e.Black = Obj("Black", active: false);
        e.evtime = new[] { -1, -1, -1, 1.5f, 1, 1, -1, -1, -1, -1, -1, -1, -1, 1, -1, -1, 0.5f, -1 };
    }

    static void Tutorial()
    {
        var mc = Camera(3, 0);
        Body(mc, 0);
        Box(Child(mc, "left edge", -6.5f, 0), 1, 20, true).gameObject.tag = "left";
        Box(Child(mc, "right edge", 6.5f, 0), 1, 20, true).gameObject.tag = "right";
        Box(Obj("Ground", 190, -2.19f, tag: "Ground", layer: GroundLayer), 420, 2);

        var tc = Obj("Tutorial").AddComponent<TutorialController>();
        tc.MC = mc;
        tc.bgm = Clip("bgm-tutorial");
        tc.EN = Obj("Sweets", 0, -0.69f, false, "Enemy", EnemyLayer);
        tc.EN.AddComponent<T_Enemy>();
        Box(tc.EN, 1, 1, true);
        tc.tea = Obj("Oolong tea", 0, -0.24f, false, "HP");
        Box(tc.tea, 1, 1, true);
        tc.AkoN = Obj("Ako");
        tc.AkoD = Obj("Ako (determined)", active: false);
        tc.AkoK = Obj("Ako (tempted)", active: false);
        tc.YakoN = Obj("Yako");
        tc.YakoI = Obj("Yako (cross)", active: false);
        tc.Text = Label("Text", "");
        tc.keytext1 = Label("jump help", "Jump: jump over or onto the food", false);
        tc.keytext2 = Label("attack help", "Fire1: throw the dumbbell", false);
        tc.keyicon1 = Obj("jump key icon 1", active: false);
        tc.keyicon2 = Obj("jump key icon 2", active: false);
        tc.keyicon3 = Obj("jump key icon 3", active: false);
        tc.keyicon4 = Obj("attack key icon", active: false);
        tc.sttex = Label("start sign", "START!", false);
        tc.back = Obj("help backdrop", active: false);
        tc.sentT = new[] { 4f, 5, 4, 3, 4, 4, 3, 3, 3, 4, 5, 4, 4, 3, 1 };
        tc.evtime = new[] { -1, 1, 1, -1, 0.5f, -1, 0.5f, -1, 0.5f, 1, 0.5f, 1, -1, 0.1f };

        var ako = Obj("Ako (player)", mc.transform.position.x - 5.5f, -0.24f);
        Body(ako, 3);
        Box(ako, 0.8f, 1.9f);
        ako.AddComponent<Animator>();
        ako.AddComponent<SpriteRenderer>();
        var tp = ako.AddComponent<T_Player>();
        tp.Ground = 1 << GroundLayer;
        tp.Enemy = 1 << EnemyLayer;
        tp.hpobj = Row("kcal", 10);
        tp.es = new[] { Clip("jump"), Clip("throw"), Clip("stomp"), Clip("damage"), Clip("tea") };
        tp.MC = mc;
        tp.TC = tc.gameObject;

        tp.AttackObj = Obj("Dumbbell", active: false);
        Body(tp.AttackObj, 0);
        Box(tp.AttackObj, 0.5f, 0.5f);
        tp.AttackObj.AddComponent<Animator>().events["Hit"] = "OnHitEffectEnd";
        var ta = tp.AttackObj.AddComponent<T_Attack>();
        ta.PL = ako;
        ta.MC = mc;
        ta.es2 = Clip("hit");
        ta.Ground = tp.Ground;
    }
}
