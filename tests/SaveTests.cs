/*
 * Checks what survives between runs. Saving, closing and exiting keep the board, score and tool
 * counters, while restarting and leaving after a game over start fresh and keep only the best
 * score. A second Play.Start with no board reuses the PlayerPrefs file the previous run wrote.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : Play
{
    [Fact]
    public void SavedOrClosedGameResumesWithItsBoardScoreAndCounters()
    {
        Start(Triple, "Score=8");
        // The match takes the score from 8 to 11, past 10, which grants one block move and one
        // column removal.
        Game.Command("swipe 4 9 down");
        Game.Command($"swipe {Coloured()[0].transform.position.x} {Coloured()[0].transform.position.y} up");
        Game.Command("tap save");
        Assert.Contains("came and went: Saved", Game.Screen());
        string[] saved = Grid();
        int pieces = manager.Cubes.Count;

        // No board is passed, so the preferences file left by the save is read back as it stands.
        Start();
        Assert.Equal(saved, Grid());
        Assert.Equal(pieces, manager.Cubes.Count);
        Assert.Equal(new[] { "Score: 11", "1", "1" }, new[] { Label("Score"), Label("BlockMoves"), Label("ColumnRemovals") });

        Vector3 at = Coloured()[0].transform.position;
        Game.Command($"swipe {at.x} {at.y} down");
        // A swipe down keeps the cube in its column and adds one piece.
        Assert.Equal(at.x, Coloured()[0].transform.position.x);
        Assert.Equal(pieces + 1, manager.Cubes.Count);
        string[] closed = Grid();
        Game.Close();

        Start();
        Assert.Equal(closed, Grid());
        Assert.Equal("Score: 11", Label("Score"));
    }

    [Fact]
    public void EscapeAsksBeforeTheGameIsSavedAndEnds()
    {
        Start(Triple);
        Game.Command("key escape");
        Assert.True(Showing("ExitPrompt"));
        Game.Command("tap exitNo");
        Assert.False(Showing("ExitPrompt"));
        Game.Command("swipe 4 9 down");
        Assert.Equal(3, manager.ScoreInt);

        Game.Command("key escape");
        Game.Command("tap exitYes");
        // Once exit is confirmed the player loop stops, yet Grid still reads the last screen,
        // which is compared after the next start.
        Assert.False(Game.Running);
        string[] left = Grid();

        Start();
        Assert.Equal(left, Grid());
        Assert.Equal(3, manager.ScoreInt);
    }

    [Theory]
    [InlineData("tap restart", "tap restartYes")]
    [InlineData("swipe 2 11 right", "tap playAgain")]
    public void RestartAndPlayAgainBringANewBoardAndKeepOnlyTheBestScore(string first, string then)
    {
        Start(Full, "Score=40 Best=30 ExtraBlockCounter=2");
        Game.Command(first);
        Game.Command(then);

        Assert.Equal(new[] { 3, 4 }, new[] { Coloured().Count, manager.Blocks.Count });
        Assert.Equal(new[] { "Score: 0", "0", "0" }, new[] { Label("Score"), Label("BlockMoves"), Label("ColumnRemovals") });
        // Restart keeps the stored best of 30, while a game over first raises it to the score of
        // 40.
        Assert.Equal(first == "tap restart" ? 30 : 40, PlayerPrefs.GetInt("Best"));
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void RestartPromptsAndNoChangesNothing()
    {
        Start(Triple, "Score=8");
        Game.Command("tap restart");
        Assert.True(Showing("RestartPrompt"));
        Game.Command("tap restartNo");
        Assert.False(Showing("RestartPrompt"));
        Assert.Equal(Triple, Grid());
        Assert.Equal(8, manager.ScoreInt);
    }

    [Theory]
    [InlineData("close")]
    [InlineData("exit")]
    public void LeavingAfterGameOverKeepsOnlyTheBestScore(string way)
    {
        Start(Full, "Score=40");
        Game.Command("swipe 2 11 right");
        if (way == "exit")
        {
            Game.Command("key escape");
            Game.Command("tap exitYes");
        }
        Game.Close();

        // After a game over, closing or exiting leaves only the best score in the file, so the
        // next start lays out a new board of three cubes and four blocks.
        Assert.Equal(new[] { "Best=40" }, File.ReadAllLines(Path.Combine(data, "PlayerPrefs.txt")));
        Start();
        Assert.Equal(new[] { 3, 4 }, new[] { Coloured().Count, manager.Blocks.Count });
    }
}
