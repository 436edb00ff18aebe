using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a Text component on the same object; the label is rewritten every frame.
/// </summary>
public class ScreenSize : MonoBehaviour {
	private Text screenSizeText;

	// Use this for initialization
	void Start () {
		screenSizeText = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		int w = Screen.width;
		int h = Screen.height;
		screenSizeText.text = "w" + w.ToString() + "  h" + h.ToString();
	}
}
