using UnityEngine;

/// <summary>
/// Starts a fresh game by wiping the save but keeping the best score.
/// </summary>
public class restartYes : MonoBehaviour {

    private int BestScoreTemp;
    // Use this for initialization
    void Start () {
	
	}
	
    void OnMouseDown()
    {
        BestScoreTemp = PlayerPrefs.GetInt("Best");
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Best", BestScoreTemp);
        // Reloads scene 0. With "Saved" deleted, Manager starts a new board.
        Application.LoadLevel(0);


    }

	// Update is called once per frame
	void Update () {
	
	}
}
