/*
 * Spins the RawImage on the PanelLoading object while it is enabled; Begin and End switch it on
 * and off.
 */
using UnityEngine;

public class LoadingIcon : MonoBehaviour {
    private UnityEngine.UI.RawImage m_icon;
    public void Begin(){
        m_icon.enabled = true;
    }
    public void End()
    {
        m_icon.enabled = false;
    }
    void Start () {
        m_icon = GameObject.Find("PanelLoading").GetComponent<UnityEngine.UI.RawImage>();
    }

    void Update () {
        if (m_icon.enabled){
            // Turns 30 degrees each frame, so the spin speed follows the frame rate.
            m_icon.transform.Rotate(0.0f, 0.0f, -30.0f);
        }
    }
}
