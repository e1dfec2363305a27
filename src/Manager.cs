/*
 * Runs the grid puzzle. It builds the board from a saved layout or from random cubes and fixed
 * blocks, spawns a cube after each move, and clears cubes whose prefab matches another one in
 * SameColorsCubes. Each move is driven by counters this class reads but never raises
 * (SlideCompltedCounter, ColorcheckCompletedCounter) and by latches that a tap in Update resets.
 * When the move finishes, effectsandNewCube spawns, filters and starts fades, and each fade ends
 * in scoring and reward updates. A full grid with nothing to clear ends the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager : MonoBehaviour
{
    public string name = "1000SQUARES";
    public int cubeSpeed = 5;
    /// <summary>
    /// Bounds are inclusive world coordinates: with these defaults, (6-2+1) columns times (11-4+1)
    /// rows gives 40 cells.
    /// </summary>
    public int boundryXP = 6;
    public int boundryXN = 2;
    public int boundryYP = 11;
    public int boundryYN = 4;
    private Vector3 mousPos;
    public bool moveXP;
    public bool moveXN;
    public bool moveYP;
    public bool moveYN;
    public int randomPrefab;
    public GameObject prefab;
    public GameObject prefab2;
    public GameObject Background1;
    public List<GameObject> Cubes;
    public List<GameObject> SameColorsCubes = new List<GameObject>();
    /// <summary>
    /// Cubes that have finished sliding in the current move; it is compared with
    /// CubesToBeMoved.Count and with the non-block cube count.
    /// </summary>
    public int SlideCompltedCounter;
    public GameObject RandomCube;
    /// <summary>
    /// Blocks are also kept in Cubes, so the number of non-block cubes is Cubes.Count -
    /// Blocks.Count.
    /// </summary>
    public List<GameObject> Blocks = new List<GameObject>();
    public bool checkForColoredCompleted = false;
    public bool SlideCompltedCounterCapture;
    public int ColorcheckCompletedCounter = 0;
    public bool removeColoredCubes = false;
    private bool removeColoredCubesSet = false;
    public int CubesGridCount;
    public List<GameObject> FilteredSameColorsCubes = new List<GameObject>();
    public GameObject Score;
    public int ScoreInt = 0;    
    public int ScoreEveryInterval = 10;
    public int ColScoreEveryInterval = 10;
    public bool Nomotion;
    public bool lockA;
    public int CubeCountBeforeNew;
    public List<GameObject> CubesToBeMoved = new List<GameObject>();
    public bool lockB = false;
    public bool looPofNewCubeisDone = false;
    public GameObject ExtraBlock1;
    public int ExtraBlockCounter = 0;
    public GameObject GameOver;
    public GameObject FinalScore;
    public GameObject FinalScore2;
    public GameObject BestScore;
    public bool LockC = false;
    private ExtraBlock extraBlock;
    public GameObject RemoveColTxt;
    public int RemoveColCounter = 0;
    public bool Lock2 = false;
    private ButtonRemoveAcolumn removeColumn;
    public bool GameOverCheck = false;
    public GameObject RemoveColIcon;
    public GameObject MoveBlockIcon;
    public int Increase;
    public SaveProgress saveProg;
    public GameObject WonMessage;
    /// <summary>
    /// Set the first time the win message shows; GPGGame reads it to report the score.
    /// </summary>
    public bool WonLock = false;
   

    // Use this for initialization
    void Start()
    {
        Increase = 5;
        ExtraBlock1.renderer.material.color = new Color(1, 1, 1, 0.6f);
        extraBlock = GameObject.Find("ExtraBlock").GetComponent<ExtraBlock>();
        saveProg = GameObject.Find("save").GetComponent<SaveProgress>();
        
        RemoveColTxt.renderer.material.color = new Color(1, 1, 1, 0.6f);
        removeColumn = GameObject.Find("RemoveAcolumn").GetComponent<ButtonRemoveAcolumn>();
        Cubes = new List<GameObject>();
        // Computed once here, so changing the bounds later does not change the full-grid test.
        CubesGridCount = ((boundryXP - boundryXN + 1) * (boundryYP - boundryYN + 1));
        // A value of 1 means a layout was saved on exit; otherwise the game starts with three
        // random cubes and four blocks at fixed cells.
        if (PlayerPrefs.GetInt("Saved") == 1)
        {
            SavedGen();
            
        }
        else
        {
            for (int i =0; i<3; i++)
            {
                RandomPref();
            }

            // Each block goes into both lists: it fills a cell, but it stays out of the slide and
            // colour counts.
            GameObject block1 = Instantiate(prefab2) as GameObject;
            block1.transform.position = new Vector3(6.0f, 4.0f, 0.0f);
            Cubes.Add(block1);
            Blocks.Add(block1);

            GameObject block2 = Instantiate(prefab2) as GameObject;
            block2.transform.position = new Vector3(2.0f, 12.0f, 0.0f);
            Cubes.Add(block2);
            Blocks.Add(block2);

            GameObject block3 = Instantiate(prefab2) as GameObject;
            block3.transform.position = new Vector3(2.0f, 11.0f, 0.0f);
            Cubes.Add(block3);
            Blocks.Add(block3);

            GameObject block4 = Instantiate(prefab2) as GameObject;
            block4.transform.position = new Vector3(2.0f, 5.0f, 0.0f);
            Cubes.Add(block4);
            Blocks.Add(block4);
        }
        // Runs after the cubes exist, because it tints the background from Cubes.Count.
        SavedScores();
    }

    /// <summary>
    /// Keeps each entry of SameColorsCubes whose name equals another entry's name, adding each one
    /// once. Clones of one prefab share a name such as Cube2(Clone), so with three Cube2 clones and
    /// one Cube4 clone only the three Cube2 clones are kept. If the grid is full and nothing
    /// matched, the game ends.
    /// </summary>
    public void filteringColoredCubes()
            {
                for (int i = 0; i < SameColorsCubes.Count; i++)
                {
                    for (int j = 0; j < SameColorsCubes.Count; j++)
                    {
                        // i != j stops a cube from matching itself, and the Contains check stops
                        // it from being added once for each partner.
                        if (i != j && SameColorsCubes[i].name == SameColorsCubes[j].name)
                        {
                            if (!FilteredSameColorsCubes.Contains(SameColorsCubes[i]))
                            {
                                 FilteredSameColorsCubes.Add(SameColorsCubes[i]);
                            }

                        }

                    }
                }

                // The non-short-circuit & gives the same result as && here: the game ends only
                // when every cell is taken and no match would free one.
                if (Cubes.Count >= CubesGridCount &FilteredSameColorsCubes.Count == 0)
                {
                    GameOver.SetActive(true);
                    FinalScore.GetComponent<TextMesh>().text = "" + ScoreInt;
                    FinalScore2.GetComponent<TextMesh>().text = "" + ScoreInt;
                    // GetInt returns 0 when Best was never set, so any positive first score
                    // becomes the best.
                    if (PlayerPrefs.GetInt("Best") < ScoreInt)
                    {
                        PlayerPrefs.SetInt("Best", ScoreInt);
                        BestScore.GetComponent<TextMesh>().text = "" + ScoreInt;
                    }
                    else
                    {
                        BestScore.GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("Best");
                    }
                    Score.SetActive(false);
                    GameOverCheck = true;
                    // Every cube except the blocks loses its collider, so none can be clicked
                    // after game over.
                    for (int i =0; i < Cubes.Count; i++)
                    {
                        if (Cubes[i].name != "Block(Clone)")
                        {
                            Cubes[i].rigidbody.collider.enabled = false;
                        }
                    }
                    RemoveColIcon.collider.enabled = false;
                    MoveBlockIcon.collider.enabled = false;

                }
                // This is set whether or not the game ended, so filtering does not run again until
                // a tap clears lockA.
                lockA = true;

 
        }

    /// <summary>
    /// Shows the win message the first time the score reaches 1000; it is called after each
    /// scoring.
    /// </summary>
    private void Won()
    {
        if (ScoreInt>=1000 && WonLock==false)
        {
            WonMessage.SetActive(true);
            WonLock = true;

        }
    }

           


            /// <summary>
            /// Spawns one random cube at the Manager's position. The int form of Random.Range
            /// excludes its upper bound, so ids run 1-4 below 500 points and 1-5 from 500 on. The
            /// id selects the Resources prefab Cube&lt;id&gt; and is stored as the cube's
            /// MaterialNumber.
            /// </summary>
            public void RandomPref()
            {
                if (ScoreInt >= 500)
                {
                    Increase = 6;
                }
                else
                {
                    Increase = 5;
                }
                randomPrefab = Random.Range(1, Increase);
                RandomCube = Resources.Load("Cube" + randomPrefab) as GameObject;
                RandomCube = Instantiate(RandomCube, transform.position, transform.rotation) as GameObject;
                Cubes.Add(RandomCube);
                RandomCube.GetComponent<CubePlayer>().MaterialNumber = randomPrefab;

                if (RandomCube.GetComponent<CubePlayer>().LoopisDone)
                {
                    looPofNewCubeisDone = true;
                }

            }

            /// <summary>
            /// Rebuilds the board from the PlayerPrefs keys Material&lt;i&gt;, CubeX&lt;i&gt;,
            /// CubeY&lt;i&gt;, BlockX&lt;i&gt; and BlockY&lt;i&gt;. Each loop runs count+1 times,
            /// so a stored count acts as the last index: a CubeCount of 2 restores cubes 0, 1 and
            /// 2.
            /// </summary>
            public void SavedGen()
            {
                for (int i = 0; i<(PlayerPrefs.GetInt("CubeCount")+1); i++)
                {
                    RandomCube = Resources.Load("Cube" + (PlayerPrefs.GetInt("Material" + (i)))) as GameObject;
                    RandomCube = Instantiate(RandomCube, new Vector3(PlayerPrefs.GetInt("CubeX" + (i)), PlayerPrefs.GetInt("CubeY" + (i)), 0.0f), transform.rotation) as GameObject;
                    Cubes.Add(RandomCube);
                    RandomCube.GetComponent<CubePlayer>().MaterialNumber = (PlayerPrefs.GetInt("Material" + (i)));

                    if (RandomCube.GetComponent<CubePlayer>().LoopisDone)
                    {
                        looPofNewCubeisDone = true;
                    }

                }


                for (int i=0; i<(PlayerPrefs.GetInt("BlockCount")+1); i++)
                {
                    GameObject block = Instantiate(prefab2, new Vector3(PlayerPrefs.GetInt("BlockX" + (i)), PlayerPrefs.GetInt("BlockY" + (i)), 0.0f), transform.rotation) as GameObject;
                    Cubes.Add(block);
                    Blocks.Add(block);
                }

            }

            /// <summary>
            /// When a save exists, restores the score, reward thresholds and counters, then
            /// refreshes the labels, the background tint and both button looks from those values.
            /// </summary>
            private void SavedScores()
            {
                if (PlayerPrefs.GetInt("Saved") == 1)
                {
                    ScoreInt = PlayerPrefs.GetInt("Score");
                    ScoreEveryInterval = PlayerPrefs.GetInt("ScoreEveryInterval");
                    ExtraBlockCounter = PlayerPrefs.GetInt("ExtraBlockCounter");
                    ColScoreEveryInterval = PlayerPrefs.GetInt("ColScoreEveryInterval"); ;
                    RemoveColCounter = PlayerPrefs.GetInt("RemoveColCounter");
                    ExtraBlock1.GetComponent<TextMesh>().text = "" + ExtraBlockCounter;
                    RemoveColTxt.GetComponent<TextMesh>().text = "" + RemoveColCounter;
                    Score.GetComponent<TextMesh>().text = "Score: " + ScoreInt;
                    BackgroundColorChange();
                    ExtraBlockActivate();
                    RemoveColumnkActivate();
                }

            }

            // fade coloured cubes script //
            public IEnumerator FadeTo(float aValue, float aTime, GameObject FadeCube)
            {
                // Looks up the cube by index on every access, so the fade ends early once a tap
                // has taken the cube out of Cubes.
                float alpha = Cubes[Cubes.IndexOf(FadeCube)].transform.renderer.material.color.a;
                // t rises by deltaTime/aTime each frame, so with aTime 0.25 the alpha reaches
                // aValue in about a quarter second.
                for (float t = 0.0f; t < 1.0f && Cubes.Contains(FadeCube); t += Time.deltaTime / aTime)
                {
                    Color newColor = new Color(Cubes[Cubes.IndexOf(FadeCube)].transform.renderer.material.color.r, Cubes[Cubes.IndexOf(FadeCube)].transform.renderer.material.color.g, Cubes[Cubes.IndexOf(FadeCube)].transform.renderer.material.color.b, Mathf.Lerp(alpha, aValue, t));
                    Cubes[Cubes.IndexOf(FadeCube)].transform.renderer.material.color = newColor;
                    yield return null;
                }
                // Every fade started for a match gets here. The first one to finish removes and
                // scores the whole list, then clears it. The others find their cube gone, leave
                // the loop early and score an empty list, so the reward checks below run once per
                // fade.
                deleteSameColorCubes();
                ExtraBlock();
                ExtraBlockActivate();
                RemoveColumnkActivate();
                RemoveColumnEvent();

            }


            /// <summary>
            /// Full opacity while at least one extra block is held, dimmed otherwise; the same
            /// scheme drives the remove-column button below.
            /// </summary>
            public void ExtraBlockActivate()
            {
                if (ExtraBlockCounter > 0)
                {
                    extraBlock.renderer.material.color = new Color(1, 1, 1, 1);
                    ExtraBlock1.renderer.material.color = new Color(1, 1, 1, 1);
                }
                else
                {
                    extraBlock.renderer.material.color = new Color(1, 1, 1, 0.8f);
                    ExtraBlock1.renderer.material.color = new Color(1, 1, 1, 0.6f);
                }
            }

            public void RemoveColumnkActivate()
            {
                if (RemoveColCounter > 0)
                {
                    removeColumn.renderer.material.color = new Color(1, 1, 1, 1);
                    RemoveColTxt.renderer.material.color = new Color(1, 1, 1, 1);

                }
                else
                {
                    removeColumn.renderer.material.color = new Color(1, 1, 1, 0.8f);
                    RemoveColTxt.renderer.material.color = new Color(1, 1, 1, 0.6f);
                }
            }

            /// <summary>
            /// Destroys each listed cube that is still in Cubes, then adds the full list length to
            /// the score, so three matched cubes add 3. Clearing both lists is what makes later
            /// fades for the same match score nothing.
            /// </summary>
            void deleteSameColorCubes()
            {
                for (int i = 0; i < FilteredSameColorsCubes.Count; i++)
                {
                    if (Cubes.Contains(FilteredSameColorsCubes[i]))
                    {
                        Cubes.Remove(FilteredSameColorsCubes[i]);
                        Destroy(FilteredSameColorsCubes[i]);
                    }
                }

                ScoreInt = FilteredSameColorsCubes.Count + ScoreInt;
                Score.GetComponent<TextMesh>().text = "Score: " + ScoreInt;

                SameColorsCubes.Clear();
                FilteredSameColorsCubes.Clear();
                removeColoredCubes = false;
                Won();
         
            }




         
            /// <summary>
            /// Called every frame. Both steps wait until SlideCompltedCounter is above zero and
            /// equals CubesToBeMoved.Count, meaning every cube that had to move has finished. The
            /// first step spawns one cube if a cell is free, and lockB stops it from spawning again
            /// until the next tap.
            /// </summary>
            public void effectsandNewCube()
            {
                if (SlideCompltedCounter > 0 && CubesToBeMoved.Count == SlideCompltedCounter && lockB == false && Cubes.Count < CubesGridCount)
                {
                    RandomPref();
                    BackgroundColorChange();
                    lockB = true;
                }

                // Filtering also waits until ColorcheckCompletedCounter covers every non-block
                // cube, including the cube just spawned. It starts one fade per matched cube.
                if (SlideCompltedCounter > 0 && CubesToBeMoved.Count == SlideCompltedCounter && lockA == false && ColorcheckCompletedCounter == ((Cubes.Count) - Blocks.Count))
                {
                    filteringColoredCubes();

                    for (int i = 0; i < FilteredSameColorsCubes.Count; i++)
                    {
                        StartCoroutine(FadeTo(0.0f, 0.25f, FilteredSameColorsCubes[i]));
                    }
                }

            }

            /// <summary>
            /// Moves the background from white towards red as the board fills: green and blue are 1
            /// - ((count - 7) / 40) * 160/255 on the default grid, so 7 cubes give 1.0 and 27 cubes
            /// give about 0.69.
            /// </summary>
            void BackgroundColorChange()
            {
                float g = 1f - (((float)Cubes.Count - 7)/CubesGridCount)*160/255;
                float b = 1f - (((float)Cubes.Count - 7) / CubesGridCount) * 160 / 255;
                Background1.renderer.material.color = new Color(1, g, b);
            }

            /// <summary>
            /// Grants one extra block when the score is within 20 points above ScoreEveryInterval,
            /// raises the threshold by 20 and locks. The lock is released on a later call once the
            /// score reaches the new threshold. For example, threshold 10 and score 12 grant one
            /// and set the threshold to 30. A clear that reaches 31 first unlocks, and the next
            /// call grants again and sets 50.
            /// </summary>
            public void ExtraBlock()
            {
                if (ScoreInt >= ScoreEveryInterval && ScoreInt <= (ScoreEveryInterval+20) && LockC == false)
                {
                    ExtraBlockCounter++;
                    ExtraBlock1.GetComponent<TextMesh>().text = "" + ExtraBlockCounter;
                    ScoreEveryInterval = ScoreEveryInterval + 20;
                    LockC = true;
                }

                if (ScoreInt >= ScoreEveryInterval)
                {
                    LockC = false;
                }
            }

            /// <summary>
            /// Same scheme for remove-column charges with a 50-point window and step: threshold 10
            /// and score 15 grant one and set the threshold to 60.
            /// </summary>
            public void RemoveColumnEvent()
            {
                if (ScoreInt >= ColScoreEveryInterval && ScoreInt <= (ColScoreEveryInterval+50) && Lock2 == false)
                {
                    RemoveColCounter++;
                    RemoveColTxt.GetComponent<TextMesh>().text = "" + RemoveColCounter;
                    ColScoreEveryInterval = ColScoreEveryInterval + 50;
                    Lock2 = true;
                }

                if (ScoreInt >= ColScoreEveryInterval)
                {
                    Lock2 = false;
                }
            }

            void Update()
            {
                // Every non-block cube has finished sliding: the move flags and Nomotion are
                // cleared so a new tap is accepted. The capture flag is set and used within the
                // same frame.
                if (SlideCompltedCounter == (Cubes.Count - (Blocks.Count)))
                {
                    SlideCompltedCounterCapture = true;
                }

                if (SlideCompltedCounterCapture == true)
                {
                    moveYN = false;
                    moveYP = false;
                    moveXN = false;
                    moveXP = false;
                    Nomotion = false;
                    SlideCompltedCounterCapture = false;
                }

                

                if (SlideCompltedCounter == ((Cubes.Count) - (Blocks.Count+1)) && removeColoredCubesSet == false) // minus 1 for missing cube in slide process
                {
                    removeColoredCubes = true;
                    removeColoredCubesSet = true;
                }

                effectsandNewCube();


                // A tap starts a new move: the per-move lists and latches are cleared so the next
                // spawn and filter can run, and the cube count at the start of the move is
                // recorded.
                if (Nomotion == false && Input.GetMouseButtonDown(0))
                {
                    moveYN = false;
                    moveYP = false;
                    moveXN = false;
                    moveXP = false;
                    // A tap during the fade takes and scores the fading cubes at once.
                    if (FilteredSameColorsCubes.Count > 0)
                    {
                        deleteSameColorCubes();
                    }
                    SameColorsCubes.Clear();
                    FilteredSameColorsCubes.Clear();
                    removeColoredCubesSet = false;
                    lockA = false;
                    lockB = false;
                    if (RandomCube != null)
                    {
                        RandomCube.GetComponent<CubePlayer>().LoopisDone = false;
                    }
                    CubesToBeMoved.Clear();
                    CubeCountBeforeNew = Cubes.Count;


                }

            }



        }
