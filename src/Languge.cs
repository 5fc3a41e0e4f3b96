/*
 * Shows this object's "Ar" child when the saved Ar key is 1, and its "Eng" child otherwise.
 */
using UnityEngine;

public class Languge : MonoBehaviour {
    GameObject Ar;
    GameObject Eng;
    // Use this for initialization
    void Awake () {
        Ar = gameObject.transform.Find("Ar").gameObject;
        Eng = gameObject.transform.Find("Eng").gameObject;

        if (SaveLoad.GetInt("Ar") == 1)
        {
            Ar.SetActive(true);
            Eng.SetActive(false);
        }
        else
        {
            Ar.SetActive(false);
            Eng.SetActive(true);
        }
    }

}
