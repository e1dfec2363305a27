using UnityEngine;

/// <summary>
/// Closes the restart prompt.
/// </summary>
public class RestartNo : MonoBehaviour {

    public GameObject Restart;
    // Use this for initialization
    void Start () {
	
	}
	
    /// <summary>
    /// Hides the prompt and leaves game state as it is.
    /// </summary>
    void OnMouseDown()
    {
        Restart.SetActive(false);

    }

	// Update is called once per frame
	void Update () {
	
	}
}
