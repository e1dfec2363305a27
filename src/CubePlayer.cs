using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives one coloured cube: reads a swipe on it, queues every non-block cube in that row or column
/// for sliding, works out where each one stops, and looks for runs of three of its own colour once
/// all slides have ended.
/// </summary>
public class CubePlayer : MonoBehaviour
{
    public Manager manager;
    private Vector3 mousPos;
    public GameObject Manager1;
    public bool moveXP;
    public bool moveXN;
    public bool moveYP;
    public bool moveYN;
    public float cubeSpeed = 5f;
    public List<GameObject> CubesAbove = new List<GameObject>();
    public List<int> BlocksAbove = new List<int>();
    public int[] BlocksAboveInt;
    public List<GameObject> CubesbtweenAbove = new List<GameObject>();
    public List<GameObject> CubesBelow = new List<GameObject>();
    public List<int> BlocksBelow = new List<int>();
    public int[] BlocksBelowInt;
    public List<GameObject> CubesbtweenBelow = new List<GameObject>();
    public List<GameObject> CubesRight = new List<GameObject>();
    public List<int> BlocksRight = new List<int>();
    public int[] BlocksRightInt;
    public List<GameObject> CubesbtweenRight = new List<GameObject>();
    public List<GameObject> CubesLeft = new List<GameObject>();
    public List<int> BlocksLeft = new List<int>();
    public int[] BlocksLeftInt;
    public List<GameObject> CubesbtweenLeft = new List<GameObject>();
    public int CubesAboveInt;
    public int CubesBelowInt;
    public int CubesRightInt;
    public int CubesLeftInt;
    public List<int> CubeinXint = new List<int>();
    public Vector3[] RandomPos;
    public Vector3 prefabPos;
    public bool finish;
    public bool finish2;
    public int ClickCounter;
    public bool GateA;
    public bool colorAX;
    public Color orc;
    public bool SlideCompltedCounterCapture;


    public bool AboveMatch;
    public bool BelowMatch;
    public bool RightMatch;
    public bool LeftMatch;
    public int managerCubeCount;
    public bool LoopisDone;
    public GameObject ColShade;
    public int MaterialNumber;

    // Use this for initialization
    void Start()
    {
        // Keeps the starting colour so every new press can undo any tint set during the previous
        // move.
        orc = renderer.material.color;
        manager = GameObject.Find("Manager").GetComponent<Manager>();
        ColShade = GameObject.Find("RemoveAcolumnColumn");
        // Cubes are only placed at random when no saved layout is flagged (1); once any cube has
        // been pressed the flag is 2, so the cubes that come after a resumed start are placed too.
        if (PlayerPrefs.GetInt("Saved") != 1)
        {
            // The bounds are ints, and the int overload of Random.Range excludes the max, hence the
            // +1 that lets this first pick land on boundryXP or boundryYP itself.
            prefabPos = new Vector3(Random.Range(manager.boundryXN, manager.boundryXP + 1), Random.Range(manager.boundryYN, manager.boundryYP + 1), 0f);
            transform.position = prefabPos;
            loop();
            LoopisDone = true;

        }
    }

    /// <summary>
    /// Re-rolls the position until no other cube shares it. It only runs while the cube count is
    /// within the grid size, since a full grid would leave no free cell and recurse without end.
    /// </summary>
    void loop()
    {
        if (manager.Cubes.Count <= manager.CubesGridCount)
        {

            for (int i = 0; i < manager.Cubes.Count; i++)
            {
                if (manager.Cubes[i] != gameObject && manager.Cubes[i].transform.position == prefabPos)
                {

                    // The +1 suits the int overload, whose upper bound is excluded; with float
                    // bounds the range reaches one cell past the edge.
                    prefabPos = new Vector3(Random.Range(manager.boundryXN, manager.boundryXP + 1), Random.Range(manager.boundryYN, manager.boundryYP + 1), 0f);
                    transform.position = prefabPos;
                    loop();
                    // Each re-roll restarts the full check in the nested call, so the rest of this
                    // pass is dropped.
                    break;

                }

            }
        }
    }



