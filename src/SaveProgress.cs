using UnityEngine;
using System.Collections.Generic;

public class SaveProgress : MonoBehaviour
{
	public Manager manager;
	public List<GameObject> CubesToBeSaved = new List<GameObject>();
	public List<GameObject> BlockToBeSaved = new List<GameObject>();
	public int Numb;
	float timer;
	bool timeractive;
	public GameObject message;
	int BestScoreTemp;

	//Finds the manager
	void Start ()
	{
		manager = GameObject.Find ("Manager").GetComponent<Manager> ();
	}
	//on mouse down it stores the best score then deletes preferences then re-creates best score. It then clears lists for cubes and blocks. Then it saves cubes/blocks/scores. It then shows the saved text then sets the timer.
	void OnMouseDown ()
	{
		// DeleteAll wipes every key, including leftovers from a larger earlier save, so Best is
		// read first and written back.
		BestScoreTemp = PlayerPrefs.GetInt ("Best");
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("Best", BestScoreTemp);
		// Clearing stops a second save from appending duplicates to the lists.
		CubesToBeSaved.Clear ();
		BlockToBeSaved.Clear ();
		Cubes ();
		Blocks ();
		Scores ();
		message.SetActive (true);
		timer = 0;
		timeractive = true;
	}
	//For every pref we set the value
	public void Scores ()
	{
		PlayerPrefs.SetInt ("Score", manager.ScoreInt);
		PlayerPrefs.SetInt ("ScoreEveryInterval", manager.ScoreEveryInterval);
		PlayerPrefs.SetInt ("ExtraBlockCounter", manager.ExtraBlockCounter);
		PlayerPrefs.SetInt ("ColScoreEveryInterval", manager.ColScoreEveryInterval);
		PlayerPrefs.SetInt ("RemoveColCounter", manager.RemoveColCounter);
	}
	//Checks to see if its not a block which contains out extra block script
	public void Cubes ()
	{
		for (int x=0; x< manager.Cubes.Count; x++) {
			// Anything named "Block(Clone)" is saved by Blocks instead; every other entry must
			// carry a CubePlayer.
			if (manager.Cubes [x].name != "Block(Clone)") { 
				CubesToBeSaved.Add (manager.Cubes [x]); //Adds
			}
		}
		PlayerPrefs.SetInt ("Saved", 1); //If saved pref is 1 then it will allow to later load.
		for (int x=0; x<CubesToBeSaved.Count; x++) {
			// The cast truncates positions, so 2.9 is stored as 2.
			PlayerPrefs.SetInt ("CubeX" + x, (int)CubesToBeSaved [x].transform.position.x);
			PlayerPrefs.SetInt ("CubeY" + x, (int)CubesToBeSaved [x].transform.position.y);
			PlayerPrefs.SetInt ("Material" + x, CubesToBeSaved [x].GetComponent<CubePlayer> ().MaterialNumber);
			// This stores the last index, not the total: three cubes give 2, and with no cubes the
			// key is never set.
			PlayerPrefs.SetInt ("CubeCount", x);
		}
	}
	//Checks to see if it is a block
	public void Blocks ()
	{
		for (int x=0; x< manager.Cubes.Count; x++) {
			if (manager.Cubes [x].name == "Block(Clone)") {
				BlockToBeSaved.Add (manager.Cubes [x]);
			}
		}
		for (int x=0; x<BlockToBeSaved.Count; x++) {
			PlayerPrefs.SetInt ("BlockX" + x, (int)BlockToBeSaved [x].transform.position.x);
			PlayerPrefs.SetInt ("BlockY" + x, (int)BlockToBeSaved [x].transform.position.y);
			// Like CubeCount, this holds the last index and stays unset when there are no blocks.
			PlayerPrefs.SetInt ("BlockCount", x);
		}
	}
	void OnApplicationQuit ()
	{
		//if the game is over the best score will be stored and everything else deleted
		if (manager.GameOverCheck) {
			BestScoreTemp = PlayerPrefs.GetInt ("Best");
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetInt ("Best", BestScoreTemp);
		} 
		//else it is actively in playing to it saves progress
		else {
			BestScoreTemp = PlayerPrefs.GetInt ("Best");
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetInt ("Best", BestScoreTemp);
			CubesToBeSaved.Clear ();
			BlockToBeSaved.Clear ();
			Cubes ();
			Blocks ();
			Scores ();
		}
	}
	//If timer is active we add to timer, then after 1 second we then deactivate the timer and the message.
	void Update ()
	{
		if (timeractive) {
			timer += Time.deltaTime;

			// The saved message stays up for one second.
			if (timer >= 1.0f) {
				timeractive = false;
				message.SetActive (false);
			}
		}
	}
}
