/*
 * Runs a timed feeding minigame in which a server walks back and forth and each tap drops food at
 * its x position. Start caches the diners' positions and sets the time limit and walking speed
 * from MainManger's level. Update moves the server, spends one of three tries per tap and marks
 * every diner within range as happy by turning on its Happy child. GameOver runs on timeout or
 * when the tries run out. It reads those Happy children to count fed diners, frames one diner with
 * the camera and reports the result to MainManger.
 */
using UnityEngine;
using UnityEngine.UI;

public class FtoorManger : MonoBehaviour
{

    public int Level;
    public GameObject[] EatOpj;
    public Vector3[] EatPos;
    public GameObject Splyer;
    Animator SplyerAnim;
    public Transform[] Poses;
    Vector3 Dir;
    public float Speed;public float Accelerate;
    public GameObject FoodPre;
    MainManger MainManger;
    public float ReqTime;
    float SpendTime;
    public RectTransform CountDown;
    
    public bool PlayOver = false;

    bool Win = true;
    int Try = 3;
    bool MovingRight = true;
    void Start()
    {
        SplyerAnim = Splyer.GetComponentInChildren<Animator>();
        MainManger = GameObject.Find("MainManger").GetComponent<MainManger>();
        Level = MainManger.Level;
        // Positions are copied only here, so feeding is judged against where the diners stood at
        // start.
        EatPos = new Vector3[EatOpj.Length];
        for(int i = 0;i<EatPos.Length;i++)
        {
            EatPos[i] = EatOpj[i].transform.position;
        }

        // Higher levels give less time and a faster server; e.g. level 3 allows 8 s at speed 10.
        // Levels above 5 keep 6 s and use speed 14.
        if(Level == 1)
        {
            ReqTime = 10f;
            Speed = 7;
        }
        else if (Level == 2)
        {
            ReqTime = 9;
            Speed = 8.5f;
        }
        else if (Level == 3)
        {
            ReqTime = 8f;
            Speed = 10f;
        }
        else if (Level == 4)
        {
            ReqTime = 7f;
            Speed = 11.5f;
        }
        else if (Level == 5)
        {
            ReqTime = 6f;
            Speed = 13f;
        }
        else
        {
            ReqTime = 6f;
            Speed = 14f;
        }

        Redirect(Poses[1].position);
    }

    /// <summary>
    /// Dir points from the target to the server. The y part is cleared after normalizing, so the
    /// length can fall below 1.
    /// </summary>
    void Redirect(Vector3 To)
    {
        Dir = Splyer.transform.position - To;
        Dir = Dir.normalized;
        Dir.y = 0;
    }
    // Update is called once per frame
    void Update()
    {
        if (!pauseManger.Paused && !PlayOver)
        {
            SpendTime += Time.deltaTime;
            CountDown.localScale = new Vector3(SpendTime / ReqTime, 1, 1);
            float SpeedFactor = 1f;
            // Ramps the speed up over the first 0.7 s: at 0.35 s the server moves at half speed.
            if (SpendTime < 0.7f)
            {
                SpeedFactor = SpendTime / 0.7f;
            }
            if (CountDown.localScale.x >= 1)
            {
                GameOver();
            }

            

            if(MovingRight )
            {
                Splyer.transform.Translate(Vector3.right * SpeedFactor * Speed *Time.deltaTime);
            }
            else
            {
                Splyer.transform.Translate(-Vector3.right * SpeedFactor * Speed * Time.deltaTime);
            }
            // The direction flips only once x passes ±7, so the server can overshoot by one
            // frame's step before turning.
            if(Splyer.transform.position.x >7)
            {
                MovingRight = false;
            }

            if (Splyer.transform.position.x < -7)
            {
                MovingRight = true;
            }


            // Taps in the top 22% of the screen neither spend a try nor drop food.
            if (Input.GetMouseButtonDown(0))
            {
                float YPos = Input.mousePosition.y / Screen.height;

                if (YPos <= 0.78f)
                {
                    Try--;

                    Vector3 StartPos = Splyer.transform.position;
                    // Food spawns at this fixed height, under the server's current x.
                    StartPos.y = -1.16f;
                    GameObject Food = Instantiate(FoodPre, StartPos, Quaternion.identity);
                    SplyerAnim.SetTrigger("Skp");
                    bool Fed = false;

                    for (int i = 0; i < EatPos.Length; i++)
                    {

                        // Dis is reset for each diner, so every diner is tested on its own against
                        // the 0.8 horizontal range; the miss sound plays once, when no diner is fed.
                        float Dis = 5f;
                        float Dis2 = Mathf.Abs(Food.transform.position.x - EatPos[i].x);
                        if (Dis2 < Dis)
                        {
                            Dis = Dis2;
                        }

                        // One drop can feed several diners if they stand within 0.8 of it. Feeding
                        // a diner that is already happy adds nothing to the count.
                        if (Dis < 0.8f)
                        {
                            Animator EatAnimator = EatOpj[i].GetComponent<Animator>();
                            EatAnimator.SetTrigger("Happy");
                            EatOpj[i].transform.Find("Happy").gameObject.SetActive(true);
                            Fabric.EventManager.Instance.PostEvent("Fx/Mmm", Fabric.EventAction.PlaySound);
                            Fed = true;
                        }
                    }

                    if (!Fed)
                    {
                        Fabric.EventManager.Instance.PostEvent("Fx/SbWrong", Fabric.EventAction.PlaySound);
                    }



                    // With three tries, the round ends on the third tap even if time remains.
                    if (Try <= 0)
                    {
                        GameOver();
                    }
                }
            }

        }
    }

