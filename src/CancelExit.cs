using UnityEngine;

public class CancelExit : MonoBehaviour {

	public GameObject ExitGame;

	// Use this for initialization
	void Start () {
	
	}

	void OnMouseDown(){
		// Hides the quit dialog, which cancels quitting.
		ExitGame.SetActive (false);
	}



	// Update is called once per frame
	void Update () {
	
	}
}