    void OnMouseDown()
    {
        mousPos = Input.mousePosition;
        // The cube count is saved at press time so Sliding moves only the cubes that existed then,
        // not any added during the slide. Cubes still fading go on this press, in the manager's tap.
        managerCubeCount = manager.Cubes.Count - manager.FilteredSameColorsCubes.Count;
        // Any press marks the game as having started: new cubes are placed at random, and the next
        // load starts a new board unless the game is saved again.
        PlayerPrefs.SetInt("Saved", 2);

    }
    void OnMouseUp()
    {
        //RHS OR
        if (Input.mousePosition.x > mousPos.x && Input.mousePosition.y >= mousPos.y && Input.mousePosition.x - mousPos.x > Input.mousePosition.y - mousPos.y)
        {
            moveXP = true;


            for (int i = 0; i < manager.Cubes.Count; i++)
            {
                // Every non-block cube in this row, this cube included, is queued. The slide
                // counts as done once SlideCompltedCounter equals this list's count.
                if (manager.Cubes[i].transform.position.y == transform.position.y && manager.Cubes[i].name != "Block(Clone)")
                {
                    manager.CubesToBeMoved.Add(manager.Cubes[i].gameObject);
                }


            }


        }
        else if (Input.mousePosition.x > mousPos.x && Input.mousePosition.y <= mousPos.y && Input.mousePosition.x - mousPos.x > mousPos.y - Input.mousePosition.y)
        {
            moveXP = true;

            for (int i = 0; i < manager.Cubes.Count; i++)
            {
                if (manager.Cubes[i].transform.position.y == transform.position.y && manager.Cubes[i].name != "Block(Clone)")
                {

                    manager.CubesToBeMoved.Add(manager.Cubes[i].gameObject);
                }

            }

        }
        //LHS
        else if (Input.mousePosition.x < mousPos.x && Input.mousePosition.y >= mousPos.y && mousPos.x - Input.mousePosition.x > Input.mousePosition.y - mousPos.y)
        {

            moveXN = true;
            for (int i = 0; i < manager.Cubes.Count; i++)
            {
                if (manager.Cubes[i].transform.position.y == transform.position.y && manager.Cubes[i].name != "Block(Clone)")
                {
                    manager.CubesToBeMoved.Add(manager.Cubes[i].gameObject);
                }

            }

        }
        else if (Input.mousePosition.x < mousPos.x && Input.mousePosition.y <= mousPos.y && mousPos.x - Input.mousePosition.x > mousPos.y - Input.mousePosition.y)
        {
            moveXN = true;
            for (int i = 0; i < manager.Cubes.Count; i++)
            {
                if (manager.Cubes[i].transform.position.y == transform.position.y && manager.Cubes[i].name != "Block(Clone)")
                {
                    manager.CubesToBeMoved.Add(manager.Cubes[i].gameObject);
                }

            }

        }
        //Up
        else if (Input.mousePosition.y > mousPos.y)
        {
            moveYP = true;

            for (int i = 0; i < manager.Cubes.Count; i++)
            {
                if (manager.Cubes[i].transform.position.x == transform.position.x && manager.Cubes[i].name != "Block(Clone)")
                {
                    manager.CubesToBeMoved.Add(manager.Cubes[i].gameObject);
                }

            }


        }
        //DOWN
        else if (Input.mousePosition.y < mousPos.y)
        {
            moveYN = true;
            for (int i = 0; i < manager.Cubes.Count; i++)
            {
                if (manager.Cubes[i].transform.position.x == transform.position.x && manager.Cubes[i].name != "Block(Clone)")
                {
                    manager.CubesToBeMoved.Add(manager.Cubes[i].gameObject);
                }

            }


        }

    }

