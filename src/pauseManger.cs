using UnityEngine;

/// <summary>
/// Pause button of a mini-game: while Paused, the mini-games skip their updates and time stands
/// still.
/// </summary>
public class pauseManger : MonoBehaviour
{
    public static bool Paused;

    void Awake()
    {
        Paused = false;
    }

    public void PauseGame()
    {
        Paused = !Paused;
        Time.timeScale = Paused ? 0f : 1f;
    }
}
