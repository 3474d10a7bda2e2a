using UnityEngine;

/// <summary>
/// The three stage scenes: one shared course (ground with a pit, enemies, items, arena triggers and
/// walls) and each stage's two bosses standing where their scripts expect them.
/// </summary>
public static partial class Scenes
{
    class Course
    {
        public PlayerController pc;
        public GameObject player, sm, attack;
    }

    static Course Common(int stageIndex, float mid, float las, float end)
    {
        var c = new Course();
        var mc = Camera(0, 0);
        Body(mc, 0, true);
        mc.AddComponent<CameraSetting>();
        var cam = mc.AddComponent<CameraController>();
        cam.leng = 20;
        cam.mid = mid;
        cam.las = las;
        cam.Back = Obj("background 1");
        cam.Back2 = Obj("background 2");
        Body(cam.Back, 0, true);
        Body(cam.Back2, 0, true);

        c.sm = Obj("Sound Manager");
        c.sm.AddComponent<AudioSource>();
        var sound = c.sm.AddComponent<SoundController>();
        sound.es = Clips("se", 13);
        sound.bgm = Clips("bgm", 4);
        var uim = Obj("Calorie gauge");
        uim.AddComponent<UIController>().CIobj = Row("kcal", 10);
        Label("FPS", "").AddComponent<FpsChecker>();

        Box(Obj("Ground", 10, -3, tag: "Ground", layer: GroundLayer), 60, 2);
        Box(Obj("Ground", (43 + end) / 2, -3, tag: "Ground", layer: GroundLayer), end - 43, 2);
        Box(Obj("Pit", 41.5f, -6, tag: "Dead"), 3, 2, true);
        foreach (var x in new[] { 20f, 60, 95 }) Box(Obj("Sweets", x, -1.5f, tag: "Enemy", layer: EnemyLayer), 1, 1, true);
        Box(Obj("Oolong tea", 50, -1.25f, tag: "HP"), 1, 1, true);
        Box(Child(mc, "Wall", -6.5f, 0), 1, 20, true).gameObject.tag = "Wall";
        Box(Obj("MidBoss", mid - 4, 0, tag: "MidBoss"), 1, 10, true);
        Box(Obj("LasBoss", las - 5, 0, tag: "LasBoss"), 1, 10, true);

        var flag = Obj("Amko flag", 75, 0).AddComponent<EneFlagController>();
        Box(flag.gameObject, 1, 10, true);
        flag.Ene = Obj("Amko", 77.5f, -1.25f, layer: EnemyLayer);
        flag.Ene.AddComponent<Animator>();
        Box(flag.Ene, 1, 1.5f, true);
        var amko = flag.Ene.AddComponent<AmkoController>();
        amko.SM = c.sm;

        c.player = Obj("Ako", -3, -1.25f, tag: "Player");
        Body(c.player, 3);
        Box(c.player, 1, 1.5f);
        c.player.AddComponent<Animator>();
        c.player.AddComponent<SpriteRenderer>();
        var pc = c.pc = c.player.AddComponent<PlayerController>();
        amko.PL = cam.refPL = c.player;
        pc.stageIndex = stageIndex;
        pc.restx = new[] { 0, mid - 12, mid + 10, las - 12, las + 10 };
        pc.resty = new float[5];
        pc.Ground = 1 << GroundLayer;
        pc.Enemy = 1 << EnemyLayer;
        pc.slope = 1 << SlopeLayer;
        pc.overtext = Label("GAME OVER", "GAME OVER", false);
        pc.cleartext = Label("CLEAR", "STAGE CLEAR!", false);
        pc.conti = new[] { Label("continue", "Continue?", false), Label("retry", "Jump: retry from the checkpoint", false),
            Label("to title", "space: back to the title", false), Obj("continue frame", active: false) };
        pc.MC = mc;
        pc.SM = c.sm;
        pc.UIM = uim;
        pc.MidBW = Wall("mid arena wall", mid);
        pc.LasBW = Wall("last arena wall", las);

        c.attack = pc.AttackObj = Obj("Dumbbell", active: false, tag: "Attack");
        Body(c.attack, 0);
        Box(c.attack, 0.6f, 0.6f);
        c.attack.AddComponent<Animator>().events["Hit"] = "OnHitEffectEnd";
        var ac = c.attack.AddComponent<AttackController>();
        ac.PL = c.player;
        ac.SM = c.sm;
        ac.Ground = pc.Ground;
        return c;
    }

