using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draggable grid block; on release it asks ExtraBlock to place it or snap it back to where the
/// drag started.
/// </summary>
public class Block : MonoBehaviour {

	public Manager manager;
	public ExtraBlock extraBlock;
	public GameObject Manager1;
	public bool moveXP;
	public bool moveXN;
	public bool moveYP;
	public bool moveYN;
	public float cubeSpeed = 5.0f;

	public int CubesAboveInt = 0;
	public int CubesBelowInt = 0;
	public int CubesRightInt = 0;
	public int CubesLefttInt = 0;

	public List<GameObject> CubesAbove = new List<GameObject>();
	public List<GameObject> CubesBelow = new List<GameObject>();
	public List<GameObject> CubesRight = new List<GameObject>();
	public List<GameObject> CubesLeft = new List<GameObject>();
	public List<int> CubeinXint = new List<int>();
	
	public Vector3 [] RandomPos;
	public Vector3 prefabPos;

	public bool Holding;
	public Vector3 newPos;
	public GameObject shade;
	public GameObject glow;
	

	// Use this for initialization
	void Start () {
		moveXN = true;
		moveXP = true;
		moveYN = true;
		moveYP = true;
		manager = GameObject.Find("Manager").GetComponent<Manager>();
		extraBlock = GameObject.Find("ExtraBlock").GetComponent<ExtraBlock>();
		shade = GameObject.Find ("BackShadeBlockDrag");
		// Random placement runs only when no saved game is flagged; otherwise the position is left
		// as loaded.
		if (PlayerPrefs.GetInt("Saved") != 1){

			// The bounds are ints, and the int overload of Random.Range excludes the max, hence the
			// +1 that lets a block land on either end.
			prefabPos.x = Random.Range (manager.boundryXN, manager.boundryXP + 1);
			prefabPos.y = Random.Range (manager.boundryYN, manager.boundryYP + 1);
			prefabPos.z = 0;
			transform.position = prefabPos;
		
		
			loop(); //Calls loop()
		}
		
	}
	
	//this is a loop to check if the position of the new block is an occupied space, if it is it changes the position.
	void loop(){
		for (int f = 0; f < manager.Cubes.Count; f++) {
						// Exact Vector3 equality against other cubes; the block itself is skipped
						// so it never collides with its own position.
						if (manager.Cubes [f] != gameObject & manager.Cubes [f].transform.position == prefabPos) {
								prefabPos.x = Random.Range (manager.boundryXN, manager.boundryXP + 1);
								prefabPos.y = Random.Range (manager.boundryYN, manager.boundryYP + 1);
								prefabPos.z = 0;
								transform.position = prefabPos;
								// Retries recursively after a reroll and breaks so the old scan
								// does not continue with the new position.
								loop ();
								break;
						}
				}
	}
	
	
	
	
	void OnMouseDown() {
		
		
		
		// Records the start position before dragging so Step3 can restore it if the target cell is
		// taken.
		extraBlock.BlockToBeMovedPos = transform.position;
		extraBlock.BlockToBeMoved = gameObject;
		
		
		Holding = true;
		shade.renderer.enabled = false;
		for (int g = 0; g < manager.Blocks.Count; g++) {
						manager.Blocks [g].GetComponent<Block> ().glow.renderer.enabled = false;
				}
		
	}
	
	void OnMouseUp() {
		
		Holding = false;
		
		extraBlock.BlockNewPos = transform.position;
		extraBlock.Step3();
		
	}
	
	void DragingBlock(){
		
		if (Holding) {
			
			// Depth 10 sets how far in front of the camera the mouse point is projected.
			newPos = Camera.main.ScreenToWorldPoint(new Vector3(Mathf.RoundToInt( Input.mousePosition.x), Mathf.RoundToInt(Input.mousePosition.y), 10));
			// Moves only when the rounded cell lies inside the board bounds; otherwise the block
			// stays on its last valid cell.
			if (Mathf.RoundToInt(newPos.x) >= manager.boundryXN & Mathf.RoundToInt(newPos.x) <= manager.boundryXP & Mathf.RoundToInt(newPos.y) >= manager.boundryYN & Mathf.RoundToInt(newPos.y) <= manager.boundryYP) {
								transform.position = new Vector3(Mathf.RoundToInt(newPos.x), Mathf.RoundToInt(newPos.y), Mathf.RoundToInt(newPos.z));
						}
			
		}
			
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		DragingBlock();
	}
}
