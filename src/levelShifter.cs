using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads LevelName after LoadAfter seconds; zero or negative disables the automatic load.
/// </summary>
public class levelShifter : MonoBehaviour {

    public string LevelName;
    public float LoadAfter;

    // Use this for initialization
    void Start () {
        if (LoadAfter > 0)
        {
            Invoke("Load", LoadAfter);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public static void LoadScene(string Level)
    {
        SceneManager.LoadScene(Level);
    }

    void Load()
    {
        SceneManager.LoadScene(LevelName);
    }
}
