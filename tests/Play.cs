using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game the way the example does, on a data folder of its own, keeping what the game prints.
/// </summary>
public abstract class Play : IDisposable
{
    /// <summary>
    /// A swipe down on (4, 9) drops a cube between two others of its colour: B 1 1 1 B on row 4.
    /// </summary>
    protected static readonly string[] Triple = { ".....", ".....", "..1..", ".....", ".....", ".....", ".....", "B1.1B" };

    /// <summary>
    /// A full board but for (2, 4), with no two alike in a line around that cell: the next cube ends the game.
    /// </summary>
    protected static readonly string[] Full = { "12341", "3412B", "12B41", "34123", "1B341", "341B3", "12341", ".4123" };

    protected readonly string data = Path.Combine(Path.GetTempPath(), "squares-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter printed = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Console.SetOut(printed);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(data, true);
    }

    protected static Manager manager { get { return GameObject.Find("Manager").GetComponent<Manager>(); } }

    /// <summary>
    /// Starts the game and runs two seconds, on a saved board when one is given: rows from y 11 down to 4 of x 2
    /// to 6, a colour number, B for a block or . for an empty cell; prefs holds more saved key=value pairs.
    /// </summary>
    protected Manager Start(string[] board = null, string prefs = "")
    {
        Directory.CreateDirectory(data);
        if (board != null)
        {
            File.WriteAllLines(Path.Combine(data, "PlayerPrefs.txt"), Saved(board, prefs));
        }
        Game.Start(data, 1);
        Game.Command("wait 2");
        return manager;
    }

    static IEnumerable<string> Saved(string[] board, string prefs)
    {
        var saved = new Dictionary<string, object> { ["Saved"] = 1, ["ScoreEveryInterval"] = 10, ["ColScoreEveryInterval"] = 10 };
        int cubes = 0, blocks = 0;
        for (int y = 11; y >= 4; y--)
        {
            for (int x = 2; x <= 6; x++)
            {
                char piece = board[11 - y][x - 2];
                if (piece == 'B')
                {
                    saved["BlockX" + blocks] = x;
                    saved["BlockY" + blocks++] = y;
                }
                else if (piece != '.')
                {
                    saved["CubeX" + cubes] = x;
                    saved["CubeY" + cubes] = y;
                    saved["Material" + cubes++] = piece - '0';
                }
            }
        }
        saved["CubeCount"] = cubes - 1;
        saved["BlockCount"] = blocks - 1;
        foreach (string pair in prefs.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            saved[pair.Split('=')[0]] = pair.Split('=')[1];
        }
        return saved.Select(p => p.Key + "=" + p.Value);
    }

    /// <summary>
    /// The grid as the screen shows it, rows from y 11 down to 4.
    /// </summary>
    protected static string[] Grid()
    {
        return Game.Screen().Split('\n').Take(8).Select(row => row.Substring(3).Replace(" ", "")).ToArray();
    }

    protected static string Label(string name)
    {
        return GameObject.Find(name)?.GetComponent<TextMesh>().text;
    }

    protected static bool Showing(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static List<GameObject> Coloured()
    {
        return manager.Cubes.Where(c => c.GetComponent<CubePlayer>() != null).ToList();
    }

    protected int Printed(string text)
    {
        return printed.ToString().Split('\n').Count(line => line.Contains(text));
    }
}
