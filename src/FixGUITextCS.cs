using UnityEngine;
using ArabicSupport;

public class FixGUITextCS : MonoBehaviour {
	public string text;
	public bool tashkeel = true;
	public bool hinduNumbers = true;

	// Use this for initialization
	void Start () {
		// Runs once at start; later changes to the text field are not shown unless this runs
		// again.
		gameObject.GetComponent<GUIText>().text = ArabicFixer.Fix(text, tashkeel, hinduNumbers);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