    /// <summary>
    /// Adds this cube to SameColorsCubes when it belongs to a run of three alike along a column or
    /// a row. Two cubes count as alike when their GameObject names match, so colour is read from
    /// the name, not the material.
    /// </summary>
    void SameColorCheck()
    {
        //Y

        for (int i = 0; i < manager.Cubes.Count; i++)
        {

            // Exact float equality on positions holds only because slides end on whole-number
            // cells through MoveTowards.
            if (manager.Cubes[i] != gameObject && manager.Cubes[i].transform.position.x == transform.position.x && manager.Cubes[i].name == gameObject.name && manager.Cubes[i].transform.position.y == transform.position.y + 1)
            {

                AboveMatch = true;

            }
            if (manager.Cubes[i] != gameObject && manager.Cubes[i].transform.position.x == transform.position.x && manager.Cubes[i].name == gameObject.name && manager.Cubes[i].transform.position.y == transform.position.y - 1)
            {
                BelowMatch = true ;

            }


        }
        //Y1
        if(AboveMatch == true && BelowMatch == false )
        {
            for (int i = 0; i < manager.Cubes.Count; i++)
            {

                if (manager.Cubes[i] != gameObject && manager.Cubes[i].transform.position.x == transform.position.x && manager.Cubes[i].name == gameObject.name && manager.Cubes[i].transform.position.y == transform.position.y + 2 && !manager.SameColorsCubes.Contains(gameObject))
                {
                   manager.SameColorsCubes.Add(gameObject);

                }
            }

        }
        //Y-1
        else if (AboveMatch == false && BelowMatch == true)
        {
            for (int i = 0; i < manager.Cubes.Count; i++)
            {

                if (manager.Cubes[i] != gameObject && manager.Cubes[i].transform.position.x == transform.position.x && manager.Cubes[i].name == gameObject.name && manager.Cubes[i].transform.position.y == transform.position.y - 2 && !manager.SameColorsCubes.Contains(gameObject))
                {

                    manager.SameColorsCubes.Add(gameObject);
                }
            }

        }
        else if (AboveMatch == true && BelowMatch == true && !manager.SameColorsCubes.Contains(gameObject))
        {
            // Contains keeps the cube from being added twice when it is part of both a vertical
            // and a horizontal run.
            manager.SameColorsCubes.Add(gameObject);
        }

        //For X

        for (int i = 0; i < manager.Cubes.Count; i++)
        {

            if (manager.Cubes[i] != gameObject && manager.Cubes[i].transform.position.y == transform.position.y && manager.Cubes[i].name == gameObject.name && manager.Cubes[i].transform.position.x == transform.position.x + 1)
            {

                RightMatch = true;

            }
            if (manager.Cubes[i] != gameObject && manager.Cubes[i].transform.position.y == transform.position.y && manager.Cubes[i].name == gameObject.name && manager.Cubes[i].transform.position.x == transform.position.x - 1)
            {
                LeftMatch = true;

            }

        }
        //X1
        if (RightMatch == true && LeftMatch == false)
        {
            for (int i = 0; i < manager.Cubes.Count; i++)
            {

                if (manager.Cubes[i] != gameObject && manager.Cubes[i].transform.position.y == transform.position.y && manager.Cubes[i].name == gameObject.name && manager.Cubes[i].transform.position.x == transform.position.x + 2 && !manager.SameColorsCubes.Contains(gameObject))
                {
                 manager.SameColorsCubes.Add(gameObject);

                }
            }

        }
        //
        else if (RightMatch == false && LeftMatch == true)
        {
            for (int i = 0; i < manager.Cubes.Count; i++)
            {

                if (manager.Cubes[i] != gameObject && manager.Cubes[i].transform.position.y == transform.position.y && manager.Cubes[i].name == gameObject.name && manager.Cubes[i].transform.position.x == transform.position.x - 2 && !manager.SameColorsCubes.Contains(gameObject))
                {

                    manager.SameColorsCubes.Add(gameObject);

                }
            }

        }
        else if (RightMatch == true && LeftMatch == true && !manager.SameColorsCubes.Contains(gameObject))
        {
            manager.SameColorsCubes.Add(gameObject);
        }




    }


