/*
 * Handles the button that spends an extra block move. A press with no moves left shows a message
 * for three seconds. A press with moves left decrements the counter, updates its text, turns on
 * the shade and every block's glow, and makes only blocks clickable by toggling colliders. Step3
 * then moves BlockToBeMoved to BlockNewPos if no other object sits there; otherwise it returns the
 * block to BlockToBeMovedPos and leaves the highlight on. A successful move hides the highlight,
 * and Step4 makes cubes clickable again and blocks not.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExtraBlock : MonoBehaviour {
    public Manager manager;
    public Vector3 BlockToBeMovedPos;
    public Vector3 BlockNewPos;
    public GameObject BlockToBeMoved;
    public List<GameObject> BackCubesList = new List<GameObject>();
    public GameObject BackCube;
    public bool PosNotEmpty;
    
    public GameObject message;
       private float timer;
       private bool timeractive;
    public GameObject shade;
       // Use this for initialization
       void Start () {
        // An alpha of 0.8 leaves the button slightly see-through.
        renderer.material.color = new Color(1f, 1f, 1f, 0.8f);
    
               }
   
    void OnMouseDown()
    {
        if (manager.ExtraBlockCounter == 0)
        {
            message.SetActive(true);
            timer = 0f;
            timeractive = true;
           
        }
            // Step1 runs before the decrement, so a counter of 1 still switches the colliders over
            // to the blocks.
            Step1();
        if (manager.ExtraBlockCounter > 0)
        {

            manager.ExtraBlockCounter--;
            manager.ExtraBlock1.GetComponent<TextMesh>().text = "" + manager.ExtraBlockCounter;
            // Clears the previous pick before a new block is chosen.
            BlockToBeMovedPos = new Vector3(0f, 0f, 0f);
            BlockToBeMoved = null;

            shade.renderer.enabled = true;
            for (int i = 0; i < manager.Blocks.Count; i++)
            {
                manager.Blocks[i].GetComponent<Block>().glow.renderer.enabled = true;

            }
        }
        manager.ExtraBlockActivate();
       
    }


         void Step1()
    {

        if (manager.ExtraBlockCounter > 0)
        {
            for (int e = 0; e < manager.Cubes.Count; e++)
            {
                if (manager.Cubes[e].name != "Block(Clone)")
                {
                    manager.Cubes[e].rigidbody.collider.enabled = false;
                }
                if (manager.Cubes[e].name == "Block(Clone)")
                {
                    manager.Cubes[e].rigidbody.collider.enabled = true;
                }
            }
        }
    }
    public void Step2()
    {
        for (int e = 0; e < BackCubesList.Count; e++)
        {
            BackCubesList[e].rigidbody.collider.enabled = true;
        }
    }
   public  void Step3()
    {
        for (int e = 0; e < manager.Cubes.Count; e++)
        {
            if (manager.Cubes[e].transform.position == BlockNewPos && manager.Cubes[e] != BlockToBeMoved)
            {
                PosNotEmpty = true;
                shade.renderer.enabled = true;
                for (int i = 0; i < manager.Blocks.Count; i++)
                {
                    manager.Blocks[i].GetComponent<Block>().glow.renderer.enabled = true;

                }
            }
        }
       
            if (PosNotEmpty == true)
            {
                // Cleared at once so the next Step3 call starts without the flag.
                PosNotEmpty = false;
            BlockToBeMoved.transform.position = BlockToBeMovedPos;
            
            }
            else
            {
              
                BlockToBeMoved.transform.position = BlockNewPos;
                shade.renderer.enabled = false;
                for (int i = 0; i < manager.Blocks.Count; i++)
                {
                    manager.Blocks[i].GetComponent<Block>().glow.renderer.enabled = false;

                }
                Step4();
               
            }

        
    }
    void Step4()
    {
        for (int e = 0; e < manager.Cubes.Count; e++)
        {
            if (manager.Cubes[e].name != "Block(Clone)")
            {
                manager.Cubes[e].rigidbody.collider.enabled = true;
            }
            if (manager.Cubes[e].name == "Block(Clone)")
            {
                manager.Cubes[e].rigidbody.collider.enabled = false;
            }
        }
    }



    // Update is called once per frame
    void Update()
    {
        if(timeractive == true)
        {
            timer += Time.deltaTime;
            // The message from a press with no moves left stays up for three seconds of game time.
            if(timer >= 3f)
            {
                timeractive = false;
                message.SetActive(false);
            }
        }
    }
}
