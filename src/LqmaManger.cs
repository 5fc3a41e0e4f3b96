/*
 * Runs a day-or-night minigame. Start gathers every object tagged "Lqma", layers their sorting
 * order by height, randomizes their animation speeds, picks day or night at random and sets the
 * time limit by level. At night each click destroys a random tagged object, and clearing them
 * wins. By day a click in the lower 78% of the screen loses, while waiting out the timer wins.
 * GameOver runs once, updating MainManger's score or lives and scheduling the next game.
 */
using UnityEngine;

public class LqmaManger : MonoBehaviour
{
    public int Level;

    public bool Day;

    public GameObject DayWindow;
    public GameObject NightWindow;

    GameObject[] Lqmas;
    private bool Finsh;
    private float Max;
    private float Min;
    private float LayerDis;
    public bool PlayOver;

    public float ReqTime;
    private float SpendTime;
    bool Win;
    public RectTransform CountDown;

    MainManger MainManger;

    public GameObject LoseSlap;
    public Animator WinAnimGrp;
    public GameObject AllTheGame;

    public GameObject Athan;
    public GameObject AthanOld;

    // Use this for initialization
    void Start()
    {
        MainManger = GameObject.Find("MainManger").GetComponent<MainManger>();
        Level = MainManger.Level;
        Lqmas = GameObject.FindGameObjectsWithTag("Lqma");

        Max = 0;
        Min = 0;
        // Max and Min both start at 0, so Max ends at least 0 and Min at most 0.
        for (int i = 0; i < Lqmas.Length; i++)
        {
            if (Lqmas[i].transform.position.y > Max)
            {
                Max = Lqmas[i].transform.position.y;
            }
            else if (Lqmas[i].transform.position.y < Min)
            {
                Min =Lqmas[i].transform.position.y;
            }
        }

        LayerDis = (Max - Min) / 10f;
        for (int i = 0; i < Lqmas.Length; i++)
        {
            Animator S = Lqmas[i].GetComponentInChildren<Animator>();
            S.speed = Random.Range(0.4f, 1.4f);

            // The sorting order ends as the largest band j whose limit lies above the object, so
            // lower objects draw on top. With Max 4, Min -6 and LayerDis 1, y = -1.5 gets order 5.
            for (int j = 0; j < 10; j++)
            {
                if (Lqmas[i].transform.position.y < Max- LayerDis * j)
                {
                    Renderer R = Lqmas[i].GetComponentInChildren<Renderer>();
                    R.sortingOrder = j;
                }
            }
        }

        // The integer Random.Range returns 1 or 2, so day and night are equally likely.
        int RandDay = Random.Range(1, 3);
        if(RandDay == 1)
        {
            Day = true;
        }
        else
        {
            Day = false;
        }

        // By day the verdict starts as a win, reached by outlasting the timer. At night it starts
        // as a loss until every object is cleared.
        Win = Day;

        switch (Level)
        {
            case 1:
                ReqTime = 6;
                break;

            case 2:
                ReqTime = 5.2f;
                break;

            case 3:
                ReqTime = 5f;
                break;

            case 4:
                ReqTime = 4.5f;
                break;
            case 5:
                ReqTime = 4.2f;
                break;

            default:
                ReqTime = 4.1f;
                break;

        }

        DayWindow.SetActive(Day);
        NightWindow.SetActive(!Day);
 
    }

    void GameOver()
    {
        if (!PlayOver)
        {
            PlayOver = true;
            if (Win)
            {
                MainManger.TotalScore += 100 + MainManger.ScoreRand();
                // A night win plays the win animation after 0.3 s and moves on after 2 s. A day
                // win moves on after 0.5 s.
                if (!Day)
                {

                    MainManger.NextGameAfter(2f);
                    Invoke("WinAnimation", 0.3f); 
                }
                else
                {
                    MainManger.NextGameAfter(0.5f);
                }
            }
            else
            {
                MainManger.LoseAnim = true;
                MainManger.LoseInMiniGameName();
                MainManger.Lifes--;
                LoseSlap.SetActive(true);
                Fabric.EventManager.Instance.PostEvent("Fx/Slap");
                // A night loss stops the music, shows Athan and plays its sound, asks MainManger
                // to unmute after 2.2 s and moves on after 1.8 s.
                if (!Day)
                {
                    AthanOld.SetActive(false);
                    Athan.SetActive(true);
                    Fabric.EventManager.Instance.PostEvent("MuteMusic", Fabric.EventAction.StopSound);
                    MainManger.RemoteInvoke("UnMuteAfterAzan", 2.2f);
                    Fabric.EventManager.Instance.PostEvent("Fx/Azan");
                    MainManger.NextGameAfter(1.8f);

                }
                else
                {
                    MainManger.NextGameAfter(1f);
                }
            }
        }
        
    }

    void WinAnimation()
    {
        AllTheGame.SetActive(true);
        WinAnimGrp.gameObject.SetActive(true);
        WinAnimGrp.SetTrigger("LqmaWin");

    }

    // Update is called once per frame
    void Update()
    {

        if (!pauseManger.Paused)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0) && !Day && !PlayOver)
            {
                if (!Finsh)
                {
                    Fabric.EventManager.Instance.PostEvent("Fx/Pit");
                    // The tag is queried again on each click. If it found exactly one object, that
                    // last one is being destroyed and the night is won.
                    Lqmas = GameObject.FindGameObjectsWithTag("Lqma");
                    int DestroyLqmaIndex = Random.Range(0, Lqmas.Length);
                    Destroy(Lqmas[DestroyLqmaIndex]);

                    if (Lqmas.Length == 1)
                    {
                        Finsh = true;
                        Win = true;
                        GameOver();
                    }
                }
            }
            else if(Input.GetKeyDown(KeyCode.Mouse0) && Day && !PlayOver)
            {
                // The fraction of screen height from the bottom. A click at 900 px on a 1000 px
                // screen gives 0.9, which is safe, while 0.78 or below loses.
                float ClickPosYPercent = Input.mousePosition.y / Screen.height;
                if(ClickPosYPercent <= 0.78f)
                { 
                    Win = false;
                    GameOver();
                }
            }


            if (!PlayOver)
            {
                SpendTime += Time.deltaTime;
                CountDown.localScale = new Vector3(SpendTime / ReqTime, 1, 1);
                // When time runs out the game ends with the current Win value.
                if (CountDown.localScale.x >= 1f)
                {
                    GameOver();
                }
            }


        }


    }
}
