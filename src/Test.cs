/*
 * A drag test: while the mouse is held, the object follows the pointer, snapped to whole world
 * units on every axis, and release ends the drag.
 */
using UnityEngine;

public class Test : MonoBehaviour {

    public Vector3 InitialPos;
    public bool Holding;
    public Vector3 newPos;
    // Use this for initialization
    void Start () {
	
	}
	
    void OnMouseDown()
    {
        InitialPos = transform.position;
        Holding = true;
    }

    void OnMouseUp()
    {
        Holding = false;
        // newPos keeps the last snapped position once the drag ends.
        newPos = transform.position;
        

    }

    void DragingBlock()
    {

        if (Holding)
        {

            newPos = Camera.main.ScreenToWorldPoint(new Vector3(Mathf.RoundToInt(Input.mousePosition.x), Mathf.RoundToInt(Input.mousePosition.y), 10));
            transform.position = new Vector3(Mathf.RoundToInt(newPos.x), Mathf.RoundToInt(newPos.y), Mathf.RoundToInt(newPos.z));

        }

    }

	// Update is called once per frame
	void Update () {
        DragingBlock();
	}
}
