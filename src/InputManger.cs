/*
 * Runs a trace-the-line minigame. Start reads the difficulty level from MainManger, sets the time
 * limit and tolerance, activates one random target GameLine and, unless SaveNewLine is set,
 * schedules GameOver for when time runs out. Each frame PcMouse records the mouse stroke into
 * pointList and a LineRenderer. On release the stroke is judged against the target's points, and
 * GameOver applies the result once to MainManger's score or lives. With SaveNewLine set, a release
 * instead stores the stroke as the target's points.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputManger : MonoBehaviour
{
    public int Level;
    public float ReqTime;
    /// <summary>
    /// Used as z for ScreenToWorldPoint, so a screen point maps onto a plane 10 units in front of
    /// the camera.
    /// </summary>
    private float camDist = 10;
    /// <summary>
    /// Minimum world distance between recorded points, which keeps the stroke's point count down.
    /// </summary>
    public float dotDist = 0.1f;
    public GameObject Drow;
    public List<Vector3> pointList = new List<Vector3>();
    Vector3 currPos, pos = Vector3.zero;
    private LineRenderer line;
    public Material shader;
    public GameLine GameLine;
    public GameLine[] GameLines;
    public bool SaveNewLine;
    /// <summary>
    /// Tolerance in world units for both stroke ends and for each stroke point's distance to the
    /// nearest target point. It is set per level in Start.
    /// </summary>
    public float Hamesh;
    public float Width;
    private Renderer EndRender;

    private float SpendTime;
    /// <summary>
    /// Set when GameOver runs. It blocks further drawing and stops the countdown bar.
    /// </summary>
    private bool PlayOver;


    public GameObject Suffer;
    public Animator WinLoseClip;
    bool Win;
    public RectTransform CountDown;

    MainManger MainManger;
    private bool Drag;

    private GameObject LineEnd;
    // Use this for initialization
    void Start()
    {
        MainManger = GameObject.Find("MainManger").GetComponent<MainManger>();
        Level = MainManger.Level;

        // Levels 1 to 5 tighten time from 12 s to 4 s and tolerance from 0.7 to 0.6. Any other
        // level uses the hardest values.
        switch (Level)
        {
            case 1:
                ReqTime = 12;
                Hamesh = 0.7f;
                break;

            case 2:
                ReqTime = 8;
                Hamesh = 0.65f;
                break;

            case 3:
                ReqTime = 6;
                Hamesh = 0.6f;
                break;

            case 4:
                ReqTime = 5;
                Hamesh = 0.6f;
                break;
            case 5:
                ReqTime = 4;
                Hamesh = 0.6f;
                break;

            default:
                ReqTime = 4;
                Hamesh = 0.6f;
                break;

        }

        // The integer Random.Range excludes its maximum, so any index of GameLines can be picked.
        int LineIndex = Random.Range(0, GameLines.Length);
        Fabric.EventManager.Instance.PostEvent("Fx/Stomach");

        GameLines[LineIndex].gameObject.SetActive(true);
        GameLine = GameLines[LineIndex];

        if(!SaveNewLine)
        {
            // If no release has judged the stroke by then, GameOver runs with Win still false and
            // the player loses. After an earlier release the PlayOver guard makes this call do
            // nothing.
            Invoke("GameOver", ReqTime);
        }
 
    }

    // Update is called once per frame
    void Update()
    {
        if (!pauseManger.Paused)
        {
            PcMouse();

            if (!PlayOver)
            {
                SpendTime += Time.deltaTime;
                // The bar fills as time passes: 3 s into a 12 s limit gives x = 0.25. The bar only
                // shows time; the scheduled Invoke ends the game.
                CountDown.localScale = new Vector3(SpendTime / ReqTime, 1, 1);
            }

        }


    }



    void createLine()
    {
        line = new GameObject("Line").AddComponent<LineRenderer>();
        line.material = shader;
        pointList = new List<Vector3>();
        line.SetWidth(Width, Width);
        line.sortingOrder = 10;
    }

    void GameOver()
    {
        if (!PlayOver)
        {
            PlayOver = true;

            if (Win)
            {
                // A win adds 100 plus MainManger.ScoreRand() to the total, while a loss flags the
                // lose animation and takes a life. Both move to the next game after 2 s.
                MainManger.TotalScore += 100 + MainManger.ScoreRand();
                MainManger.NextGameAfter(2f);
                Fabric.EventManager.Instance.PostEvent("Fx/MaleSigh");
                Suffer.SetActive(false);
                WinLoseClip.gameObject.SetActive(true);
                WinLoseClip.SetBool("Win", true);
            }
            else
            {
                MainManger.LoseAnim = true;
                MainManger.LoseInMiniGameName();
                MainManger.Lifes--;
                MainManger.NextGameAfter(2f);
                Fabric.EventManager.Instance.PostEvent("Fx/Die");
                Suffer.SetActive(false);
                WinLoseClip.gameObject.SetActive(true);
                WinLoseClip.SetBool("Win", false);

            }
        }



    }

    /// <summary>
    /// Spawns a Drow marker at each touch that begins this frame, flattened to z = 0.
    /// </summary>
    void PhoneTutch()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Vector3 DrowPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                DrowPosition = new Vector3(DrowPosition.x, DrowPosition.y, 0);

                Instantiate(Drow, DrowPosition, Quaternion.identity);
                Debug.Log(DrowPosition);
            }
        }
    }

    void PcMouse()
    {

        if (Input.GetMouseButtonDown(0) && !PlayOver)
        {
            if (line == null)
            {
                createLine();
            }
            // Each press starts a fresh stroke while the single LineRenderer is reused.
            pointList.RemoveRange(0, pointList.Count);
            pos = Input.mousePosition;
            pos.z = camDist;
            currPos = Camera.main.ScreenToWorldPoint(pos);

            GameObject End = Instantiate(Drow, currPos, Quaternion.identity);
            EndRender = End.GetComponent<Renderer>();
            EndRender.sortingOrder = 10;

            pointList.Add(currPos);
            line.SetVertexCount(pointList.Count);
            line.SetPosition(pointList.Count - 1, pointList[pointList.Count - 1]);
        }
        else if (Input.GetMouseButton(0) && !PlayOver)
        {
            if (!Drag)
            {
                Drag = true;
            }
            pos = Input.mousePosition;
            pos.z = camDist;
            pos = Camera.main.ScreenToWorldPoint(pos);

            // One end marker is created on the first drag and then follows the pointer.
            if (LineEnd == null)
            {
                LineEnd = Instantiate(Drow, currPos, Quaternion.identity);
                EndRender = LineEnd.GetComponent<Renderer>();
                EndRender.sortingOrder = 10;
            }
            LineEnd.transform.position = pos;

            // A point is recorded only when the pointer is more than dotDist from the last
            // recorded point. With dotDist 0.1 and a 0.05 move, nothing is added and currPos stays
            // put, so small moves add up.
            if (Vector3.Distance(pos, currPos) > dotDist)
            {
                pointList.Add(pos);
                line.SetVertexCount(pointList.Count);
                line.SetPosition(pointList.Count - 1, pointList[pointList.Count - 1]);
                currPos = pos;
            }
        }
        else if (Input.GetMouseButtonUp(0) && pointList.Count > 2 && !PlayOver)
        {
            // Strokes of two points or fewer are ignored on release, with no verdict given, and
            // the timer keeps running.
            Win = true;

            bool SameDirection = true;
            float StartDistance = 0;
            float EndDistance = 0;


            // The stroke end nearer the target's first point is matched to it, so the line may be
            // drawn in either direction.
            if (Vector3.Distance(pointList[0], GameLine.pointList[0]) < Vector3.Distance(pointList[pointList.Count - 1], GameLine.pointList[0]))
            {
                SameDirection = true;
            }
            else
            {
                SameDirection = false;
            }

            if (SameDirection)
            {
                StartDistance = Vector3.Distance(pointList[0], GameLine.pointList[0]);
                EndDistance = Vector3.Distance(pointList[pointList.Count - 1], GameLine.pointList[GameLine.pointList.Count - 1]);
            }
            else
            {
                StartDistance = Vector3.Distance(pointList[0], GameLine.pointList[GameLine.pointList.Count - 1]);
                EndDistance = Vector3.Distance(pointList[pointList.Count - 1], GameLine.pointList[0]);
            }




            // Appends the last drag position as the final point, and the check below covers it
            // too.
            pointList.Add(pos);
            line.SetVertexCount(pointList.Count);
            line.SetPosition(pointList.Count - 1, pointList[pointList.Count - 1]);

            // Winning needs both ends within Hamesh and every stroke point within Hamesh of some
            // target point. smalDist starts at 1, which is at least Hamesh at every level, so a
            // point far from the whole line fails. With Hamesh 0.6, a point whose nearest target
            // point is 0.65 away loses.
            if (StartDistance <= Hamesh && EndDistance <= Hamesh)
            {
                for (int i = 0; i < pointList.Count; i++)
                {
                    float smalDist = 1f;
                    for (int j = 0; j < GameLine.pointList.Count; j++)
                    {
                        float sDist = Vector3.Distance(pointList[i], GameLine.pointList[j]);
                        if (sDist < smalDist)
                        {
                            smalDist = sDist;
                        }
                    }

                    if (smalDist >= Hamesh)
                    {
                        Win = false;
                    }
                }
            }
            else
            {
                Win = false;
            }

            if (SaveNewLine)
            {
                // A copy is stored, as the next press clears the stroke list.
                GameLine.pointList = new List<Vector3>(pointList);
            }
            else
            {
                GameOver();
            }
        }

    }


}
