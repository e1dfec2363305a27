using UnityEngine;

/// <summary>
/// Replay button: wipes all saved progress but keeps the best score.
/// </summary>
public class FinalPlayAgain : MonoBehaviour {
    private int BestScoreTemp;
	// Use this for initialization
	void Start () {
	
	}
    void OnMouseDown()
    {
        // Best is read first because DeleteAll would erase it too.
        BestScoreTemp = PlayerPrefs.GetInt("Best");
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Best", BestScoreTemp);
        Application.LoadLevel(0);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