    /// <summary>
    /// Finds where this cube stops when the column slides up. CubesAboveInt is the number of cells
    /// between its target and boundryYP.
    /// </summary>
    void CheckIfAnyCubesInLineYP()
    {
        for (int e = 0; e < manager.Cubes.Count; e++)
        {
            if (manager.Cubes[e].GetComponent<CubePlayer>() != gameObject.GetComponent<CubePlayer>() && manager.Cubes[e].transform.position.x == transform.position.x && manager.Cubes[e].transform.position.y > transform.position.y && manager.Cubes[e].name != "Block(Clone)")
            {
                CubesAbove.Add(manager.Cubes[e]);


            }
            if (manager.Cubes[e].GetComponent<CubePlayer>() != gameObject.GetComponent<CubePlayer>() && manager.Cubes[e].transform.position.x == transform.position.x && manager.Cubes[e].transform.position.y > transform.position.y && manager.Cubes[e].name == "Block(Clone)")
            {
                BlocksAbove.Add((int)manager.Cubes[e].transform.position.y);
                // Only the first pass sets this array, so it holds last press's blocks, or null,
                // until a block turns up in this column.
                BlocksAboveInt = BlocksAbove.ToArray();


            }



        }
        for (int e = 0; e < manager.Cubes.Count; e++)
        {

            // Mathf.Min over the block array picks the nearest block above. The cubes between it
            // and this cube will stack under that block.
            if (manager.Cubes[e].GetComponent<CubePlayer>() != gameObject.GetComponent<CubePlayer>() && manager.Cubes[e].transform.position.x == transform.position.x && manager.Cubes[e].transform.position.y > transform.position.y && manager.Cubes[e].transform.position.y < Mathf.Min(BlocksAboveInt) && manager.Cubes[e].name != "Block(Clone)")
            {
                CubesbtweenAbove.Add(manager.Cubes[e]);

            }


        }

        if (BlocksAbove.Count > 0)
        {
            // The nearest block above, plus every cell beyond it up to the edge, counts as taken.
            // Example: boundryYP 4, nearest block at y 2, one cube between: 4-2+1+1 = 4, so the
            // target is 4-4 = 0, right below the block and the one cube between.
            CubesAboveInt = (manager.boundryYP - Mathf.Min(BlocksAboveInt) + 1) + CubesbtweenAbove.Count;
        }
        else
        {
            // With no block in the way the cubes above just stack at the top: three cubes above
            // means a target of boundryYP-3.
            CubesAboveInt = CubesAbove.Count;
        }

    }

    /// <summary>
    /// Mirror of CheckIfAnyCubesInLineYP for a downward slide, measured up from boundryYN.
    /// </summary>
    void CheckIfAnyCubesInLineYN()
    {

        for (int e = 0; e < manager.Cubes.Count; e++)
        {
            if (manager.Cubes[e].GetComponent<CubePlayer>() != gameObject.GetComponent<CubePlayer>() && manager.Cubes[e].transform.position.x == transform.position.x && manager.Cubes[e].transform.position.y < transform.position.y && manager.Cubes[e].name != "Block(Clone)")
            {
                CubesBelow.Add(manager.Cubes[e]);



            }
            if (manager.Cubes[e].GetComponent<CubePlayer>() != gameObject.GetComponent<CubePlayer>() && manager.Cubes[e].transform.position.x == transform.position.x && manager.Cubes[e].transform.position.y < transform.position.y && manager.Cubes[e].name == "Block(Clone)")
            {
                BlocksBelow.Add((int)manager.Cubes[e].transform.position.y);
                BlocksBelowInt = BlocksBelow.ToArray();


            }



        }
        for (int e = 0; e < manager.Cubes.Count; e++)
        {

            // Mathf.Max picks the nearest block below this cube.
            if (manager.Cubes[e].GetComponent<CubePlayer>() != gameObject.GetComponent<CubePlayer>() && manager.Cubes[e].transform.position.x == transform.position.x && manager.Cubes[e].transform.position.y < transform.position.y && manager.Cubes[e].transform.position.y > Mathf.Max(BlocksBelowInt) && manager.Cubes[e].name != "Block(Clone)")
            {
                CubesbtweenBelow.Add(manager.Cubes[e]);



            }


        }
        if (BlocksBelow.Count > 0)
        {
            // Example: boundryYN 0, nearest block at y 1, no cubes between: 1+0-0+1 = 2, so the
            // target is boundryYN+2, right above the block.
            CubesBelowInt = (Mathf.Max(BlocksBelowInt) + CubesbtweenBelow.Count) - manager.boundryYN + 1;
        }
        else
        {
            CubesBelowInt = CubesBelow.Count;
        }

    }

