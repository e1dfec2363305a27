/*
 * Signs in through Unity's Social API at start and on each tap, ignoring the result, and reports
 * Manager's score once when GameOverCheck turns true; LockA stops Update from reporting again on
 * later frames.
 */
using UnityEngine;

public class GoogleLeaderBoards : MonoBehaviour
{
    public Manager manager;
    public bool LockA = false;
    void Start()
    {

        manager = GameObject.Find("Manager").GetComponent<Manager>();

        // authenticate user using googleplay
        Social.localUser.Authenticate((bool success) =>
        {
        });
    }

    void Update()
    {
        if (manager.GameOverCheck == true && !LockA)
        {
            Social.ReportScore(manager.ScoreInt, "YOUR_LEADERBOARD_ID", (bool success) => { });
            LockA = true;
        }
    }

    void OnMouseDown()
    {
        // try signing in
        Social.localUser.Authenticate((bool success) => { });
    }
}