    void GameOver()
    {
        if (!PlayOver)
        {
            
            Invoke("DeActiiveSplayer", 0.2f);
            bool DinerFramed = false;

            int HappyCount = 0;
            for (int i = 0; i < EatOpj.Length; i++)
            {
                // A diner counts as fed only if its Happy child is active. Each unfed diner gets a
                // Sad trigger and its own sad sound.
                if (EatOpj[i].transform.Find("Happy").gameObject.activeSelf)
                {
                    HappyCount++;
                }
                else
                {
                    if (!DinerFramed)
                    {
                        Vector3 CamP = new Vector3(0, 2.5f, -10);
                        CamP.x = EatOpj[i].transform.position.x;
                        // Multiplying by 1.3/5 zooms in on the first unfed diner. It only runs
                        // once because of DinerFramed, and the camera is not restored here.
                        Camera.main.orthographicSize = Camera.main.orthographicSize * 1.3f / 5f;
                        Camera.main.transform.position = CamP;
                        DinerFramed = true;
                    }
                    Animator EatAnimator = EatOpj[i].GetComponent<Animator>();
                    EatAnimator.SetTrigger("Sad");
                    Fabric.EventManager.Instance.PostEvent("Fx/Sad", Fabric.EventAction.PlaySound);
                }
            }

            // Three fed diners win no matter how many diners exist; e.g. 3 of 4 fed wins, and the
            // camera already frames the unfed one.
            if (HappyCount >= 3)
            {
                int HappyIndex = UnityEngine.Random.Range(0, EatOpj.Length);
                // This is reached only when every diner was fed, so a random diner is framed and
                // made happy again instead.
                if (!DinerFramed)
                {
                    Animator EatAnimator = EatOpj[HappyIndex].GetComponent<Animator>();
                    EatAnimator.SetTrigger("Happy");
                    Vector3 CamP = new Vector3(0, 2.5f, -10);
                    CamP.x = EatOpj[HappyIndex].transform.position.x;
                    // Applies the same zoom as for an unfed diner, only when nothing else was
                    // framed.
                    Camera.main.orthographicSize = Camera.main.orthographicSize * 1.3f / 5f;
                    Camera.main.transform.position = CamP;
                    DinerFramed = true;
                }

                Win = true;
            }
            else
            {
                Win = false;
            }

            if (Win)
            {
                MainManger.TotalScore += 100 + MainManger.ScoreRand();
                MainManger.NextGameAfter(1.10f);
                print("win");
            }
            else
            {
                MainManger.LoseAnim = true;
                MainManger.Lifes--;
                MainManger.LoseInMiniGameName();
                MainManger.NextGameAfter(1.10f);
                print("Lose");
            }
            // From the next frame on, Update no longer moves the server or reads taps.
            PlayOver = true;
        }
        
    }

    void DeActiiveSplayer()
    {
        Splyer.SetActive(false);
    }
}
