using UnityEngine;

/// <summary>
/// Game over screen; a watched rewarded video lets the run go on with 4 lives and its score.
/// </summary>
public class ScoreManger : MonoBehaviour
{
    public void RestartWith4Lifes()
    {
        MainManger MainManger = GameObject.Find("MainManger").GetComponent<MainManger>();
        MainManger.Lifes = 4;
        MainManger.NextGame();
    }
}
