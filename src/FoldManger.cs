/*
 * Runs a timed folding minigame. Start picks the active level layout and its time limit from
 * MainManger's level, and collects the SmposkFolding component of every object tagged smposk.
 * Update fills a countdown bar and ends the round on timeout, or on a mouse release once every
 * piece reports Finsh. GameOver judges the round once, reports score or a lost life to MainManger,
 * and schedules WinAnimation to replace the game with the result animation.
 */
using UnityEngine;

public class FoldManger : MonoBehaviour {
    SmposkFolding[] Smposks;
    public int Level;
    public GameObject Level1;
    public GameObject Level2;
    public GameObject Level3;
    public float ReqTime;
    float SpendTime=0;
    public bool PlayOver=false;
    public bool Win = false;
    public RectTransform CountDown;
    MainManger MainManger;
    public Animator LoseAnimGrp;
    public GameObject AllTheGame;
	// Use this for initialization
	void Start () {
        MainManger = GameObject.Find("MainManger").GetComponent<MainManger>();
        Level = MainManger.Level;

        // Levels 4 and above reuse the Level3 layout with their own limits: 3.1, 3.6 and 4.1 s for
        // levels 1 to 3, then 3.7 s for level 4 and 3.6 s otherwise.
        if (Level == 1)
        {
            Level1.SetActive(true);
            Level2.SetActive(false);
            Level3.SetActive(false);
            ReqTime = 3.1f;
        }
        else if(Level == 2)
        {
            Level1.SetActive(false);
            Level2.SetActive(true);
            Level3.SetActive(false);
            ReqTime = 3.6f;
        }
        else if (Level == 3)
        {
            Level1.SetActive(false);
            Level2.SetActive(false);
            Level3.SetActive(true);
            ReqTime = 4.1f;
        }
        else if (Level == 4)
        {
            Level1.SetActive(false);
            Level2.SetActive(false);
            Level3.SetActive(true);
            ReqTime = 3.7f;
        }
        else
        {
            Level1.SetActive(false);
            Level2.SetActive(false);
            Level3.SetActive(true);
            ReqTime = 3.6f;
        }
        // Pieces are gathered only once, here, so pieces tagged later are not counted. If none are
        // found, the first mouse release wins.
        GameObject[] SmposksObj = GameObject.FindGameObjectsWithTag("smposk");
        Smposks = new SmposkFolding[SmposksObj.Length];
        for (int i = 0;i< SmposksObj.Length;i++)
        {
            Smposks[i] = SmposksObj[i].GetComponent<SmposkFolding>();
        }
    }

    // Update is called once per frame
    void Update () {
        if (!pauseManger.Paused)
        {
            if (!PlayOver)
            {
                SpendTime += Time.deltaTime;
                CountDown.localScale = new Vector3(SpendTime / ReqTime, 1, 1);
                if (CountDown.localScale.x >= 1)
                {
                    GameOver();
                }
            }

            
            // Completion is checked only on a mouse release, not every frame.
            if (Input.GetKeyUp(KeyCode.Mouse0) && !PlayOver)
            {
                bool Done = true;
                for(int i = 0;i<Smposks.Length;i++)
                {
                    if (!Smposks[i].Finsh)
                    {
                        Done = false;
                    }
                }

                if (Done)
                {
                    GameOver();
                }
            }
        }
	}

    public void GameOver()
    {
        if (!PlayOver)
        {
            PlayOver = true;
            // Completion is recomputed, so a timeout with every piece finished still wins.
            bool Done = true;
            for (int i = 0; i < Smposks.Length; i++)
            {
                if (!Smposks[i].Finsh)
                {
                    Done = false;
                }
            }

            if (Done)
            {
                Win = true;
                MainManger.TotalScore += 100 + MainManger.ScoreRand();
                MainManger.NextGameAfter(2.7f);
                // The win shows its animation after 1 s and the loss after 0.8 s; both hand over
                // to the next game at 2.7 s.
                Invoke("WinAnimation", 1f);
                
            }
            else 
            {
                Win = false;
                MainManger.LoseAnim = true;
                MainManger.Lifes--;
                MainManger.LoseInMiniGameName();
                MainManger.NextGameAfter(2.7f);
                Invoke("WinAnimation", 0.8f);
            }
        }
        
    }

    /// <summary>
    /// Shared by both outcomes: Win chooses the trigger, and only the win plays a sound.
    /// </summary>
    void WinAnimation()
    {
        AllTheGame.SetActive(false);
        LoseAnimGrp.gameObject.SetActive(true); 
        if (Win)
        {
            LoseAnimGrp.SetTrigger("FoldWin");
            Fabric.EventManager.Instance.PostEvent("Fx/VemtoMmm", Fabric.EventAction.PlaySound);
        }
        else
        {
            LoseAnimGrp.SetTrigger("FoldLose");
        }
       
    }
}
