/*
 * Plays Stage1-1 and the stage sequence to check running speed by level, jumping and throwing,
 * hazard damage and healing, game over and retry, stage clear, camera stops, background tiling and
 * the fitted viewport. Start's optional arguments set level, checkpoint and stored hp as the calls
 * here use them. State is read back from PlayerController fields, named objects and the sound and
 * music lines from Printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class StageTests
{
    [Fact]
    public void RunningScrollsAtLevelSpeedJumpsOnceAndThrows()
    {
        // Level 0 runs at 4 and level 2 at 6; holding right doubles the speed, so 6 becomes 12 at
        // level 2.
        foreach (var (level, speed) in new[] { (0, 4f), (2, 6f) })
        {
            var pc = Start("Stage1-1", level);
            Feed("10");
            Assert.Equal(speed, pc.GetComponent<Rigidbody2D>().velocity.x);
            // The camera moves at the same speed, so the player keeps the same place on screen.
            Assert.Equal(speed, Obj("Main Camera").GetComponent<Rigidbody2D>().velocity.x);
            Feed("right", "");
            Assert.Equal(2 * speed, pc.GetComponent<Rigidbody2D>().velocity.x);
        }
        var ako = Obj("Ako").transform;
        // Earlier output is read and discarded here so the count below only sees sounds from these
        // jumps.
        Printed();
        // Two jump presses in a row give only one jump sound, so the second press must not start
        // another jump in the air.
        Feed("Jump", "5", "Jump", "5");
        Assert.True(ako.position.y > -1);
        Assert.Equal(1, Count(Printed(), "sound se0"));
        Until(() => ako.position.y < -1.2f);

        Feed("Fire1");
        var dumbbell = Obj("Dumbbell").transform;
        Assert.True(dumbbell.gameObject.activeSelf);
        // The dumbbell appears 0.6 to the right of the player, compared to one decimal place.
        Assert.Equal(ako.position.x + 0.6f, dumbbell.position.x, 1);
        Feed("20", "Fire1");
        Assert.True(dumbbell.position.x > ako.position.x + 2);
        // The second Fire1, pressed while the dumbbell is still out, plays no throw sound.
        Assert.Equal(1, Count(Printed(), "sound se1"));
        // 21 adds the frames already fed since the throw, so the dumbbell's whole flight must last
        // 49 to 51 frames.
        Assert.InRange(21 + Until(() => !dumbbell.gameObject.activeSelf), 49, 51);
    }

    [Fact]
    public void HazardsHurtStompHealAndTheWallBlocksLeft()
    {
        var pc = Start("Stage1-1");
        var ako = pc.transform;
        // The first hit leaves hp at 2, and the kcal gauge shows the same value.
        Until(() => pc.hp == 2);
        Assert.Equal(2, Gauge("kcal"));
        // A green channel below 1 marks the damage flash, which must start within 3 frames.
        Until(() => pc.GetComponent<SpriteRenderer>().color.g < 1, 3);
        // A second sweet touched in the flashing second is eaten at no cost.
        var second = new GameObject("Sweets") { tag = "Enemy" };
        second.transform.position = new Vector2(ako.position.x + 1.5f, -1.5f);
        second.AddComponent<BoxCollider2D>().isTrigger = true;
        Until(() => !Engine.objects.Contains(second), 25);
        Assert.Equal(2, pc.hp);

        // Jumping at x 40 does not avoid the next hit: hp is down to 1 by x 50.
        Until(() => ako.position.x > 40);
        Feed("Jump");
        Until(() => ako.position.x > 50);
        Assert.Equal(1, pc.hp);
        Assert.Equal(1, Gauge("kcal"));

        Until(() => ako.position.x > 58);
        Printed();
        // A jump at x 58 stomps the sweet at x 60: hp stays at 1, se2 plays and that sweet is
        // removed.
        Feed("Jump");
        Until(() => ako.position.x > 61);
        Assert.Equal(1, pc.hp);
        Assert.Contains("sound se2", Printed());
        Assert.DoesNotContain(Engine.objects, o => o.name == "Sweets" && o.transform.position.x == 60);

        var amko = Obj("Amko");
        Until(() => ako.position.x > 75);
        // Amko plays its EneSt clip as the player passes x 75; once it is gone, hp is back up to
        // 2.
        Assert.Equal("EneSt", amko.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name);
        Until(() => !amko.activeSelf);
        Assert.Equal(2, pc.hp);

        Until(() => ako.position.x > 91);
        // A throw at x 91 must remove the sweet at x 95 within 30 frames, so hp stays at 2.
        Feed("Fire1");
        Until(() => !Engine.objects.Any(o => o.name == "Sweets" && o.transform.position.x == 95), 30);
        Assert.Equal(2, pc.hp);

        var body = pc.GetComponent<Rigidbody2D>();
        var cam = Obj("Main Camera").transform;
        // Holding left gives no leftward speed; after 150 frames the player moves with the scroll
        // at 4, held 5.5 left of the camera's x.
        Feed("left", "");
        Assert.Equal(0, body.velocity.x);
        Feed("150 left");
        Assert.Equal(4, body.velocity.x);
        Assert.Equal(cam.position.x - 5.5f, ako.position.x, 1);
    }

    [Fact]
    public void GameOverOffersRetryAtCheckpointWithStoredHp()
    {
        var pc = Start("Stage1-1");
        Until(() => pc.gameover);
        Assert.Equal(10, pc.hp);
        Assert.True(Shown("GAME OVER"));
        Assert.Contains("music bgm3", Printed());
        // The continue menu is still hidden 90 frames into game over and is shown within 15 more.
        Feed("90");
        Assert.False(Shown("continue"));
        Feed("15");
        Assert.True(Shown("continue") && Shown("retry") && Shown("to title") && Shown("continue frame"));
        Feed("space", "");
        Assert.Equal("Start_Scene", Scene());

        // Checkpoint 1 starts the player just past x 115, and the stored hp 3 is kept in
        // StartController.
        pc = Start("Stage1-1", 0, 1, 3);
        Assert.InRange(pc.transform.position.x, 115, 115.2f);
        Until(() => pc.boss == 1);
        Assert.Equal(3, StartController.hp);
        Until(() => pc.gameover, 9000);
        // Jump selects retry, which creates a new PlayerController at the same checkpoint with the
        // stored 3 hp and boss reset to 0.
        Feed("110", "Jump", "", "");
        pc = Get<PlayerController>();
        Assert.Equal(3, pc.hp);
        Assert.Equal(0, pc.boss);
        Assert.InRange(pc.transform.position.x, 115, 115.2f);
    }

    [Fact]
    public void ClearLoadsTheNextStageThenTheEpilogue()
    {
        var pc = Start("Stage1-1", 0, 0, 4);
        // Putting the player 1 left of the Goal at ground height sets clear on the next frame.
        pc.transform.position = new Vector2(Obj("Goal").transform.position.x - 1, -1.25f);
        Feed("");
        Assert.True(pc.clear && Shown("CLEAR"));
        Assert.Contains("music bgm2", Printed());
        // The next stage loads about 300 frames after clear, and StartController starts it with hp
        // 1 and boss 0.
        Assert.InRange(Until(() => Scene() != "Stage1-1"), 298, 301);
        Assert.Equal("Stage1-2", Scene());
        Assert.Equal(1, StartController.hp);
        Assert.Equal(0, StartController.boss);

        foreach (var next in new[] { "Stage1-3", "Epilogue" })
        {
            Feed("");
            pc = Get<PlayerController>();
            // Moving the player onto each later stage's goal flag clears it; the last one leads to
            // Epilogue.
            pc.transform.position = Obj("Goal flag").transform.position;
            Until(() => Scene() == next, 320);
        }
    }

    [Fact]
    public void CameraStopsBeforeEachArenaTilesLeapfrogAndStandOnClear()
    {
        Start("Stage1-1", 0, 1);
        var cam = Obj("Main Camera").transform;
        // With checkpoint 1 the camera stops near x 130, before the first arena.
        Until(() => Obj("Main Camera").GetComponent<Rigidbody2D>().velocity.x == 0 && cam.position.x > 120);
        Assert.InRange(cam.position.x, 130, 130.1f);

        Start("Stage1-1", 0, 2);
        cam = Obj("Main Camera").transform;
        var back = Obj("background 1").transform;
        var back2 = Obj("background 2").transform;
        Assert.Equal(140, back.position.x);
        // The two background tiles leapfrog: once tile 1 passes tile 2, it sits 20 ahead of it.
        Until(() => back.position.x > back2.position.x);
        Assert.Equal(back2.position.x + 20, back.position.x, 1);
        Until(() => Obj("Main Camera").GetComponent<Rigidbody2D>().velocity.x == 0);
        Assert.InRange(cam.position.x, 275.5f, 275.6f);

        var pc = Start("Stage1-1", 0, 0, 4);
        back = Obj("background 1").transform;
        pc.transform.position = new Vector2(Obj("Goal").transform.position.x - 1, -1.25f);
        Feed("");
        float x = back.position.x;
        // After clear the background no longer moves.
        Feed("100");
        Assert.Equal(x, back.position.x);
    }

    [Fact]
    public void ScreenFitsFourByThreeAndShowsFps()
    {
        Start("Stage1-1");
        // A wide screen gets the 4:3 view with 0.125 margins on the left and right; a square
        // screen gets them on the top and bottom instead.
        Assert.Equal("(x:0.125, y:0.000, width:0.750, height:1.000)", Get<Camera>().rect.ToString());
        Feed("30");
        Assert.Equal("fps : 50", Text("FPS"));

        (Screen.width, Screen.height) = (1000, 1000);
        Start("Stage1-1");
        (Screen.width, Screen.height) = (1920, 1080);
        Assert.Equal("(x:0.000, y:0.125, width:1.000, height:0.750)", Get<Camera>().rect.ToString());
    }
}