    /// <summary>
    /// Same as the upward case along the row, toward boundryXP.
    /// </summary>
    void CheckIfAnyCubesInLineXP()
    {



        for (int e = 0; e < manager.Cubes.Count; e++)
        {


            if (manager.Cubes[e].GetComponent<CubePlayer>() != gameObject.GetComponent<CubePlayer>() && manager.Cubes[e].transform.position.y == transform.position.y && manager.Cubes[e].transform.position.x > transform.position.x && manager.Cubes[e].name != "Block(Clone)")
            {
                CubesRight.Add(manager.Cubes[e]);



            }
            if (manager.Cubes[e].GetComponent<CubePlayer>() != gameObject.GetComponent<CubePlayer>() && manager.Cubes[e].transform.position.y == transform.position.y && manager.Cubes[e].transform.position.x > transform.position.x && manager.Cubes[e].name == "Block(Clone)")
            {
                BlocksRight.Add((int)manager.Cubes[e].transform.position.x);
                BlocksRightInt = BlocksRight.ToArray();


            }

        }

        for (int e = 0; e < manager.Cubes.Count; e++)
        {
            if (manager.Cubes[e].GetComponent<CubePlayer>() != gameObject.GetComponent<CubePlayer>() && manager.Cubes[e].transform.position.y == transform.position.y && manager.Cubes[e].transform.position.x > transform.position.x && manager.Cubes[e].transform.position.x < Mathf.Min(BlocksRightInt) && manager.Cubes[e].name != "Block(Clone)")
            {
                CubesbtweenRight.Add(manager.Cubes[e]);



            }


        }
        if (BlocksRight.Count > 0)
        {
            // Example: boundryXP 4, block at x 3, no cubes between: 4-3+1 = 2, target x 2, right
            // beside the block.
            CubesRightInt = (manager.boundryXP - Mathf.Min(BlocksRightInt) + 1) + CubesbtweenRight.Count;
        }
        else
        {
            CubesRightInt = CubesRight.Count;
        }




    }

