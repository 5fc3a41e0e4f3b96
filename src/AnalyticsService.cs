/*
 * Static helpers that send Unity Analytics custom events, either bare or with one named int or
 * float parameter; the component itself holds no state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
public class AnalyticsService : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }
    public static void LogEvent(string NameEvent)
    {
        print("Log: " + NameEvent);
        Analytics.CustomEvent(NameEvent);
    }
    public static void LogEvent(string NameEvent, string variable, int value)
    {
        Analytics.CustomEvent(NameEvent, new Dictionary<string, object>
            {
            { variable , value },
                });
    }
    public static void LogEvent(string NameEvent, string variable, float value)
    {
        Analytics.CustomEvent(NameEvent, new Dictionary<string, object>
            {
            { variable , value },
                });
    }
    public static void AnalyticsScore2(int score)
    {
        // The int overload is chosen, sending the score under an event and a parameter both named
        // Score.
        LogEvent("Score", "Score", score);
    }
}
