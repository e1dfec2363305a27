using UnityEngine;

public class Animation : MonoBehaviour
{
	public bool lock5;
	public bool lock6;
	public bool lock7;
	float timer;

	// Use this for initialization
	void Start ()
	{
		timer = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (lock5 == false) {
			timer = Time.deltaTime + timer;
			// Lerp clamps at 1, so full size is reached after 1/7 of a second, about 0.143 s.
			transform.localScale = new Vector3 (Mathf.Lerp (0, 1, timer * 7), Mathf.Lerp (0, 1, timer * 7), 1);
			if (transform.localScale == new Vector3 (1, 1, 1)) {
				lock5 = true;
				lock6 = true;
				timer = 0;
			}
		}
	}
}
