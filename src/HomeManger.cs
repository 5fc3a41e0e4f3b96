/*
 * Runs the home screen. Awake finds the scene's MainManger and AdsManger, restarts home music if
 * it is off, sets the mute icons and language marks from saved settings, decides whether the promo
 * panel or its reopen button shows, mirrors the dialog buttons for the Arabic layout and hides the
 * banner. The public methods are UI callbacks that toggle saved music, effects and language, open
 * links and reset progress, all through SaveLoad keys that other scenes read too. A language
 * change or a reset reloads the Home scene, so Awake runs again with the new values.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class HomeManger : MonoBehaviour
{
    /// <summary>
    /// Found by GameObject name in Awake rather than assigned in the inspector, so every later call
    /// needs an object named MainManger in the scene.
    /// </summary>
    private MainManger MainManger;
    public Text PopTxtReqPointAr;
    public Text PopTxtReqPointEng;
    /// <summary>
    /// Token that NewPop replaces in both popup texts. Replace edits the label text itself, so
    /// after the first call the token is gone and a later call changes nothing.
    /// </summary>
    private string replacer = "*";
    public GameObject PopReqPoint;
    public Text ReqScoreTxt;
    public Image MuteMusicIcon;
    public Image MuteFxIcon;
    public Sprite Music1;
    public Sprite Music2;
    public Sprite Fx1;
    public Sprite Fx2;
    public GameObject ArStrock;
    public GameObject EngStrock;
    public GameObject[] Buttons;
    public GameObject Best;
    public GameObject ExitPanel;
    public GameObject ResetPanel;
    public RectTransform NoButton;
    public RectTransform YesButton;
    public RectTransform ReNoButton;
    public RectTransform ReYesButton;
    public GameObject NoAdsButton;
    public RectTransform HomeButtons;
    private AdsManger AdsManger;
    public Animator NewGamePanel;
    public GameObject NewGameBtn;
    /// <summary>
    /// Static, so it keeps its value when the Home scene reloads during a run: the promo panel
    /// opens by itself on the first visit only, and later visits show just its button.
    /// </summary>
    public static bool MonsterAdShowed = false;

    // Use this for initialization
    void Awake()
    {

        AdsManger = FindObjectOfType<AdsManger>();
        // Restores normal time so the home screen animates even if an earlier scene changed the
        // time scale.
        Time.timeScale = 1.0f;

        MainManger = GameObject.Find("MainManger").GetComponent<MainManger>();

        if (!MainManger.HomeMusicOn)
        {
            MainManger.SwitchMusic(true);
        }

        ChickSounds();

        // Once OpenNewGame has stored this flag, neither branch runs, and the panel and button
        // keep the state they have in the scene.
        if (!SaveLoad.GetBool("NewGameOpened"))
        {
            if (!MonsterAdShowed)
            {
                MonsterAdShowed = true;
                NewGamePanel.gameObject.SetActive(true);
                NewGameBtn.SetActive(false);
            }
            else
            {
                NewGamePanel.gameObject.SetActive(false);
                NewGameBtn.SetActive(true);
            }
        }

        if(SaveLoad.GetInt("Ar") == 1)
        {
            // Arabic layout: negating x mirrors each dialog button across its parent's centre, so
            // x = 120 becomes -120. Awake runs once per scene load, so the flip is not applied
            // twice.
            NoButton.localPosition = new Vector3(-NoButton.localPosition.x, NoButton.localPosition.y);
            YesButton.localPosition = new Vector3(-YesButton.localPosition.x, YesButton.localPosition.y);
            ReNoButton.localPosition = new Vector3(-ReNoButton.localPosition.x, ReNoButton.localPosition.y);
            ReYesButton.localPosition = new Vector3(-ReYesButton.localPosition.x, ReYesButton.localPosition.y);
        }


        // -1 is treated as unset. Storing 0 gives later reads a real best score.
        if (SaveLoad.GetInt("BestScore") == -1)
        {
            SaveLoad.SetInt("BestScore", 0);
        }

        AdsManger.hideBanner();
    }

    /// <summary>
    /// Lets other objects schedule a method of this component by name after t seconds.
    /// </summary>
    public void RemoteInvok(string Method, float t)
    {
        Invoke(Method, t);
    }

    // Update is called once per frame
    void Update()
    {
        // The Escape key, which Unity also raises for the Android back button, opens the exit
        // dialog or closes it if it is already open.
        if (Input.GetKeyDown("escape"))
        {
            ExitPanel.SetActive(!ExitPanel.activeSelf);
        }

    }

    public void ShowAd()
    {

        // A bought no-ads flag skips the ad entirely. AdsCount is reset only when a cached
        // interstitial is actually shown.
        if (SaveLoad.GetInt("No_Ads") == 1)
        {
            return;
        }
        if (AdsManger.isIntCached)
        {
            SaveLoad.SetInt("AdsCount", 0);
            AdsManger.showInterstitial();
        }
    }

    /// <summary>
    /// A level of 1 or more shows the "on" sprite, 0 shows the "off" sprite, and -1 (unset) leaves
    /// the icon as it is in the scene. Only an on music level posts an event here; nothing is
    /// muted.
    /// </summary>
    private void ChickSounds()
    {
        if (SaveLoad.GetInt("MusicLevel") != -1)
        {
            int MusicLevel = SaveLoad.GetInt("MusicLevel");
            if (MusicLevel >= 1)
            {
                MuteMusicIcon.overrideSprite = Music1;
                Fabric.EventManager.Instance.PostEvent("UnMuteMusic");
            }
            else
            {
                MuteMusicIcon.overrideSprite = Music2;
            }
        }

        if (SaveLoad.GetInt("FxLevel") != -1)
        {
            int FxLevel = SaveLoad.GetInt("FxLevel");
            if (FxLevel >= 1)
            {
                MuteFxIcon.overrideSprite = Fx1;
            }
            else
            {
                MuteFxIcon.overrideSprite = Fx2;
            }
        }


        if (SaveLoad.GetInt("Ar") != 1)
        {
            ArStrock.SetActive(false);
            EngStrock.SetActive(true);
        }
        else
        {
            ArStrock.SetActive(true);
            EngStrock.SetActive(false);
        }
    }

    private void NewPop()
    {
        // The popup root is three parents above the Arabic text, so the scene hierarchy must keep
        // that depth.
        PopTxtReqPointAr.transform.parent.parent.parent.gameObject.SetActive(true);
        string P = UnlockSystem.ToUnlockNew.ToString();
        PopTxtReqPointAr.text = PopTxtReqPointAr.text.Replace(replacer, P);
        PopTxtReqPointEng.text = PopTxtReqPointEng.text.Replace(replacer, P);
    }

    public void PLateNewPop(int Poits)
    {
        PopReqPoint.SetActive(true);
        ReqScoreTxt.text = Poits.ToString();
    }

    public void Play()
    {
        Time.timeScale = 1f;
        MainManger.NextGame();
    }

    /// <summary>
    /// Music level cycles 1 → 0 and 0 → 1, while unset (-1) becomes 0, so the first press from the
    /// default mutes. Any other stored value is left as it is, and the icon then follows the ≥ 1
    /// rule.
    /// </summary>
    public void MuteMusic()
    {
        print("mute " + SaveLoad.GetInt("MusicLevel"));
        if (SaveLoad.GetInt("MusicLevel") != -1)
        {
            print("mute 2");
            if (SaveLoad.GetInt("MusicLevel") == 1)
            {
                SaveLoad.SetInt("MusicLevel", 0);
            }
            else if (SaveLoad.GetInt("MusicLevel") == 0)
            {
                SaveLoad.SetInt("MusicLevel", 1);
            }

        }
        else
        {
            SaveLoad.SetInt("MusicLevel", 0);
        }

        print("mute " + SaveLoad.GetInt("MusicLevel"));

        int MusicLevel = SaveLoad.GetInt("MusicLevel");
        if (MusicLevel >= 1)
        {
            MuteMusicIcon.overrideSprite = Music1;
            Fabric.EventManager.Instance.PostEvent("UnMuteMusic");
        }
        else
        {
            MuteMusicIcon.overrideSprite = Music2;
            Fabric.EventManager.Instance.PostEvent("MuteMusic", Fabric.EventAction.StopSound);
        }

    }


    public void Exit()
    {
        Application.Quit();
    }

    public void MuteFx()
    {
        // As with music, an unset (-1) effect level counts as on: the first press sets 0 (muted).
        if (SaveLoad.GetInt("FxLevel") == 1 || SaveLoad.GetInt("FxLevel") == -1)
        {
            SaveLoad.SetInt("FxLevel", 0);
        }
        else if (SaveLoad.GetInt("FxLevel") == 0)
        {
            SaveLoad.SetInt("FxLevel", 1);
        }

        int FxLevel = SaveLoad.GetInt("FxLevel");
        if (FxLevel >= 1)
        {
            MuteFxIcon.overrideSprite = Fx1;
            Fabric.EventManager.Instance.PostEvent("UnMuteFx");
        }
        else
        {
            MuteFxIcon.overrideSprite = Fx2;
            Fabric.EventManager.Instance.PostEvent("MuteFx", Fabric.EventAction.StopSound);
        }

    }

    /// <summary>
    /// The flag is stored before the link opens, so later home visits skip the promo even if the
    /// app is left here.
    /// </summary>
    public void OpenNewGame()
    {
        AnalyticsService.LogEvent("Open Monsters Link");
        SaveLoad.SetBool("NewGameOpened", true);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.monsters");
        NewGamePanel.gameObject.SetActive(false);
        NewGameBtn.SetActive(false);

    }
    /// <summary>
    /// The panel's object is hidden 0.5 s after the Close trigger so the close animation can play.
    /// The button stays visible to reopen the panel.
    /// </summary>
    public void CloseNewGamePanel()
    {
        NewGamePanel.SetTrigger("Close");
        NewGameBtn.SetActive(true);
        Invoke("CloseNewGamePanelObj", 0.5f);
    }
    private void CloseNewGamePanelObj()
    {
        NewGamePanel.gameObject.SetActive(false);
    }


    /// <summary>
    /// Does nothing when the requested language is already saved. The marks are set from the
    /// previously saved value. The new value is then stored and Home reloads, and ChickSounds sets
    /// the marks again from it.
    /// </summary>
    public void LangugeChanger(int Ar)
    {
        if (SaveLoad.GetInt("Ar") != Ar)
        {
            if (SaveLoad.GetInt("Ar") != 1)
            {
                ArStrock.SetActive(false);
                EngStrock.SetActive(true);
                AnalyticsService.LogEvent("Change to Ar");
            }
            else
            {
                ArStrock.SetActive(true);
                EngStrock.SetActive(false);
                AnalyticsService.LogEvent("Change to Eng");
            }


            SaveLoad.SetInt("Ar", Ar);
            levelShifter.LoadScene("Home");



        }
    }
    /// <summary>
    /// Works in two steps: the first call only shows the confirm panel, and a call made while it is
    /// open wipes the save data.
    /// </summary>
    public void DeleteAll()
    {
        if (ResetPanel.activeSelf)
        {
            AnalyticsService.LogEvent("DeleteAll Data");
            // Language, music, effects and the no-ads purchase are read before the wipe and
            // written back after it, so only progress such as the best score is cleared.
            int No_Ads = SaveLoad.GetInt("No_Ads");
            int MusicLevel = SaveLoad.GetInt("MusicLevel");
            int FxLevel = SaveLoad.GetInt("FxLevel");
            int Ar = SaveLoad.GetInt("Ar");


            SaveLoad.DeleteAll();
            SaveLoad.SetInt("Ar", Ar);
            SaveLoad.SetInt("MusicLevel", MusicLevel);
            SaveLoad.SetInt("FxLevel", FxLevel);
            SaveLoad.SetInt("No_Ads", No_Ads);
            // The Home reload is delayed 0.2 s rather than done at once.
            Invoke("LoadHomeAfter", 0.2f);
        }
        else
        {
            ResetPanel.SetActive(true);
        }
    }

    public void LoadHomeAfter()
    {
        levelShifter.LoadScene("Home");
    }

    public void ShareScreenShot()
    {
        Application.OpenURL("http://twitter.com/home?status=" + Uri.EscapeUriString("https://play.google.com/store/apps/details?id=com.twitter.android"));
    }

    /// <summary>
    /// Grabs the screen into a texture, builds a score message in the saved language, then turns
    /// Best off and every entry in Buttons on.
    /// </summary>
    private void ShareScreenShot2()
    {
        Texture2D screenImage = new Texture2D(Screen.width, Screen.height);
        screenImage.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
        screenImage.Apply();

        String Msg = string.Empty;
        if (SaveLoad.GetInt("Ar") == 1)
        {
            Msg = "حصلت على " + SaveLoad.GetInt("BestScore") + " في #تحديات_رمضان\n #Ramadan \n #رمضان  ";
        }
        else
        {
            Msg = "I've Scored " + SaveLoad.GetInt("BestScore") + " in #RamadanChallenges \n #Ramadan \n #رمضان  ";

        }
        print(Msg);

        Best.SetActive(false);
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].SetActive(true);
        }

    }
}
