/*
 * Signs the player in to Google Play Games, shows the outcome on a TextMesh status label and sends
 * Manager's score to a leaderboard. Update reports once when the game ends or is won, latched by
 * updateLeader. A tap clears that latch, then either retries sign-in or opens the leaderboard and
 * reports again.
 */
using UnityEngine;
using GooglePlayGames;

public class GPGGame : MonoBehaviour
{
    const float FontSizeMult = 0.05f;
    public GameObject gameover;
    public GameObject Won;
    public Manager manager;
    /// <summary>
    /// Latch so Update reports only once per end of game; OnMouseDown clears it, so while the game
    /// stays over Update reports again on the next frame.
    /// </summary>
    public bool updateLeader = false;

    public GameObject mStatusText;

    private bool mWaitingForAuth = false;
    void Start()
    {
        // Activate makes Play Games the platform behind Unity's Social API, so it has to run
        // before Social.localUser is used.
        GooglePlayGames.PlayGamesPlatform.Activate();
        if (!Social.localUser.authenticated)
        {
            mWaitingForAuth = true;
            mStatusText.GetComponent<TextMesh>().text = "Authenticating...";
            Social.localUser.Authenticate((bool success) =>
            {
                mWaitingForAuth = false;
                if (success)
                    mStatusText.GetComponent<TextMesh>().text = "Welcome " + Social.localUser.userName;
                else
                    mStatusText.GetComponent<TextMesh>().text = "Authentication failed.";
            });
        }
    }

    void OnMouseDown()
    {
        updateLeader = false;
        if (!Social.localUser.authenticated)
        {
            mWaitingForAuth = true;
            mStatusText.GetComponent<TextMesh>().text = "Authenticating...";
            Social.localUser.Authenticate((bool success) =>
            {
                mWaitingForAuth = false;
                if (success)
                    mStatusText.GetComponent<TextMesh>().text = "Welcome " + Social.localUser.userName;
                else
                    mStatusText.GetComponent<TextMesh>().text = "Authentication failed.";
            });
        }

        else if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
            Social.ReportScore(manager.ScoreInt, "YOUR_LEADERBOARD_ID", OnSubmitScore);
        }
    }

    public void OnSubmitScore(bool result)
    {
        Debug.Log("GPGUI: OnSubmitScore: " + result);
    }

    void Update()
    {
        // && binds tighter than ||, so this reads as (game over or won) and not yet reported.
        if (manager.GameOverCheck == true && !updateLeader || manager.WonLock == true && !updateLeader)
        {
            Social.ReportScore(manager.ScoreInt, "YOUR_LEADERBOARD_ID", OnSubmitScore);
            updateLeader = true;

        }
    }

    void OnAuthCB(bool result)
    {
        Debug.Log("GPGUI: Got Login Response: " + result);
    }
}
