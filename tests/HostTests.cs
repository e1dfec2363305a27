using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HostTests : Play
{
    [Fact]
    public void ShareWritesAPngOfTheScreenAndHandsItToTheShareSheetWithTheScore()
    {
        Start(Triple, "Score=8");

        Game.Command("tap share");

        string png = Directory.GetFiles(data, "*.png").Single();
        Assert.Matches(@"^\d{4}-\d\d-\d\d-\d{6}\.png$", Path.GetFileName(png));
        byte[] bytes = File.ReadAllBytes(png);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, bytes.Take(4));
        // Bytes 16 to 23 are the width and height fields of the PNG header chunk.
        Assert.Equal(new byte[] { 0, 0, 1, 0xE0, 0, 0, 3, 0x20 }, bytes.Skip(16).Take(8));
        string intent = printed.ToString().Split('\n').Single(line => line.StartsWith("Android:"));
        Assert.Contains("setAction android.intent.action.SEND", intent);
        Assert.Contains("putExtra android.intent.extra.STREAM = android.net.Uri(file://" + png + ")", intent);
        Assert.Contains("putExtra android.intent.extra.TEXT = I just scored 8 points on ", intent);
        Assert.Contains("putExtra android.intent.extra.SUBJECT = 8 points on ", intent);
        Assert.Contains("setType image/png", intent);
    }

    [Fact]
    public void LeaderboardsSignInAtStartShowTheBoardAndTakeTheScoreOnceAtGameOver()
    {
        Start(Full, "Score=40");
        Assert.Equal("Welcome Player", Label("Status"));

        Game.Command("tap leaderboard");
        // Printed counts matching lines over the whole run, so the later expectations of 3 include
        // these earlier sign-ins and reports.
        Assert.Equal(1, Printed("leaderboards"));
        Assert.Equal(1, Printed("score 40 reported to YOUR_LEADERBOARD_ID: True"));

        Game.Command("tap signIn");
        Assert.Equal(3, Printed("signed in Player"));
        // Full leaves only (2, 4) free, so the new cube from this swipe ends the game.
        Game.Command("swipe 2 11 right");
        Game.Command("wait 2");
        Assert.Equal(3, Printed("score 40 reported to YOUR_LEADERBOARD_ID: True"));
        Game.Command("tap leaderboard");
        Assert.Equal(1, Printed("leaderboards: YOUR_LEADERBOARD_ID, best 40"));
    }

    [Fact]
    public void AnInterstitialIsShownAtStart()
    {
        Start();
        Assert.Equal(1, Printed("Chartboost: interstitial shown at Default"));
    }

    [Fact]
    public void TestFollowsTheMouseCellByCellWithNoBounds()
    {
        Start();
        // 9.3 and -0.8 round to 9 and -1, a position outside the board's x 2 to 6 and y 4 to 11.
        Game.Command("drag 7 1 9.3 -0.8");
        Assert.Equal(new Vector3(9f, -1f, 0f), GameObject.Find("Test").transform.position);
    }
}
