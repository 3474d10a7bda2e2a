/*
 * Walks the title menu, the opening Conversation and the Epilogue with fed key presses. It checks
 * StartController.level and stage, which sprites and texts are shown, the cursor sounds and which
 * scene each path loads. Cancel skips each story straight to the scene that follows it.
 */
using UnityEngine;
using Xunit;
using static Play;

public class StoryTests
{
    [Fact]
    public void TitleMenuChoosesLevelAndRow()
    {
        // level is static and survives scene loads, so it is reset to give a known start.
        StartController.level = 0;
        Load("Start_Scene");
        Feed("");
        Assert.True(Shown("Easy") && !Shown("Normal") && Shown("level help") && !Shown("start help"));
        Printed();
        // Left at Easy stays at level 0 with no sound; three presses of right stop at Hard (2),
        // and the third press makes no sound.
        Feed("left");
        Assert.Equal(0, StartController.level);
        Assert.DoesNotContain("sound", Printed());
        Feed("right", "right", "right");
        Assert.Equal(2, StartController.level);
        Assert.Equal(2, Count(Printed(), "sound cursor"));
        Assert.True(Shown("Hard") && !Shown("Easy"));
        // Down moves from the level row to Start, after which left no longer changes the level.
        Feed("down");
        Assert.True(Shown("Hard (dim)") && !Shown("Hard") && Shown("Start (selected)") && Shown("start help") && !Shown("level help"));
        Feed("left");
        Assert.Equal(2, StartController.level);
        Feed("space", "");
        Assert.Equal("Conversation", Scene());
        Assert.Equal(0, StartController.stage);

        Load("Start_Scene");
        // Three presses of down reach Quit, and space there requests quit.
        Feed("down", "down", "down", "space");
        Assert.True(Shown("Quit (selected)"));
        Assert.True(Application.quitRequested);

        Load("Start_Scene");
        Feed("Cancel", "");
        Assert.Equal("Stage1-1", Scene());
        Assert.Equal(1, StartController.stage);
    }

    [Fact]
    public void OpeningStoryTypesLinesAndPosesThenLoadsTutorial()
    {
        Load("Conversation");
        // The text is typed out over time: after 10 frames only its start shows, and space fills
        // in the whole line up to the ➤ marker.
        Feed("10");
        Assert.Equal("アコ", Text("Text"));
        Feed("space");
        Assert.EndsWith("やこー、お風呂空いたよ！➤", Text("Text"));
        Assert.Equal(3.5f, X("Yako"));
        Feed("space", "10");
        Assert.Equal("やこ", Text("Text"));
        Assert.True(Shown("Yako"));
        // Yako's surprised pose appears 75 to 77 frames after this line starts, 11 of which are
        // already fed.
        Assert.InRange(11 + Until(() => Shown("Yako (surprised)")), 75, 77);
        Assert.True(Shown("Ako (fresh)") && !Shown("Yako") && !Shown("Ako"));

        // Loops until the scene changes, with 30 presses as the limit.
        for (int presses = 0; Scene() == "Conversation"; presses++)
        {
            Assert.True(presses < 30, "Stage0-0 should load after the 16th line");
            Feed("space");
        }
        Assert.Equal("Stage0-0", Scene());

        Load("Conversation");
        Feed("Cancel", "");
        Assert.Equal("Stage0-0", Scene());
    }

    [Fact]
    public void EpilogueReadsTheSameWayBackToTitle()
    {
        Load("Epilogue");
        Feed("10");
        Assert.Equal("アコ", Text("Text"));
        Feed("space");
        Assert.EndsWith("やこ、やりきったよ！➤", Text("Text"));
        Feed("space", "space", "space", "space", "space");
        Assert.True(Shown("Yako") && !Shown("Yako (surprised)"));
        Assert.InRange(Until(() => Shown("Yako (surprised)")), 74, 77);
        Assert.True(Shown("Ako (proud)"));
        int presses = 0;
        while (Scene() == "Epilogue" && presses++ < 40) Feed("space");
        Assert.Equal("Start_Scene", Scene());

        Load("Epilogue");
        Feed("Cancel", "");
        Assert.Equal("Start_Scene", Scene());
    }
}