    /// <summary>Closes an arena on both sides of the camera's stop point.</summary>
    static GameObject Wall(string name, float x)
    {
        var wall = Obj(name, x, 0, false);
        Box(wall, 1, 20, false, -7);
        Box(wall, 1, 20, false, 7);
        return wall;
    }

    static GameObject Goal(float x, float y)
    {
        var goal = Obj("Goal", x, y, tag: "Goal");
        Box(goal, 1, 10, true);
        return goal;
    }

    /// <summary>A boss's HP label and its 10-image gauge, hidden until the fight.</summary>
    static (GameObject hptext, GameObject gauge) BossGauge(string name)
    {
        var hptext = Label(name + " HP", name, false);
        hptext.AddComponent<BossHPController>();
        var gauge = Obj(name + " gauge");
        gauge.AddComponent<UIController>().CIobj = Row(name + " hp", 10);
        return (hptext, gauge);
    }

    static GameObject Boss(string name, float x, float y, float w, float h, bool trigger = false)
    {
        var boss = Obj(name, x, y, tag: "Boss", layer: BossLayer);
        boss.AddComponent<Animator>();
        Box(boss, w, h, trigger);
        return boss;
    }

    static BulletController Bullet(Course c, string name, float x, float y, float w = 0.6f, float h = 0.6f)
    {
        var bullet = Obj(name, x, y, false);
        bullet.AddComponent<Animator>();
        Box(bullet, w, h, true);
        var bc = bullet.AddComponent<BulletController>();
        bc.PL = c.player;
        bc.SM = c.sm;
        return bc;
    }

    /// <summary>A mid boss's melee hitbox, moving with the boss and hidden until it swings.</summary>
    static GameObject Melee(Course c, GameObject boss, string name, float dx, float w)
    {
        var melee = Child(boss, name, dx, 0, false);
        Box(melee, w, 1.5f, true);
        var mac = melee.AddComponent<MidAttackControler>();
        mac.PL = c.player;
        mac.SM = c.sm;
        return melee;
    }

    /// <summary>The goal of stages 2 and 3: held high until the last boss releases it, then it falls.</summary>
    static GameObject Flag(float x)
    {
        var flag = Goal(x, 8);
        flag.name = "Goal flag";
        Body(flag, 1, true);
        Box(flag, 1, 1);
        return flag;
    }

    static void Stage1()
    {
        var c = Common(1, 130, 275.5f, 320);
        Goal(295.5f, 0);

        var mb = Boss("Meat master", 133, -1, 2, 2).AddComponent<MidBossController>();
        Body(mb.gameObject, 0, true);
        mb.refObj2 = c.player;
        mb.SM = c.sm;
        mb.attack = c.attack;
        mb.BossWall = c.pc.MidBW;
        (mb.hptext, mb.UIM) = BossGauge("Meat master");
        mb.MidAttack = Melee(c, mb.gameObject, "meat swing", -1.8f, 1.5f);
        mb.Niku = Obj("thrown meat", active: false);
        Body(mb.Niku, 2);
        Box(mb.Niku, 0.8f, 0.8f);
        var niku = mb.Niku.AddComponent<MidShootController>();
        niku.MidBoss = mb.gameObject;
        niku.PL = c.player;
        niku.SM = c.sm;

        var lb = Boss("Cake king", 280, -1, 2, 2).AddComponent<LasBossController>();
        lb.OB = lb.gameObject;
        lb.LB = 1 << BossLayer;
        lb.attack = c.attack;
        lb.Player = c.player;
        lb.SM = c.sm;
        lb.BossWall = c.pc.LasBW;
        (lb.hptext, lb.UIM) = BossGauge("Cake king");
    }