    /// <summary>
    /// Same as the downward case along the row, toward boundryXN.
    /// </summary>
    void CheckIfAnyCubesInLineXN()
    {



        for (int e = 0; e < manager.Cubes.Count; e++)
        {


            if (manager.Cubes[e].GetComponent<CubePlayer>() != gameObject.GetComponent<CubePlayer>() && manager.Cubes[e].transform.position.y == transform.position.y && manager.Cubes[e].transform.position.x < transform.position.x && manager.Cubes[e].name != "Block(Clone)")
            {
                CubesLeft.Add(manager.Cubes[e]);



            }
            if (manager.Cubes[e].GetComponent<CubePlayer>() != gameObject.GetComponent<CubePlayer>() && manager.Cubes[e].transform.position.y == transform.position.y && manager.Cubes[e].transform.position.x < transform.position.x && manager.Cubes[e].name == "Block(Clone)")
            {
                BlocksLeft.Add((int)manager.Cubes[e].transform.position.x);
                BlocksLeftInt = BlocksLeft.ToArray();


            }



        }
        for (int e = 0; e < manager.Cubes.Count; e++)
        {

            if (manager.Cubes[e].GetComponent<CubePlayer>() != gameObject.GetComponent<CubePlayer>() && manager.Cubes[e].transform.position.y == transform.position.y && manager.Cubes[e].transform.position.x < transform.position.x && manager.Cubes[e].transform.position.x > Mathf.Max(BlocksLeftInt) && manager.Cubes[e].name != "Block(Clone)")
            {
                CubesbtweenLeft.Add(manager.Cubes[e]);



            }


        }
        if (BlocksLeft.Count > 0)
        {
            CubesLeftInt = (Mathf.Max(BlocksLeftInt) + CubesbtweenLeft.Count) - manager.boundryXN + 1;
        }
        else
        {
            CubesLeftInt = CubesLeft.Count;
        }


    }
    /// <summary>
    /// Each frame, moves every non-block cube in the swiped row or column one step toward its own
    /// target. The targets come from each cube's own CubesRightInt, CubesLeftInt, CubesAboveInt or
    /// CubesBelowInt, so every cube must have run its checks on the same press.
    /// </summary>
    void Sliding()
    {
        // Every cube runs this loop, not only the swiped one, and all move cubes that share its
        // row or column, so a shared line can be stepped more than once in a frame.
        if (manager.Cubes.Count <= manager.CubesGridCount)
        {

            if (moveXP == true)
            {
                for (int i = 0; i < managerCubeCount; i++)
                {
                    if (manager.Cubes[i].transform.position.y == transform.position.y && manager.Cubes[i].name != "Block(Clone)")
                    {

                        manager.Cubes[i].transform.position = Vector3.MoveTowards(manager.Cubes[i].transform.position, new Vector3(manager.boundryXP - (manager.Cubes[i].GetComponent<CubePlayer>().CubesRightInt), manager.Cubes[i].transform.position.y, 0f), Time.deltaTime * manager.cubeSpeed);
                        // The finish flag makes each cube add to the counter only once per slide,
                        // however many cubes step it.
                        if (manager.Cubes[i].GetComponent<CubePlayer>().finish == true && manager.Cubes[i].transform.position == new Vector3(manager.boundryXP - (manager.Cubes[i].GetComponent<CubePlayer>().CubesRightInt), manager.Cubes[i].transform.position.y, 0f))
                        {
                            manager.SlideCompltedCounter++;
                            manager.Cubes[i].GetComponent<CubePlayer>().finish = false;
                        }
                    }
                }


            }
            else if (moveXN == true)
            {
                for (int i = 0; i < managerCubeCount; i++)
                {
                    if (manager.Cubes[i].transform.position.y == transform.position.y && manager.Cubes[i].name != "Block(Clone)")
                    {

                        manager.Cubes[i].transform.position = Vector3.MoveTowards(manager.Cubes[i].transform.position, new Vector3(manager.boundryXN + manager.Cubes[i].GetComponent<CubePlayer>().CubesLeftInt, manager.Cubes[i].transform.position.y, 0f), Time.deltaTime * manager.cubeSpeed);
                        if (manager.Cubes[i].GetComponent<CubePlayer>().finish == true && manager.Cubes[i].transform.position == new Vector3(manager.boundryXN + manager.Cubes[i].GetComponent<CubePlayer>().CubesLeftInt, manager.Cubes[i].transform.position.y, 0f))
                        {
                            manager.SlideCompltedCounter++;
                            manager.Cubes[i].GetComponent<CubePlayer>().finish = false;
                        }
                    }
                }



            }
            else if (moveYP == true)
            {
                for (int i = 0; i < managerCubeCount; i++)
                {
                    if (manager.Cubes[i].transform.position.x == transform.position.x && manager.Cubes[i].name != "Block(Clone)")
                    {
                        manager.Cubes[i].transform.position = Vector3.MoveTowards(manager.Cubes[i].transform.position, new Vector3(manager.Cubes[i].transform.position.x, manager.boundryYP - manager.Cubes[i].GetComponent<CubePlayer>().CubesAboveInt, 0f), Time.deltaTime * manager.cubeSpeed);
                        if (manager.Cubes[i].GetComponent<CubePlayer>().finish == true && manager.Cubes[i].transform.position == new Vector3(manager.Cubes[i].transform.position.x, manager.boundryYP - manager.Cubes[i].GetComponent<CubePlayer>().CubesAboveInt, 0f))
                        {
                            manager.SlideCompltedCounter++;
                            manager.Cubes[i].GetComponent<CubePlayer>().finish = false;
                        }
                    }
                }
            }
            else if (moveYN == true)
            {

                for (int i = 0; i < managerCubeCount; i++)
                {
                    if (manager.Cubes[i].transform.position.x == transform.position.x && manager.Cubes[i].name != "Block(Clone)")
                    {
                        manager.Cubes[i].transform.position = Vector3.MoveTowards(manager.Cubes[i].transform.position, new Vector3(manager.Cubes[i].transform.position.x, manager.boundryYN + manager.Cubes[i].GetComponent<CubePlayer>().CubesBelowInt, 0f), Time.deltaTime * manager.cubeSpeed);
                        if (manager.Cubes[i].GetComponent<CubePlayer>().finish == true && manager.Cubes[i].transform.position == new Vector3(manager.Cubes[i].transform.position.x, manager.boundryYN + manager.Cubes[i].GetComponent<CubePlayer>().CubesBelowInt, 0f))
                        {
                            manager.SlideCompltedCounter++;
                            manager.Cubes[i].GetComponent<CubePlayer>().finish = false;
                        }
                    }
                }

            }
        }
    }
   
