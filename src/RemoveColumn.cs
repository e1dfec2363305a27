/*
 * A draggable tool that clears one column. While held, it follows the pointer along x, snapped to
 * whole units inside Manager's x bounds. On release, it destroys every non-block cube in that
 * column and hides itself. If only blocks remain, it spawns a random cube at its own position.
 */
using UnityEngine;
using System.Collections.Generic;

public class RemoveColumn : MonoBehaviour
{
    public Vector3 InitialPos;
    public bool Holding;
    public Vector3 newPos;
    public Manager manager;
    public int randomPrefab;
    public GameObject RandomCube;
    public List<GameObject> RemoveColList = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        manager = GameObject.Find("Manager").GetComponent<Manager>();
    }

    void OnMouseDown()
    {
        InitialPos = transform.position;
        Holding = true;
    }

    void OnMouseUp()
    {
        Holding = false;
        // Matches on exact x, which works because the drag snaps the tool to a whole number. Cubes
        // are collected first and removed in a second loop, since removing from Cubes while
        // indexing it would skip entries.
        for (int i = 0; i < manager.Cubes.Count; i++)
        {
            if (manager.Cubes[i].transform.position.x == transform.position.x && manager.Cubes[i].name != "Block(Clone)")
            {
                RemoveColList.Add(manager.Cubes[i]);
            }
        }

        for (int i = 0; i < RemoveColList.Count; i++)
        {
            manager.Cubes.Remove(RemoveColList[i]);
            Destroy(RemoveColList[i]);
        }

        RemoveColList.Clear();
        for (int i = 0; i < manager.Cubes.Count; i++)
        {
                // Turns colliders on for every remaining cube except blocks, which are switched
                // off.
                manager.Cubes[i].rigidbody.collider.enabled = manager.Cubes[i].name != "Block(Clone)";

        }

        // With both collider and renderer off, the tool can no longer be seen or pressed.
        this.renderer.collider.enabled = false;
        gameObject.renderer.enabled = false;

        if (manager.Cubes.Count == manager.Blocks.Count)
        {
            RandomPref();
        }

    }

    void DragingBlock()
    {

        if (Holding)
        {

            // z = 10 is the distance from the camera at which the screen point is mapped; y is
            // never changed, so the tool moves only sideways.
            newPos = Camera.main.ScreenToWorldPoint(new Vector3(Mathf.RoundToInt(Input.mousePosition.x), Mathf.RoundToInt(Input.mousePosition.y), 10));
            if (Mathf.RoundToInt(newPos.x) >= manager.boundryXN && Mathf.RoundToInt(newPos.x) <= manager.boundryXP)
            {
                transform.position = new Vector3(Mathf.RoundToInt(newPos.x), transform.position.y, Mathf.RoundToInt(newPos.z));
            }
        }

    }

    public void RandomPref()
    {
        randomPrefab = Random.Range(1, 5);
        RandomCube = Resources.Load("Cube" + randomPrefab) as GameObject;
        // The new cube places itself at random only when no saved layout is flagged, as after a press on a cube.
        PlayerPrefs.SetInt("Saved", 2);
        RandomCube = Instantiate(RandomCube, transform.position, transform.rotation) as GameObject;
        manager.Cubes.Add(RandomCube);
        RandomCube.GetComponent<CubePlayer>().MaterialNumber = randomPrefab;
        if (RandomCube.GetComponent<CubePlayer>().LoopisDone)
        {
            manager.looPofNewCubeisDone = true;
        }

    }

    void Update()
    {
        DragingBlock();
    }

}
