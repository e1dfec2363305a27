// The start of the game. It plays the engine's part: it builds the scene that the scripts expect, with its
// prefabs, reads the player's commands from standard input, runs two seconds of frames after each and prints
// what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Game
{
    /// <summary>
    /// Turns seconds into frames: "wait 2" runs 2 × 60 = 120 frames, and every other understood
    /// command is followed by the same 120.
    /// </summary>
    const int FramesPerSecond = 60;
    /// <summary>
    /// Every panel that Panel creates, in creation order. Screen and Frames read from it which
    /// panels are active now.
    /// </summary>
    static readonly List<GameObject> panels = new List<GameObject>();
    /// <summary>
    /// Names of the panels that were active at the end of any frame since the current command
    /// began. Screen reports the ones that can no longer be found as having come and gone.
    /// </summary>
    static readonly HashSet<string> shown = new HashSet<string>();

    /// <summary>
    /// Frames and the input loop in Main both check this, so nothing more runs once the host has
    /// stopped.
    /// </summary>
    public static bool Running { get { return !Host.stopped; } }

    public static void Main(string[] args)
    {
        string data = "data";
        int? seed = null;
        // Arguments are read in pairs, and an unknown flag is skipped together with its value. A
        // lone last argument is ignored, so "--seed 7 --data d" gives seed 7 and data "d", while
        // "--seed" alone gives no seed.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data")
            {
                data = args[i + 1];
            }
            else if (args[i] == "--seed")
            {
                // A value that is not a number makes int.Parse throw a FormatException, which
                // nothing here catches.
                seed = int.Parse(args[i + 1]);
            }
        }
        Start(data, seed);
        // Runs 120 frames before the first screen, so every behaviour's Start and its first
        // Updates have run by the time the board is printed.
        Command("wait 2");
        Console.WriteLine(Screen());
        string line;
        // Ends on end of input or once the host has stopped; either way Close then runs one last
        // frame.
        while (Running && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.WriteLine(Screen());
        }
        Close();
    }

    /// <summary>
    /// Builds the scene on the data folder; Random takes the seed when there is one.
    /// </summary>
    public static void Start(string data, int? seed)
    {
        // With the invariant culture, the float.Parse calls on commands and the number formats in
        // Screen behave the same on every machine, so "0.5" is always one half.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Build is handed over as a callback, so the host can build the scene again when a level
        // load is asked for.
        Host.Start(Path.GetFullPath(data), seed, Build);
    }

    /// <summary>
    /// The player closes the app.
    /// </summary>
    public static void Close()
    {
        Application.Quit();
        // The host acts on a quit request at the end of a frame, so one frame has to follow the
        // call; Frames does nothing if the host has already stopped.
        Frames(1);
    }

    /// <summary>
    /// One command of the player, then two seconds of frames (wait: its own seconds).
    /// </summary>
    public static void Command(string line)
    {
        // Empty entries are dropped, so "tap   Test" is two words. A blank line returns before
        // shown is cleared and runs no frames.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // Cleared here so that "came and went" covers only the frames of this command.
        shown.Clear();
        try
        {
            switch (words[0])
            {
                case "swipe":
                    // Starts at the screen point of a world cell and moves one unit, which is
                    // PixelsPerUnit pixels. For example, "swipe 3 5 left" drags from cell (3,5) to
                    // (2,5). A direction word other than left or down counts as +1, and only left
                    // and right are horizontal, so an unknown word swipes up.
                    Vector3 from = Cell(words[1], words[2]);
                    int way = words[3] == "left" || words[3] == "down" ? -1 : 1;
                    bool across = words[3] == "left" || words[3] == "right";
                    Drag(from, new Vector3(from.x + (across ? way * Camera.PixelsPerUnit : 0f), from.y + (across ? 0f : way * Camera.PixelsPerUnit), 0f));
                    break;
                case "drag":
                    Drag(Cell(words[1], words[2]), Cell(words[3], words[4]));
                    break;
                case "tap":
                    // Presses and releases on the object's own screen point. An unknown or
                    // inactive name makes Find return null, and the NullReferenceException that
                    // follows is reported as not understood.
                    Vector3 at = Camera.main.WorldToScreenPoint(GameObject.Find(words[1]).transform.position);
                    Drag(at, at);
                    break;
                case "key":
                    // The key name is matched without regard to case, and the key is held for
                    // exactly one frame.
                    Input.key = Enum.Parse<KeyCode>(words[1], true);
                    Frames(1);
                    Input.key = KeyCode.None;
                    break;
                case "wait":
                    // The frame count is truncated, so "wait 0.01" runs 0 frames. Returning here
                    // skips the fixed two seconds at the end.
                    Frames((int)(float.Parse(words[1]) * FramesPerSecond));
                    return;
                default:
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException)
        {
            Console.WriteLine("not understood: " + line + " (swipe X Y left|right|up|down, drag X1 Y1 X2 Y2, tap NAME, key escape, wait S)");
            return;
        }
        // Only a command that was understood gets its two seconds of frames.
        Frames(2 * FramesPerSecond);
    }

    /// <summary>
    /// The grid from y 11 down to 4 (colour number, B for a block, . for empty), the labels, the panels and
    /// notices showing and those that came and went since the last command, the tools' state, the background
    /// colour and where the Test object is.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        // Rows are printed from 11 down to 4, and columns 2 to 6 are the board.
        for (int y = 11; y >= 4; y--)
        {
            screen.Append(y.ToString().PadLeft(2));
            for (int x = 2; x <= 6; x++)
            {
                // Searches the scene's objects, which no longer hold the prefabs because
                // Host.Prefab took them out. A cell shows a piece only when the piece's position
                // matches that cell.
                GameObject piece = Host.objects.FirstOrDefault(o => o.transform.position == new Vector3(x, y, 0f) && (o.GetComponent<CubePlayer>() != null || o.GetComponent<Block>() != null));
                // A cube copied from "Cube3" is named "Cube3(Clone)", so name[4] is its colour
                // number, '3'.
                screen.Append(' ').Append(piece == null ? '.' : piece.GetComponent<Block>() != null ? 'B' : piece.name[4]);
            }
            screen.AppendLine();
        }
        screen.AppendLine("   2 3 4 5 6");
        // Only labels that are active are listed, in the order their objects were created.
        foreach (GameObject label in Host.objects.Where(o => o.activeInHierarchy && o.GetComponent<TextMesh>() != null))
        {
            screen.AppendLine(label.name + " \"" + label.GetComponent<TextMesh>().text + "\"");
        }
        screen.AppendLine("showing: " + string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        // A panel counts when it was active during this command but Find no longer returns it,
        // because it is inactive again or was destroyed.
        screen.AppendLine("came and went: " + string.Join(", ", shown.Where(name => GameObject.Find(name) == null)));
        // The glow objects are children of the copies of the block prefab, and any one glow whose
        // renderer is enabled is enough.
        if (Host.objects.Any(o => o.name == "glow" && o.renderer.enabled))
        {
            screen.AppendLine("blocks glow");
        }
        if (GameObject.Find("BackShadeBlockDrag").renderer.enabled)
        {
            screen.AppendLine("block shade shows");
        }
        // The column shade is the object the column-removal button moves; its x is the column that
        // would be removed.
        GameObject column = GameObject.Find("RemoveAcolumnColumn");
        if (column.renderer.enabled)
        {
            screen.AppendLine("column shade over x " + column.transform.position.x);
        }
        Color back = GameObject.Find("Background").renderer.material.color;
        Vector3 test = GameObject.Find("Test").transform.position;
        screen.AppendLine($"background: {back.r:0.00} {back.g:0.00} {back.b:0.00}");
        screen.Append($"Test at {test.x} {test.y}");
        return screen.ToString();
    }

    /// <summary>
    /// Drag works in screen pixels, so a world cell is converted through the main camera. With the
    /// camera at (4,7), cell (3,5) lands 50 pixels left of the screen centre and 100 below it.
    /// </summary>
    static Vector3 Cell(string x, string y)
    {
        return Camera.main.WorldToScreenPoint(new Vector3(float.Parse(x), float.Parse(y), 0f));
    }

    /// <summary>
    /// Press at from, move to to over four frames, release there.
    /// </summary>
    static void Drag(Vector3 from, Vector3 to)
    {
        // The press lasts one frame, which is the frame where the host picks the pressed object.
        // Then come four quarter steps: from x 100 to x 150 gives 112.5, 125, 137.5 and 150. The
        // release comes last, and each flag is reset after its one frame.
        Input.mousePosition = from;
        Input.down = true;
        Frames(1);
        Input.down = false;
        for (int i = 1; i <= 4; i++)
        {
            Input.mousePosition = new Vector3(from.x + (to.x - from.x) * i / 4, from.y + (to.y - from.y) * i / 4, 0f);
            Frames(1);
        }
        Input.up = true;
        Frames(1);
        Input.up = false;
    }

    static void Frames(int count)
    {
        // After every frame the active panels are recorded, so a panel that is shown and hidden
        // within one command is still reported.
        for (int i = 0; i < count && Running; i++)
        {
            Host.Frame();
            shown.UnionWith(panels.Where(p => p.activeInHierarchy).Select(p => p.name));
        }
    }

    /// <summary>
    /// The scene: buttons, tools, labels, background, the panels and notices hidden in front of the board, the
    /// Manager after the buttons, and the prefabs of the cubes and the block.
    /// </summary>
    static void Build()
    {
        // Build runs again on every level load, so the list is emptied to keep the previous
        // scene's panels out of it.
        panels.Clear();
        // The camera at x 4, y 7 centres the screen on the board, which spans columns 2 to 6 and
        // rows 4 to 11.
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(4f, 7f, -10f);
        ExtraBlock moves = Thing("ExtraBlock", 2f, 2f, 0f, true).AddComponent<ExtraBlock>();
        ButtonRemoveAcolumn removal = Thing("RemoveAcolumn", 3f, 2f, 0f, true).AddComponent<ButtonRemoveAcolumn>();
        SaveProgress save = Thing("save", 4f, 2f, 0f, true).AddComponent<SaveProgress>();
        PlayAgain restart = Thing("restart", 5f, 2f, 0f, true).AddComponent<PlayAgain>();
        Thing("share", 6f, 2f, 0f, true).AddComponent<Share>();
        GPGGame leaderboard = Thing("leaderboard", 2f, 1f, 0f, true).AddComponent<GPGGame>();
        Thing("signIn", 3f, 1f, 0f, true).AddComponent<GoogleLeaderBoards>();
        Thing("Ads", 8f, 15f).AddComponent<Ads>();
        Thing("Test", 7f, 1f, 0f, true).AddComponent<Test>();
        moves.shade = Thing("BackShadeBlockDrag", 4f, 7.5f, 0.5f);
        moves.shade.renderer.enabled = false;
        // Its disabled 1 × 8 collider spans the whole column, from y 3.5 to 11.5. At z -0.5 it
        // lies in front of the pieces at z 0, so once enabled it takes the presses there, because
        // the host picks the lowest z.
        removal.shade = Thing("RemoveAcolumnColumn", 4f, 7.5f, -0.5f, true);
        removal.shade.renderer.enabled = false;
        removal.shade.collider.enabled = false;
        removal.shade.collider.size = new Vector3(1f, 8f, 1f);
        removal.shade.AddComponent<RemoveColumn>();
        GameObject background = Thing("Background", 4f, 7.5f, 1f);
        background.AddComponent<BackCubes>();
        GameObject score = Label("Score", 2f, 13f, "Score: 0");
        GameObject blockMoves = Label("BlockMoves", 2f, 3f, "0");
        GameObject columnRemovals = Label("ColumnRemovals", 3f, 3f, "0");
        leaderboard.mStatusText = Label("Status", 4f, 14f, "");

        // Panels sit at z -1 and have no collider, while their buttons sit at z -2, so a press
        // inside a shown panel reaches its buttons first.
        GameObject gameOver = Panel("GameOver");
        GameObject finalScore = Label("FinalScore", 4f, 10f, "", gameOver);
        GameObject finalScore2 = Label("FinalScore2", 4f, 9f, "", gameOver);
        GameObject bestScore = Label("BestScore", 4f, 8f, "", gameOver);
        Thing("playAgain", 4f, 6f, -2f, true, gameOver).AddComponent<FinalPlayAgain>();
        GameObject won = Panel("WonMessage");
        restart.Restart = Panel("RestartPrompt");
        Thing("restartYes", 3f, 6f, -2f, true, restart.Restart).AddComponent<restartYes>();
        Thing("restartNo", 5f, 6f, -2f, true, restart.Restart).AddComponent<RestartNo>().Restart = restart.Restart;
        restart.ExitGame = Panel("ExitPrompt");
        Thing("exitYes", 3f, 6f, -2f, true, restart.ExitGame).AddComponent<exitGame>();
        Thing("exitNo", 5f, 6f, -2f, true, restart.ExitGame).AddComponent<CancelExit>().ExitGame = restart.ExitGame;
        restart.GameOver = leaderboard.gameover = gameOver;
        leaderboard.Won = won;
        moves.message = Panel("NoBlockMoves");
        removal.message = Panel("NoColumnRemovals");
        save.message = Panel("Saved");

        // The host runs Start and Update in the order objects were created, so the buttons' Starts
        // run before the Manager's.
        Manager manager = Thing("Manager", 4f, -0.5f).AddComponent<Manager>();
        moves.manager = removal.manager = leaderboard.manager = manager;
        manager.Background1 = background;
        manager.Score = score;
        manager.ExtraBlock1 = blockMoves;
        manager.RemoveColTxt = columnRemovals;
        manager.GameOver = gameOver;
        manager.FinalScore = finalScore;
        manager.FinalScore2 = finalScore2;
        manager.BestScore = bestScore;
        manager.WonMessage = won;
        manager.RemoveColIcon = removal.gameObject;
        manager.MoveBlockIcon = moves.gameObject;

        Color[] colours = { new Color(0.9f, 0.2f, 0.2f), new Color(0.2f, 0.8f, 0.2f), new Color(0.2f, 0.4f, 0.9f), new Color(0.9f, 0.8f, 0.1f), new Color(0.6f, 0.2f, 0.8f) };
        for (int n = 1; n <= 5; n++)
        {
            // Each cube is coloured from the table, made clickable, taken out of the scene so it
            // is neither drawn nor updated, and registered under its name in Resources.prefabs.
            GameObject cube = Thing("Cube" + n, 0f, 0f, 0f, true);
            cube.renderer.material.color = colours[n - 1];
            cube.AddComponent<Rigidbody>();
            cube.AddComponent<CubePlayer>();
            cube.AddComponent<Animation>();
            Host.Prefab(cube);
            Resources.prefabs[cube.name] = cube;
        }
        // With the block's collider disabled, presses pass through blocks. Its glow child is
        // hidden and leaves the scene together with it through Host.Prefab.
        manager.prefab2 = Thing("Block", 0f, 0f, 0f, true);
        manager.prefab2.collider.enabled = false;
        manager.prefab2.renderer.material.color = new Color(0.4f, 0.4f, 0.4f);
        manager.prefab2.AddComponent<Rigidbody>();
        manager.prefab2.AddComponent<Block>().glow = Thing("glow", 0f, 0f, -0.1f, false, manager.prefab2);
        manager.prefab2.GetComponent<Block>().glow.renderer.enabled = false;
        Host.Prefab(manager.prefab2);
    }

    static GameObject Thing(string name, float x, float y, float z = 0f, bool collider = false, GameObject parent = null)
    {
        // Every object made here gets a Renderer, so renderer is never null for them. A collider,
        // a 1 × 1 box by default, is added only when asked for.
        var thing = new GameObject(name);
        thing.transform.position = new Vector3(x, y, z);
        thing.AddComponent<Renderer>();
        if (collider)
        {
            thing.AddComponent<Collider>();
        }
        if (parent != null)
        {
            thing.transform.parent = parent.transform;
        }
        return thing;
    }

    static GameObject Label(string name, float x, float y, string text, GameObject parent = null)
    {
        // Labels sit at z -1.5 and have no collider, so they never take a press.
        GameObject label = Thing(name, x, y, -1.5f, false, parent);
        label.AddComponent<TextMesh>().text = text;
        return label;
    }

    static GameObject Panel(string name)
    {
        // Every panel is placed at the board's centre, starts hidden and is recorded in panels.
        GameObject panel = Thing(name, 4f, 7.5f, -1f);
        panel.SetActive(false);
        panels.Add(panel);
        return panel;
    }
}
