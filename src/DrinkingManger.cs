/*
 * Runs a timed drinking minigame plus two small UI helpers. DrinkingManger takes the level from
 * the MainManger object, shows Athan and plays the Fx/Azan sound after a random 3 to 6 s, and lets
 * taps toggle drinking, which fills a bar. Shortly after that, GameOver judges the round and
 * reports score or a lost life, and the next game, to MainManger. AutoHide hides its object a set
 * time after each enable, and ArabicFix rewrites a UI Text once at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoHide : MonoBehaviour {
    public float Timer;
	void OnEnable () {
        // Each enable schedules a fresh hide, Timer seconds later.
        Invoke("SetFalse", Timer);
	}

    void SetFalse()
    {
        gameObject.SetActive(false);
    }
}

public class ArabicFix : MonoBehaviour
{
    public static string Fix(string Txt)
    {
        return ArabicSupport.ArabicFixer.Fix(Txt, true, true);
    }

    void Start()
    {
        Text _text = gameObject.GetComponent<Text>();

        if (_text != null)
        {
            _text.text = Fix(_text.text);
        }
    }
  
}

public class DrinkingManger : MonoBehaviour {
    bool Drinking = false;
    bool Athn = false;
    public float Level;
    public GameObject OldAthan;
    public GameObject Athan;
    float AthanTime;
    float DringTime;
    public Animator DrinkAnimator;
    public bool PlayOver = false;
    public float ReqTime=0;
    float SpendTime = 0;
    bool Win = false;
    public RectTransform CountDown;

    MainManger MainManger;
    public GameObject Filler;
    public Image DrinkFill;

    Animator FillAnimator;

    bool SoundStoped;

    // Use this for initialization
    void Start () {
        MainManger = GameObject.Find("MainManger").GetComponent<MainManger>();
        Level = MainManger.Level;
        FillAnimator = Filler.GetComponent<Animator>();
        AthanTime = Random.Range(3f, 6f);
        // Adds to the inspector value: the call time, the judging delay and 2 s more. With Level 2
        // and AthanTime 4 that is 4 + 0.43 + 2 = 6.43.
        ReqTime += AthanTime + (0.18f + 1 / Level * 0.5f) + 2f;
        Invoke("Athaning",AthanTime);
        
	}

    void Athaning()
    {
        Athan.SetActive(true);
        OldAthan.SetActive(false);
        Fabric.EventManager.Instance.PostEvent("MuteMusic", Fabric.EventAction.StopSound);
        MainManger.RemoteInvoke("UnMuteAfterAzan",2.2f);
        Fabric.EventManager.Instance.PostEvent("Fx/Azan", Fabric.EventAction.PlaySound);
        Athn = true;
        // The round is judged 0.22 + 0.5/Level s after the call, e.g. 0.47 s at Level 2.
        Invoke("GameOver",0.22f+1/Level*0.5f);
    }

    void GameOver()
    {
        // Before the call Athn is false, so stopping early does nothing and drinking may resume.
        // Afterwards the first stop or the timed call ends the round, and only once.
        if (Athn && !PlayOver)
        {
            PlayOver = true;
            if (Drinking)
            {
                //Lose
                Fabric.EventManager.Instance.PostEvent("Fx/Spit", Fabric.EventAction.PlaySound);
                FillAnimator.SetBool("Lose", true);
                DrinkAnimator.SetBool("Lose", true);
                MainManger.LoseAnim = true;
                MainManger.LoseInMiniGameName();
                MainManger.Lifes--;
                MainManger.NextGameAfter(2.0f); 
            }
            else
            {
                // A win needs drinking time of at least 69% of the wait: 2.76 s when AthanTime is
                // 4.
                if (DringTime/AthanTime>=0.69f)
                {
                    MainManger.TotalScore += 100  + MainManger.ScoreRand();
                    MainManger.NextGameAfter(1.8f);
                }
                else
                {
                    FillAnimator.SetBool("Lose2", true);
                    DrinkAnimator.SetBool("Lose2", true);
                    MainManger.LoseAnim = true;
                    MainManger.Lifes--;
                    MainManger.LoseInMiniGameName();
                    MainManger.NextGameAfter(1.8f); 
                }
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (!pauseManger.Paused)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0)  && !PlayOver)
            {

                float YPos = Input.mousePosition.y / Screen.height;

                // Taps in the top 22% of the screen are ignored.
                if (YPos <= 0.78f)
                {
                    Drinking = !Drinking;
                    FillAnimator.SetBool("drink", Drinking);
                    DrinkAnimator.SetBool("drink", Drinking);

                    if (!Drinking && !PlayOver)
                    {
                        GameOver();
                    }
                    else if (Drinking && Athn)
                    {
                        
                    }
                }
            }
            if (Drinking && !PlayOver)
            {
                // The flag keeps start and stop sound events to one per change. It starts false,
                // so the first idle frame posts a stop.
                if (SoundStoped)
                {
                    SoundStoped = false;
                    Fabric.EventManager.Instance.PostEvent("Fx/Drink2", Fabric.EventAction.PlaySound);
                }
                DringTime += Time.deltaTime;
                // Starts at 0.3, so a 0.69 ratio already shows 0.99.
                DrinkFill.fillAmount = 0.3f + (DringTime / AthanTime);
            }
            else if(!SoundStoped)
            {
                SoundStoped = true;
                Fabric.EventManager.Instance.PostEvent("Fx/Drink2", Fabric.EventAction.StopSound);
            }

            if (!PlayOver)
            {
                SpendTime += Time.deltaTime;
                // Only draws the bar; reaching ReqTime does not end this round.
                CountDown.localScale = new Vector3(SpendTime / ReqTime, 1, 1);
            }
            else
            {
                DrinkFill.fillAmount -= 0.05f;
            }
        }
        
	}
}
