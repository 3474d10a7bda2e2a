/*
 * Drives each boss fight of the three stages through the shared Fight helper. Fight loads a
 * checkpoint, waits for the pc.boss value that marks the arena, and checks the wall, music and
 * boss gauge, and that the kcal gauge tracks pc.hp. It then throws at the boss until it leaves
 * Engine.objects. Each test checks what follows the defeat: the pc.boss value left behind (2 after
 * a mid boss, 4 after Cake king), framespeed back at 4, the steps shown or the goal flag falling.
 * The last test lowers LasBossController3's mbhp to 1 so that one hit on a cake piece ends the
 * fight.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class BossTests
{
    /// <summary>
    /// Starts at the checkpoint before the arena, checks the fight's start and that one of the boss's own moves
    /// reaches the player, then throws dumbbells until the boss is gone, its gauge never rising.
    /// </summary>
    static PlayerController Fight(string scene, string boss, bool mid, bool wallGoes = true)
    {
        // mid picks checkpoint 1 and awaited state 1, otherwise checkpoint 3 and state 3, so one
        // bool selects the start point, the wall and the state together.
        var pc = Start(scene, 0, mid ? 1 : 3);
        var wall = Obj(mid ? "mid arena wall" : "last arena wall");
        var bossObj = Obj(boss);
        Until(() => pc.boss == (mid ? 1 : 3));
        Feed("");
        // The fight holds framespeed at 0; the mid-boss and Cake king tests expect 4 again once it
        // ends.
        Assert.Equal(0, pc.framespeed);
        Assert.Contains("music bgm1 (loop)", Printed());
        Assert.True(wall.activeSelf && Shown(boss + " HP"));
        Assert.Equal(10, Gauge(boss + " hp"));

        Until(() => pc.hp > 1);
        Assert.Equal(pc.hp, Gauge("kcal"));
        Assert.Contains("sound se3", Printed());

        // gauge starts at 10, the full gauge asserted above, and i caps the loop at 120 throws so
        // an unbeatable boss fails the assertion instead of looping forever.
        for (int gauge = 10, i = 0; Engine.objects.Contains(bossObj); i++)
        {
            Assert.True(i < 120 && !pc.gameover, $"fight still on after {i} throws, boss gauge {gauge}, player hp {pc.hp}");
            // Faces the boss by comparing its x with the player's before each throw.
            var toward = bossObj.transform.position.x < pc.transform.position.x ? "left" : "right";
            Feed("2 " + toward, toward + " Fire1", "27");
            // A miss may leave the gauge unchanged but it must never rise: 10, 10, 9 passes, while
            // 9 then 10 fails.
            Assert.True(Gauge(boss + " hp") <= gauge);
            gauge = Gauge(boss + " hp");
        }
        Assert.Equal(0, Gauge(boss + " hp"));
        Assert.False(Shown(boss + " HP"));
        // Layer cake passes wallGoes false, so its wall must still be there after the fight.
        Assert.Equal(wallGoes, !Engine.objects.Contains(wall));
        return pc;
    }

    /// <summary>
    /// Compares the goal flag's y before and after 10 more frames; call it only once the boss is
    /// gone and the flag exists.
    /// </summary>
    static void FlagFalls()
    {
        var flag = Obj("Goal flag").transform;
        float y = flag.position.y;
        Feed("10");
        Assert.True(flag.position.y < y);
    }

    [Fact]
    public void MeatMasterEndsGivingTheScrollBack()
    {
        var pc = Fight("Stage1-1", "Meat master", true);
        Assert.Equal(2, pc.boss);
        Assert.Equal(4, pc.framespeed);
    }

    [Fact]
    public void CakeKingEndsWithBossState4()
    {
        var pc = Fight("Stage1-1", "Cake king", false);
        Assert.Equal(4, pc.boss);
        Assert.Equal(4, pc.framespeed);
    }

    [Fact]
    public void CandyWitchEndsShowingTheSteps()
    {
        var pc = Fight("Stage1-2", "Candy witch", true);
        Assert.Equal(2, pc.boss);
        Assert.True(Shown("step"));
    }

    [Fact]
    public void PuddingQueenDropsTheFlag()
    {
        Fight("Stage1-2", "Pudding queen", false);
        FlagFalls();
    }

    [Fact]
    public void CandyGolemEndsGivingTheScrollBack()
    {
        var pc = Fight("Stage1-3", "Candy golem", true);
        Assert.Equal(2, pc.boss);
        Assert.Equal(4, pc.framespeed);
    }

    [Fact]
    public void LayerCakeDropsTheFlag()
    {
        Fight("Stage1-3", "Layer cake", false, false);
        FlagFalls();
    }

    [Fact]
    public void CakesTakingTheLayerCakesLastHitEndTheFight()
    {
        var pc = Start("Stage1-3", 0, 3);
        var lb = Get<LasBossController3>();
        Until(() => pc.boss == 3);
        // Waits until the boss object is hidden so that an active cake piece can be found, then
        // sets mbhp so the next hit is the last.
        Until(() => !lb.gameObject.activeSelf);
        lb.mbhp = 1;
        var cake = Engine.objects.First(o => o.name == "cake piece" && o.activeSelf).transform;
        var toward = cake.position.x < pc.transform.position.x ? "left" : "right";
        Feed(toward, toward + " Fire1");
        // A hit on a cake piece, not on the boss itself, must remove the boss within 60 frames.
        Until(() => !Engine.objects.Contains(lb.gameObject), 60);
        Assert.False(lb.gameObject.activeSelf);
        Assert.Equal(0, Gauge("Layer cake hp"));
        FlagFalls();
    }
}
