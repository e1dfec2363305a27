/*
 * On tap, if the game is not over, it wipes PlayerPrefs but keeps Best, clears SaveProgress's two
 * lists and calls its Cubes, Blocks and Scores in that order, then quits. After game over, it
 * quits without touching PlayerPrefs.
 */
using UnityEngine;

public class exitGame : MonoBehaviour
{
    SaveProgress saveProg;
    public Manager manager;
    private int BestScoreTemp;

    // Use this for initialization
    void Start()
    {
        saveProg = GameObject.Find("save").GetComponent<SaveProgress>();
        manager = GameObject.Find("Manager").GetComponent<Manager>();
    }

    void OnMouseDown()
    {
        if (manager.GameOverCheck == false)
        {
            BestScoreTemp = PlayerPrefs.GetInt("Best");
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("Best", BestScoreTemp);
            saveProg.CubesToBeSaved.Clear();
            saveProg.BlockToBeSaved.Clear();
            saveProg.Cubes();
            saveProg.Blocks();
            saveProg.Scores();
        }
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
