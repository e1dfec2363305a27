/*
 * Checks the board rules through Play: the pieces a new game lays out, how a swipe slides a whole
 * row or column, when three alike vanish and score, and that a tap during a fading match does not
 * cancel it. Boards are written as saved preferences, driven by text commands, and read back from
 * the manager, piece positions and labels.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : Play
{
    [Fact]
    public void NewBoardHasThreeCubesAndFourBlocksOnFreeCellsAndTheCubesGrowIn()
    {
        // Calls Game.Start directly rather than Play.Start, so no board is saved and the
        // two-second wait is skipped, which leaves the cubes mid-growth after 0.05 s.
        Game.Start(data, 1);
        Game.Command("wait 0.05");
        Assert.All(Coloured(), c => Assert.InRange(c.transform.localScale.x, 0.1f, 0.9f));
        Game.Command("wait 0.1");

        Assert.Equal(3, Coloured().Count);
        Assert.Equal(4, manager.Blocks.Count);
        // Seven distinct positions mean the three cubes and four blocks never share a cell.
        Assert.Equal(7, manager.Cubes.Select(c => c.transform.position).Distinct().Count());
        Assert.All(manager.Cubes, c => Assert.Contains(c.transform.position, Cells()));
        Assert.All(Coloured(), c => Assert.Equal(new Vector3(1f, 1f, 1f), c.transform.localScale));
        Assert.Equal(new[] { "Score: 0", "0", "0" }, new[] { Label("Score"), Label("BlockMoves"), Label("ColumnRemovals") });
        Assert.Equal(0, manager.ScoreInt);
    }

    [Fact]
    public void SwipeSlidesItsRowToTheEdgeThenOneNewCubeComesAndTheBackgroundDarkens()
    {
        // In row y 7, the 1 at x 2 and the 2 at x 4 have a clear run to the right, so they end at
        // x 5 and x 6 in the same order.
        Start(new[] { "B....", ".....", ".....", ".....", "1.2..", ".....", ".....", "B..BB" });
        List<GameObject> before = Coloured();
        Color background = manager.Background1.renderer.material.color;

        Game.Command("swipe 2 7 right");

        Assert.Equal(new[] { new Vector3(5f, 7f, 0f), new Vector3(6f, 7f, 0f) }, before.Select(c => c.transform.position));
        Assert.Equal(before.Count + 1, Coloured().Count);
        GameObject added = Coloured().Except(before).Single();
        Assert.Contains(added.transform.position, Cells());
        Assert.Single(manager.Cubes, c => c.transform.position == added.transform.position);
        Assert.True(manager.Background1.renderer.material.color.g < background.g);

        string[] grid = Grid();
        // A drag that starts and ends on the same cell is not a move: the grid stays the same and
        // no cube is added.
        Game.Command("drag 6 7 6 7");
        Assert.Equal(grid, Grid());
        Assert.Equal(before.Count + 1, Coloured().Count);
    }

    [Theory]
    [InlineData("row", "1.2B.", "swipe 2 7 right", ".12B.")]
    [InlineData("row", ".2B.1", "swipe 6 7 left", "2.B1.")]
    [InlineData("column", ".1B..2.1", "swipe 4 4 up", "1.B21...")]
    [InlineData("column", "2..1.B3.", "swipe 4 11 down", "...21B.3")]
    public void SlidesStopAtABlockAtTheEdgeOrBehindTheCubesStackedThere(string axis, string line, string swipe, string after)
    {
        // Puts line on row y 7 or down column x 4, with line[0] at y 11. For example, ".1B..2.1"
        // swiped up leaves 1 at y 11, the block unmoved at y 9, and 2 and 1 stacked beneath it at
        // y 8 and y 7.
        string[] board = Enumerable.Range(0, 8).Select(y => axis == "row" ? (y == 4 ? line : ".....") : ".." + line[y] + "..").ToArray();
        Start(board);
        List<GameObject> pieces = manager.Cubes.ToList();

        Game.Command(swipe);

        char[] seen = new string('.', line.Length).ToCharArray();
        foreach (GameObject piece in pieces)
        {
            Vector3 at = piece.transform.position;
            if (axis == "row" ? at.y == 7 : at.x == 4)
            {
                // Maps each piece back to its index in line: x - 2 on a row, 11 - y on a column.
                // The fifth character of a cube's name is its colour digit.
                seen[axis == "row" ? (int)at.x - 2 : 11 - (int)at.y] = piece.name[0] == 'B' ? 'B' : piece.name[4];
            }
        }
        Assert.Equal(after, new string(seen));
    }

    [Theory]
    [InlineData(new[] { ".....", ".....", "..1..", ".....", ".....", ".....", ".....", "B1.1B" }, "swipe 4 9 down", 3)]
    [InlineData(new[] { ".....", ".....", "..1..", ".....", ".....", ".....", ".....", "B1.2B" }, "swipe 4 9 down", 0)]
    [InlineData(new[] { "B....", "1....", "....1", "1....", "B....", ".....", ".....", "....." }, "swipe 6 9 left", 3)]
    [InlineData(new[] { "B....", "1....", "....1", "2....", "B....", ".....", ".....", "....." }, "swipe 6 9 left", 0)]
    public void ThreeAlikeInARowOrAColumnGoAndScoreButTwoStay(string[] board, string swipe, int gone)
    {
        // In the first case, the cube at (4, 9) drops to (4, 4) between the two 1s, making B 1 1 1
        // B. The expected count allows for the one new cube that each swipe brings.
        Start(board, "Score=5");
        int cubes = Coloured().Count;

        Game.Command(swipe);

        Assert.Equal(5 + gone, manager.ScoreInt);
        Assert.Equal("Score: " + (5 + gone), Label("Score"));
        Assert.Equal(cubes + 1 - gone, Coloured().Count);
    }

    [Fact]
    public void ATapWhileTheMatchFadesStillTakesAndScoresIt()
    {
        Start(Triple, "Score=9");
        manager.cubeSpeed = 1;
        Game.Command("swipe 4 9 down");
        // A cubeSpeed of 1 slows the drop, so the loop can stop once a match has been found but
        // not yet removed.
        for (int frame = 0; frame < 600 && manager.FilteredSameColorsCubes.Count == 0; frame++)
        {
            Game.Command("wait 0.02");
        }

        Game.Command("drag 3 10 3 10");

        Assert.Equal(12, manager.ScoreInt);
        Assert.Single(Coloured());
        Assert.Equal("1", Label("BlockMoves"));
    }

    static IEnumerable<Vector3> Cells()
    {
        return Enumerable.Range(2, 5).SelectMany(x => Enumerable.Range(4, 8).Select(y => new Vector3(x, y, 0f)));
    }
}
