/*
 * Checks the two tools the score pays for, block moves and column removals, and the score
 * milestones: a fifth colour, the win message at 1000, and game over when the last free cell fills
 * without a match. Counters and intervals are seeded through Play.Start, which sets both intervals
 * to 10 unless they are overridden.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests : Play
{
    [Fact]
    public void TenPointsBringABlockMoveAndAColumnRemovalAndBrightenTheirButtons()
    {
        Manager board = Start(Triple, "Score=8");
        Assert.Equal(0.8f, GameObject.Find("ExtraBlock").renderer.material.color.a);

        Game.Command("swipe 4 9 down");

        Assert.Equal(new[] { "Score: 11", "1", "1" }, new[] { Label("Score"), Label("BlockMoves"), Label("ColumnRemovals") });
        Assert.Equal(1f, GameObject.Find("ExtraBlock").renderer.material.color.a);
        Assert.Equal(1f, GameObject.Find("RemoveAcolumn").renderer.material.color.a);
        // Each interval moves past the score at which it was crossed: the block-move window steps
        // by 20 and the removal window by 50.
        Assert.Equal(new[] { 30, 60 }, new[] { board.ScoreEveryInterval, board.ColScoreEveryInterval });
    }

    [Theory]
    [InlineData("Score=28 ScoreEveryInterval=30 ColScoreEveryInterval=60", 1, 0)]
    [InlineData("Score=58 ScoreEveryInterval=70 ColScoreEveryInterval=60", 0, 1)]
    [InlineData("Score=27", 2, 1)]
    public void BlockMovesComeEveryTwentyPointsAndRemovalsEveryFiftyAndAScoreOnAWindowsEndOpensTheNext(string prefs, int moves, int removals)
    {
        // With Score=27 and both intervals at 10, the match brings 30. The block window passes 10,
        // moves to 30, and is reached again, giving two moves; the removal window moves from 10 to
        // 60, giving one removal.
        Manager board = Start(Triple, prefs);

        Game.Command("swipe 4 9 down");

        Assert.Equal(new[] { moves, removals }, new[] { board.ExtraBlockCounter, board.RemoveColCounter });
    }

    [Fact]
    public void FromFiveHundredPointsNewCubesCanBeOfTheFifthColour()
    {
        Manager board = Start(new[] { "B...B", ".....", ".....", ".....", ".....", ".....", ".....", "B1..B" }, "Score=600");
        // New cube colours are random, so up to 30 swipes moving one cube up and down give a
        // fifth-colour cube the chance to appear.
        for (int i = 0; i < 30 && !Coloured().Any(c => c.name == "Cube5(Clone)"); i++)
        {
            Vector3 at = Coloured()[0].transform.position;
            Game.Command($"swipe {at.x} {at.y} {(i % 2 == 0 ? "up" : "down")}");
        }
        Assert.Contains(Coloured(), c => c.name == "Cube5(Clone)" && c.GetComponent<CubePlayer>().MaterialNumber == 5);
    }

    [Fact]
    public void ABlockMoveLetsOneBlockBeDraggedToAFreeCellThenSwipesComeBack()
    {
        Manager board = Start(Triple, "ExtraBlockCounter=1");

        Game.Command("tap ExtraBlock");
        Assert.Equal("0", Label("BlockMoves"));
        Assert.Contains("blocks glow", Game.Screen());
        Assert.Contains("block shade shows", Game.Screen());

        // Grid()[5] is row y 6, so the block from (2, 4) now sits at x 3.
        Game.Command("drag 2 4 3 6");
        Assert.Equal(".B...", Grid()[5]);
        Assert.DoesNotContain("glow", Game.Screen());
        Assert.DoesNotContain("block shade", Game.Screen());

        Game.Command("drag 3 6 3 8");
        Assert.Equal(".B...", Grid()[5]);
        // Without the block at (2, 4), the drop to (4, 4) still makes 1 1 1 across x 3 to 5, for 3
        // points.
        Game.Command("swipe 4 9 down");
        Assert.Equal(3, board.ScoreInt);
    }

    [Fact]
    public void ABlockDroppedOnATakenCellGoesBackAndMayBeTriedAgain()
    {
        Start(Triple, "ExtraBlockCounter=1");
        Game.Command("tap ExtraBlock");

        // (4, 9) holds a cube, so the block returns to (2, 4) and can still be dragged.
        Game.Command("drag 2 4 4 9");
        Assert.Equal(new[] { "..1..", "B1.1B" }, new[] { Grid()[2], Grid()[7] });
        Assert.Contains("blocks glow", Game.Screen());

        Game.Command("drag 2 4 2 10");
        Assert.Equal(new[] { "B....", ".1.1B" }, new[] { Grid()[1], Grid()[7] });
    }

    [Fact]
    public void AColumnRemovalTakesTheColouredCubesOfTheColumnUnderTheShade()
    {
        Manager board = Start(new[] { ".2...", ".....", ".1...", ".....", ".....", ".B...", ".....", ".3.4." }, "RemoveColCounter=1");

        Game.Command("tap RemoveAcolumn");
        Assert.Equal("0", Label("ColumnRemovals"));
        Assert.Contains("column shade over x 4", Game.Screen());

        // The shade starts over x 4. Dragging it to x 3 clears colours 2, 1 and 3 from that column
        // but leaves the block at (3, 6).
        Game.Command("drag 4 7 3 7");
        Assert.Equal(new[] { ".....", ".....", ".....", ".....", ".....", ".B...", ".....", "...4." }, Grid());
        Assert.DoesNotContain("column shade", Game.Screen());

        Game.Command("drag 3 6 3 8");
        // The 4 at (5, 4) now slides clear to x 2, and this swipe's new cube makes two coloured
        // cubes.
        Game.Command("swipe 5 4 left");
        Assert.Equal(".B...", Grid()[5]);
        Assert.Equal('4', Grid()[7][0]);
        Assert.Equal(2, Coloured().Count);
    }

    [Fact]
    public void RemovingTheLastColouredCubesBringsANewOne()
    {
        Manager board = Start(new[] { "B...B", ".....", ".2...", ".....", ".....", ".....", ".....", "B3..B" }, "RemoveColCounter=1");

        Game.Command("tap RemoveAcolumn");
        // Column x 3 held the only two coloured cubes, so the one left afterward is new and its
        // digit is the only one on the grid.
        Game.Command("drag 4 7 3 7");

        GameObject added = Coloured().Single();
        Assert.Equal(added.GetComponent<CubePlayer>().MaterialNumber.ToString(), string.Concat(string.Concat(Grid()).Where(char.IsDigit)));
    }

    [Fact]
    public void ToolsWithNoneInHandShowOnlyTheirNoticeForThreeSeconds()
    {
        Start(Triple);

        Game.Command("tap ExtraBlock");
        Assert.True(Showing("NoBlockMoves"));
        Game.Command("tap RemoveAcolumn");
        Assert.False(Showing("NoBlockMoves"));
        Assert.True(Showing("NoColumnRemovals"));
        Game.Command("wait 1");
        Assert.False(Showing("NoColumnRemovals"));

        Assert.DoesNotContain("glow", Game.Screen());
        Assert.DoesNotContain("shade", Game.Screen());
        Game.Command("drag 2 4 2 6");
        Assert.Equal(Triple, Grid());
    }

    [Fact]
    public void AThousandPointsShowTheWinMessageOnce()
    {
        Manager board = Start(new[] { "....B", "....2", "..1.2", ".....", ".....", "....2", ".....", "B1.1B" }, "Score=998");

        // 998 plus a match of 3 is 1001. Hiding the message then lets the test see that it does
        // not return at 1004 and that only 1001 is reported.
        Game.Command("swipe 4 9 down");
        Assert.True(Showing("WonMessage"));
        board.WonMessage.SetActive(false);

        // The 2 at (6, 6) slides up under the 2s at y 9 and y 10, making three in column x 6.
        Game.Command("swipe 6 6 up");
        Assert.Equal(1004, board.ScoreInt);
        Assert.False(Showing("WonMessage"));
        Assert.Equal(new[] { 1, 0 }, new[] { Printed("score 1001 reported"), Printed("score 1004 reported") });
    }

    [Fact]
    public void AFullBoardWithNoMatchEndsTheGameAndStopsInput()
    {
        Manager board = Start(Full, "Score=40 Best=30 RemoveColCounter=1 ExtraBlockCounter=1");

        // Row y 11 is full so nothing slides, but the new cube fills (2, 4) with no match, ending
        // the game.
        Game.Command("swipe 2 11 right");

        Assert.True(Showing("GameOver"));
        Assert.Equal(new[] { "40", "40", "40" }, new[] { Label("FinalScore"), Label("FinalScore2"), Label("BestScore") });
        Assert.False(Showing("Score"));
        Assert.Equal(40, PlayerPrefs.GetInt("Best"));
        Assert.All(Coloured(), c => Assert.False(c.collider.enabled));
        Game.Command("tap RemoveAcolumn");
        Game.Command("tap ExtraBlock");
        Assert.Equal(new[] { "1", "1" }, new[] { Label("BlockMoves"), Label("ColumnRemovals") });
    }

    [Fact]
    public void GameOverShowsTheStoredBestWhenItIsHigher()
    {
        Start(Full, "Score=40 Best=50");

        Game.Command("swipe 2 11 right");

        Assert.Equal(new[] { "40", "50" }, new[] { Label("FinalScore"), Label("BestScore") });
        Assert.Equal(50, PlayerPrefs.GetInt("Best"));
    }

    [Fact]
    public void AFullBoardWhoseNewCubeMakesAMatchGoesOn()
    {
        Manager board = Start(new[] { "B213B", "24211", "42422", "22443", "11.22", "14334", "34341", "B242B" }, "Score=40");

        // The new cube lands at (4, 7), flanked by 1 1 and 2 2 in its row and by 4 4 above and 3 3
        // below in its column, so each of colours 1 to 4 makes a match.
        Game.Command("swipe 3 11 right");

        Assert.False(board.GameOverCheck);
        Assert.False(Showing("GameOver"));
        Assert.True(board.ScoreInt >= 43);
        Assert.Equal('.', Grid()[4][2]);
    }
}
