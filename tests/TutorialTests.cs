/*
 * Runs the tutorial scene Stage0-0, stepping through TutorialController.index. Jump and fire do
 * nothing at first, a touched sweet raises T_Player's hp with a flash, jumping and throwing work
 * by index 5, and the Oolong tea brings hp back to 1. The scene then moves on to Stage1-1 with
 * stage set to 1.
 */
using UnityEngine;
using Xunit;
using static Play;

public class TutorialTests
{
    [Fact]
    public void TutorialTeachesJumpAndAttackThenLoadsStage1()
    {
        Load("Stage0-0");
        var tc = Get<TutorialController>();
        var tp = Get<T_Player>();
        var mc = Obj("Main Camera").transform;
        var ako = Obj("Ako (player)").transform;
        var en = Obj("Sweets");
        // Index 1 is reached after 200 to 202 frames, with the camera near x 19.
        Assert.InRange(Until(() => tc.index == 1), 200, 202);
        Assert.InRange(mc.position.x, 18.7f, 19.3f);

        Printed();
        // At index 1, jump and fire play no sound and show no dumbbell.
        Feed("Jump", "Fire1", "10");
        Assert.DoesNotContain("sound", Printed());
        Assert.False(Shown("Dumbbell"));

        Until(() => tc.index == 4);
        Feed("26");
        Assert.InRange(en.transform.position.x - mc.position.x, 0.8f, 1);
        Assert.Equal(-0.69f, en.transform.position.y);
        Assert.Equal(0, X("Tutorial"));
        int hp = tp.hp;
        // Unlike the stage, a touched sweet here adds one hp.
        Until(() => tp.hp != hp);
        Assert.Equal(hp + 1, tp.hp);
        Assert.Equal(hp + 1, Gauge("kcal"));
        Until(() => ako.GetComponent<SpriteRenderer>().color.g < 1, 3);

        Until(() => tc.index == 5);
        Printed();
        Feed("Jump", "10", "Jump");
        Assert.True(ako.position.y > 0);
        Assert.Equal(1, Count(Printed(), "sound jump"));
        Until(() => ako.position.y < -0.2f && en.activeSelf && en.transform.position.x - ako.position.x is > 0 and < 4);
        float x = en.transform.position.x;
        Feed("Fire1");
        Until(() => en.transform.position.x != x, 30);
        Assert.Contains("sound hit", Printed());

        var tea = Obj("Oolong tea");
        Until(() => tea.activeSelf);
        Until(() => !Engine.objects.Contains(tea));
        Assert.Equal(1, tp.hp);
        Assert.Equal(1, Gauge("kcal"));
        Assert.InRange(ako.position.x - mc.position.x, -6, 6);

        // stage is reset first, so the check proves the tutorial itself sets it to 1.
        StartController.stage = 0;
        Until(() => Scene() == "Stage1-1");
        Assert.Equal(1, StartController.stage);

        Load("Stage0-0");
        StartController.stage = 0;
        Feed("Cancel", "");
        Assert.Equal("Stage1-1", Scene());
        Assert.Equal(1, StartController.stage);
    }
}