    // Update is called once per frame
    void Update()
    {
        // Each cube recomputes its stopping distances on any press anywhere, so all of them are
        // ready before the swiped cube's OnMouseUp starts the slide.
        if (manager.Nomotion == false && Input.GetMouseButtonDown(0))
        {
            AboveMatch = false;
            BelowMatch = false;
            RightMatch = false;
            LeftMatch = false;
            moveXP = false;
            moveXN = false;
            moveYN = false;
            moveYP = false;
            gameObject.renderer.material.color = orc;
            // Every cube's press handler resets the shared counters; doing it more than once is
            // harmless because they are only set to zero.
            manager.SlideCompltedCounter = 0;
            finish = true;

            GateA = false;
            colorAX = false;
            SlideCompltedCounterCapture = false;
            manager.ColorcheckCompletedCounter = 0;
            CubesAbove.Clear();
            CubesBelow.Clear();
            CubesRight.Clear();
            CubesLeft.Clear();
            BlocksAbove.Clear();
            BlocksBelow.Clear();
            BlocksRight.Clear();
            BlocksLeft.Clear();
            CubesbtweenAbove.Clear();
            CubesbtweenBelow.Clear();
            CubesbtweenRight.Clear();
            CubesbtweenLeft.Clear();

            CheckIfAnyCubesInLineYP();
            CheckIfAnyCubesInLineYN();
            CheckIfAnyCubesInLineXP();
            // These must run after the lists are cleared, since the checks only add to them.
            CheckIfAnyCubesInLineXN();

        }

        // This holds unless all four direction flags are set, so in practice the slide keeps
        // running until every queued cube has reported in.
        if ((moveXP == false || moveXN == false || moveYN == false || moveYP == false) && manager.CubesToBeMoved.Count != manager.SlideCompltedCounter)
        {
            Sliding();
        }
        // The colour check runs once per cube per move, only after every queued cube has arrived.
        // It also waits until exactly one new cube has been added and has finished placing itself,
        // so the new cube is counted in the runs.
        if (ColShade.renderer.collider.enabled == false && manager.SlideCompltedCounter > 0 && manager.CubesToBeMoved.Count == manager.SlideCompltedCounter && GateA == false && manager.Cubes.Count == manager.CubeCountBeforeNew + 1 && manager.RandomCube != null && manager.RandomCube.GetComponent<CubePlayer>().LoopisDone == true)
        {
            SameColorCheck();
            manager.ColorcheckCompletedCounter++;
            GateA = true;
        }
    }

 
  
}
