/*
 * Drives a full-screen white fade through the RawImage on the object named PanelFade, keeping its
 * state in statics so any code can start or query a fade. SetFadeIn or SetFadeOut arms a
 * half-second timer. Update counts that timer down and lerps the image colour between transparent
 * white and opaque white. IsEndFadeOut is true only for the frame in which a fade-out finishes.
 */
using UnityEngine;

public class Fade : MonoBehaviour {

    enum eState{
        NONE,
        IN,
        OUT,
    };

    private const float FADE_TIME =0.5f;
    
    private UnityEngine.UI.RawImage m_image;
    private Texture2D m_tex;
    
    private static float m_timer;
    private static float m_timerMax = 1.0f;
    private static eState m_state;
    private static bool m_isEndFadeOut;
    
    static public bool IsEndFadeOut()
    {
        return m_isEndFadeOut;
    }

    void Start () {
        m_tex = new Texture2D(1920, 1080, TextureFormat.ARGB32, false);
        m_tex.Apply();
        m_image = GameObject.Find("PanelFade").GetComponent<UnityEngine.UI.RawImage>();
        m_state = eState.NONE;
        m_isEndFadeOut = false;
    }

    void Update () {
        // Reset every frame, so the end flag is seen only by code that checks it between this
        // Update and the next one.
        m_isEndFadeOut = false;
        eState old = m_state;
        if (m_state != eState.NONE){
            m_timer -= Time.deltaTime;
            if (m_timer <= 0.0f){
                m_timer = 0.0f;
                m_state = eState.NONE;
            }
            // r runs from 1 to 0 over the fade, and a fade-out inverts it. With 0.2 s left of 0.5,
            // a fade-in is 0.4 opaque and a fade-out is 0.6.
            float r = m_timer / m_timerMax;
            if (old == eState.OUT){
                r = 1.0f - r;
            }
            Color col = Color.Lerp(new Color(1, 1, 1, 0), Color.white, r);
            m_image.color = col;
        }
        if (m_state==eState.NONE && old == eState.OUT){
            m_isEndFadeOut = true;
        }
    }
    static public bool IsWorking(){
        return (!(m_state == eState.NONE));
    }
    static public bool IsFadeOut()
    {
        return (m_state == eState.OUT);
    }
    static public bool IsFadeIn()
    {
        return (m_state == eState.IN);
    }
    /// <summary>
    /// Zeroing the timer makes the next Update finish at the end colour; for a fade-out it still
    /// raises IsEndFadeOut.
    /// </summary>
    static public void SetEnd(){
        if (m_state != eState.NONE){
            m_timer = 0.0f;
        }
    }
    static public void SetFadeOut(){
        m_state = eState.OUT;
        m_timerMax = FADE_TIME;
        m_timer = FADE_TIME;
    }
    static public void SetFadeIn(){
        m_state = eState.IN;
        m_timerMax = FADE_TIME;
        m_timer = FADE_TIME;
    }
}
