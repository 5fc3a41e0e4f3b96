using UnityEngine;

/// <summary>
/// Saved settings and scores over PlayerPrefs; an int never saved reads as -1, a bool as false.
/// </summary>
public static class SaveLoad
{
    public static int GetInt(string Key)
    {
        return PlayerPrefs.GetInt(Key, -1);
    }

    public static void SetInt(string Key, int Value)
    {
        PlayerPrefs.SetInt(Key, Value);
    }

    public static bool GetBool(string Key)
    {
        return PlayerPrefs.GetInt(Key, 0) == 1;
    }

    public static void SetBool(string Key, bool Value)
    {
        PlayerPrefs.SetInt(Key, Value ? 1 : 0);
    }

    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }
}
