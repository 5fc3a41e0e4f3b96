using UnityEngine;

/// <summary>
/// Runs a play session across scenes: picks the mini-games in turn, keeps level, lives and score,
/// and switches between home and game music.
/// </summary>
public class MainManger : MonoBehaviour
{
    public int Level;
    public int Lifes;
    public int TotalScore;
    public bool LoseAnim;
    public bool HomeMusicOn;
    private string[] MiniGames = { "Drinking", "Fold", "Ftoor", "Line", "Lqma" };
    private string MiniGameName;
    private int GamesInLevel;

    void Awake()
    {
        // As with AdsManger, a second MainManger from scene Start loaded again removes itself.
        if (GameObject.Find("MainManger") != gameObject)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void NextGame()
    {
        // Called from Home, a new run starts; the level rises after every five games.
        if (HomeMusicOn)
        {
            Level = 1;
            Lifes = 4;
            TotalScore = 0;
            GamesInLevel = 0;
            SwitchMusic(false);
        }

        if (Lifes <= 0)
        {
            if (TotalScore > SaveLoad.GetInt("BestScore"))
            {
                SaveLoad.SetInt("BestScore", TotalScore);
            }
            AnalyticsService.AnalyticsScore2(TotalScore);
            levelShifter.LoadScene("Score");
            return;
        }

        if (GamesInLevel == 5)
        {
            Level++;
            GamesInLevel = 0;
        }
        GamesInLevel++;
        MiniGameName = MiniGames[Random.Range(0, MiniGames.Length)];
        levelShifter.LoadScene(MiniGameName);
    }

    public void NextGameAfter(float t)
    {
        Invoke("NextGame", t);
    }

    public int ScoreRand()
    {
        return Random.Range(0, 21);
    }

    public void LoseInMiniGameName()
    {
        AnalyticsService.LogEvent("Lose in " + MiniGameName);
    }

    public void RemoteInvoke(string Method, float t)
    {
        Invoke(Method, t);
    }

    void UnMuteAfterAzan()
    {
        if (SaveLoad.GetInt("MusicLevel") != 0)
        {
            Fabric.EventManager.Instance.PostEvent("UnMuteMusic");
        }
    }

    public void SwitchMusic(bool Home)
    {
        HomeMusicOn = Home;
        Fabric.EventManager.Instance.PostEvent(Home ? "Music/Game" : "Music/Home", Fabric.EventAction.StopSound);
        Fabric.EventManager.Instance.PostEvent(Home ? "Music/Home" : "Music/Game", Fabric.EventAction.PlaySound);
    }
}
