/*
 * Each frame copies the static strDisplay into this object's UI Text, so any code can show debug
 * text just by assigning it.
 */
using UnityEngine;

public class DebugInfo : MonoBehaviour {
    public static string strDisplay = string.Empty;
    private UnityEngine.UI.Text debugText;

    void Start () {
        debugText = GetComponent<UnityEngine.UI.Text>();
    }

    void Update () {
        debugText.text = strDisplay;
    }
}
