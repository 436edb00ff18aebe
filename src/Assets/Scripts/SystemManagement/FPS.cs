/*
 * Shows the frame rate of the last frame in this object's UI Text every frame, and offers a static
 * helper that turns on vsync and sets a 60 FPS target.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
    private UnityEngine.UI.Text fpsText;

    void Start () {
        fpsText = GetComponent<UnityEngine.UI.Text>();
    }

    void Update () {
        int fps = (int)(1f / Time.deltaTime);
        fpsText.text = "FPS:" + fps.ToString();
    }
    static public void SetFrameRate() {
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 60;
    }
}
