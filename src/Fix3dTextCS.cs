using UnityEngine;
using ArabicSupport;

public class Fix3dTextCS : MonoBehaviour {
	public string text;
	public bool tashkeel = true;
	public bool hinduNumbers = true;

	// Use this for initialization
	void Start () {
		// The TextMesh text is set once here, so later changes to the text field have no effect
		// until the object starts again.
		gameObject.GetComponent<TextMesh>().text = ArabicFixer.Fix(text, tashkeel, hinduNumbers);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