    static void Stage2()
    {
        var c = Common(2, 220, 378, 420);

        var mb = Boss("Candy witch", 225.5f, -0.5f, 2, 3, true).AddComponent<MidBossController2>();
        mb.refObj2 = c.player;
        mb.SM = c.sm;
        mb.attack = c.attack;
        mb.BossWall = c.pc.MidBW;
        (mb.hptext, mb.UIM) = BossGauge("Candy witch");
        mb.bullet = new GameObject[16];
        for (int i = 0; i < 16; i++) mb.bullet[i] = Bullet(c, "candy shot", i < 8 ? 213 + i : 213.5f + i, -1.25f).gameObject;
        mb.step = new GameObject[3];
        for (int i = 0; i < 3; i++) Box(mb.step[i] = Obj("step", 229 + 3 * i, 0.5f + i, false, "Ground", GroundLayer), 2, 0.5f);
        mb.aim = Obj("aimed shot", 226.5f, 4, false);
        Body(mb.aim, 4 * 3.3f * 3.3f / 9.81f);
        Box(mb.aim, 0.5f, 0.5f);
        var aim = mb.aim.AddComponent<AimController>();
        aim.PL = c.player;
        aim.SM = c.sm;

        var lb = Boss("Pudding queen", 382.5f, -1, 2, 2, true).AddComponent<LasBossController2>();
        lb.attack = c.attack;
        lb.Player = c.player;
        lb.SM = c.sm;
        lb.BossWall = c.pc.LasBW;
        (lb.hptext, lb.UIM) = BossGauge("Pudding queen");
        // The shot sweeps the arena in its animation; here its box spans the arena at once.
        lb.Bullet = Bullet(c, "caramel shot", 378, -2, 14, 1).gameObject;
        lb.water = new GameObject[3];
        for (int i = 0; i < 3; i++) (lb.water[i] = Obj("syrup wave", 373 + 5 * i, -1.5f)).AddComponent<Animator>();
        lb.Flag = Flag(384);
    }

    static void Stage3()
    {
        var c = Common(3, 200, 494.5f, 540);

        var mb = Boss("Candy golem", 204, -1.15f, 1.5f, 1.7f).AddComponent<MidBossController3>();
        Body(mb.gameObject, 3);
        mb.PL = c.player;
        mb.SM = c.sm;
        mb.Attack = c.attack;
        mb.Ground = 1 << GroundLayer;
        mb.BossWall = c.pc.MidBW;
        (mb.hptext, mb.UIM) = BossGauge("Candy golem");
        Box(Obj("arena left", 193.5f, 0, tag: "left"), 1, 10, true);
        Box(Obj("arena right", 206.5f, 0, tag: "right"), 1, 10, true);
        mb.Combat = Melee(c, mb.gameObject, "golem punch", 0, 3.5f);
        mb.Wave = Obj("shock wave", 0, -1.25f, false);
        mb.Wave.AddComponent<Animator>();
        Body(mb.Wave, 0);
        Box(mb.Wave, 1, 1);
        var wave = mb.Wave.AddComponent<WaveController>();
        wave.PL = c.player;
        wave.MB = mb.gameObject;
        wave.SM = c.sm;
        mb.Candy = Obj("candy beam", 0, -1.25f, false);
        mb.Candy.AddComponent<Animator>();
        mb.Candy.AddComponent<SpriteRenderer>();
        Box(mb.Candy, 4, 1, true);
        var candy = mb.Candy.AddComponent<CandyController>();
        candy.PL = c.player;
        candy.MB = mb.gameObject;
        candy.SM = c.sm;
        candy.AT = c.attack;
        candy.CA = mb.Candy;
        candy.color = new[] { new Sprite { name = "pink" }, new Sprite { name = "mint" }, new Sprite { name = "lemon" } };

        var lb = Boss("Layer cake", 495, -1, 2, 2).AddComponent<LasBossController3>();
        Body(lb.gameObject, 0, true);
        lb.OB = lb.gameObject;
        lb.PL = c.player;
        lb.SM = c.sm;
        lb.Attack = c.attack;
        (lb.hptext, lb.UIM) = BossGauge("Layer cake");
        lb.bullet = new GameObject[8];
        for (int i = 0; i < 8; i++) lb.bullet[i] = Bullet(c, "cream shot", 488 + 1.7f * i, -1.25f).gameObject;
        lb.SepCake = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            var cake = lb.SepCake[i] = Obj("cake piece", 488.5f + 1.3f * i, -1.5f, false);
            cake.AddComponent<Animator>();
            Box(cake, 0.8f, 0.8f);
            var sc = cake.AddComponent<SepCakeController>();
            sc.PL = c.player;
            sc.LB = lb.gameObject;
            sc.SM = c.sm;
            sc.UIM = lb.UIM;
        }
        lb.Flag = Flag(500);
    }
}
