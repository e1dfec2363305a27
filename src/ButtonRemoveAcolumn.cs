/*
 * Handles a click that spends one column-removal charge from the manager. With no charges left it
 * shows a message that Update hides after three seconds; otherwise every cube's collider is turned
 * off, the counter drops and its text and a shade appear, and RemoveColumnkActivate is called
 * either way. Step3 puts a moved block at its new spot only when no other cube is there, else
 * sends it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonRemoveAcolumn : MonoBehaviour {
	
	
	public Manager manager;
	public GameObject BlockToBeMoved;
	public Vector3 BlockToBeMovedPos;
	public Vector3 BlockNewPos;
	public bool PosNotEmpty;
	public GameObject BackCube;
	public List<GameObject> BackCubesList = new List<GameObject>();
	public GameObject message;
	private float timer;
	private bool timeractive;
	public GameObject shade;
	
	
	
	// Use this for initialization
	void Start () {
		renderer.material.color = new Color(1, 1, 1, 0.8f);
		
	}
	void OnMouseDown() { 
		
		if (manager.RemoveColCounter == 0) {
						message.SetActive(true);
						timer = 0;
						timeractive = true;
				
				}
		
		
		// Step1 runs before the decrement, so a click with one charge left still disables the
		// colliders.
		Step1();
		if (manager.RemoveColCounter > 0) {
			manager.RemoveColCounter--;
			manager.RemoveColTxt.GetComponent<TextMesh>().text = "" + manager.RemoveColCounter;
			shade.renderer.enabled = true;
			shade.renderer.collider.enabled = true;
			
		}
		manager.RemoveColumnkActivate();
		
	
	}
	
	void Step1(){
		
		if (manager.RemoveColCounter > 0) {
			for (int z = 0; z < manager.Cubes.Count; z++) {
				manager.Cubes[z].rigidbody.collider.enabled = false;
			}
		}
		
	}
	
	public void Step2(){
		for (int z = 0; z < manager.Cubes.Count; z++) {
			manager.Cubes[z].rigidbody.collider.enabled = true;
		}
		
	}
	
	public void Step3(){
		
		for (int q = 0; q < manager.Cubes.Count; q++) {
			
			
			// Once any other cube matches, PosNotEmpty stays set until it is cleared below.
			if (manager.Cubes[q].transform.position == BlockNewPos & manager.Cubes[q] != BlockToBeMoved) {
				PosNotEmpty = true;
			}
		}	
		if (PosNotEmpty) {
			PosNotEmpty = false;
			BlockToBeMoved.transform.position = BlockToBeMovedPos;
			}
		
		else {
			BlockToBeMoved.transform.position = BlockNewPos;
			Step4();
		}
			
		
		
	}
	
	private void Step4(){
		
		for (int s = 0; s < manager.Cubes.Count; s++) {
			
			// Cubes named Block(Clone) lose their colliders; all other cubes get theirs back.
			if(manager.Cubes[s].name != "Block(Clone)"){
				manager.Cubes[s].rigidbody.collider.enabled = true;
			}
			
			if(manager.Cubes[s].name == "Block(Clone)"){
				manager.Cubes[s].rigidbody.collider.enabled = false;
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (timeractive) {
						timer += Time.deltaTime;
						if (timer >= 3) {
								timeractive = false;
								message.SetActive (false);
						}
				}
	}
}
