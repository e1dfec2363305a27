/*
 * A tap on this object shows the Restart confirmation; pressing Escape, which is also the Android
 * back key, shows the exit confirmation.
 */
using UnityEngine;

public class PlayAgain : MonoBehaviour
{
    public GameObject ExitGame;
    public GameObject Restart;
    public GameObject GameOver;
    // Use this for initialization
    void Start()
    {
       
    }

    void OnMouseDown()
    {
        Restart.SetActive(true);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExitGame.SetActive(true);
        }

    }

}
