using UnityEngine;

public class BackCubes : MonoBehaviour
{
	public ExtraBlock extraBlock;

	//Gets extra block script reference
	void Start ()
	{
		// If no object is named ExtraBlock, Find returns null and GetComponent throws.
		extraBlock = GameObject.Find ("ExtraBlock").GetComponent<ExtraBlock> ();
	}

	void OnMouseDown ()
	{
	
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
