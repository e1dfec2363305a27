// Stand-in for the Unity engine's Social API and its local platform, a sign-in service: it signs in a local player,
// keeps each board's best score, answers true to a report once signed in, and prints a board when it is shown.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.Local Active;

        public static SocialPlatforms.Local localUser { get { return Active; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class Local
    {
        readonly Dictionary<string, long> boards = new Dictionary<string, long>();

        public bool authenticated { get; private set; }
        public string userName { get { return authenticated ? "Player" : ""; } }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine(GetType().Name + ": signed in " + userName);
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated)
            {
                boards[board] = Math.Max(score, boards.GetValueOrDefault(board));
            }
            Console.WriteLine(GetType().Name + ": score " + score + " reported to " + board + ": " + authenticated);
            callback(authenticated);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine(GetType().Name + ": leaderboards: " + string.Join(", ", boards.Select(b => b.Key + ", best " + b.Value)));
        }
    }
}
