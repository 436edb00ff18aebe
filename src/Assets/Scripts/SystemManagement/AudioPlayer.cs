/*
 * Looks up named scene objects in Awake, caches the AudioSource found under each in static fields,
 * and exposes static methods that play or stop those sources from anywhere. Clips for the title
 * BGM and four sound effects are loaded from Resources through FilePath.Convert using the current
 * title name. The menu BGM, picture and screen sources keep whatever clip they already carry. The
 * statics stay null until an Awake runs in a scene that has those objects, so callers must wait
 * for that.
 */
using UnityEngine;

public class AudioPlayer:MonoBehaviour
{
   
    /// <summary>
    /// Shared by all instances: a later Awake that finds an object overwrites its field, and one
    /// that does not find it leaves the old value in place.
    /// </summary>
    private static AudioSource      m_audioBGM;
    private static AudioSource      m_audioBGMMenu;
    private static AudioSource      m_audioDecide;
    private static AudioSource      m_audioParam;
    private static AudioSource      m_audioCancel;
    private static AudioSource      m_audioMove;
    private static AudioSource      m_audioPicture;
    private static AudioSource      m_audioScreen;

    void Awake()
    {
        // GameObject.Find only sees active objects, and a missing one leaves the field unset.
        // GetComponentInChildren checks the object itself before its children.
        GameObject go = GameObject.Find("BGM");
        if (go){
            m_audioBGM = go.GetComponentInChildren<AudioSource>();
            // Resources.Load returns null when no asset exists at the path, and 'as AudioClip'
            // gives null for a non-clip asset, so the source can end up with no clip.
            m_audioBGM.clip = Resources.Load(FilePath.Convert(Title.GetName(),"Sound","music_title")) as AudioClip;
        }
        go = GameObject.Find("BGMMenu");
        if (go) {
            m_audioBGMMenu = go.GetComponentInChildren<AudioSource>();
        }
        go = GameObject.Find("SE_Decide");
        if (go){
            m_audioDecide = go.GetComponentInChildren<AudioSource>();
            m_audioDecide.clip = Resources.Load(FilePath.Convert(Title.GetName(),"Sound","se_decide"))as AudioClip;
        }
        go = GameObject.Find("SE_Param");
        if (go){
            m_audioParam = go.GetComponentInChildren<AudioSource>();
            m_audioParam.clip = Resources.Load(FilePath.Convert(Title.GetName(),"Sound","se_param")) as AudioClip;
        }
        go = GameObject.Find("SE_Cancel");
        if (go){
            m_audioCancel = go.GetComponentInChildren<AudioSource>();
            m_audioCancel.clip = Resources.Load(FilePath.Convert(Title.GetName(),"Sound","se_cancel")) as AudioClip;
        }
        go = GameObject.Find("SE_Move");
        if (go){
            m_audioMove = go.GetComponentInChildren<AudioSource>();
            m_audioMove.clip = Resources.Load(FilePath.Convert(Title.GetName(), "Sound", "se_move")) as AudioClip;
        }
        go = GameObject.Find("SE_Picture");
        if (go) {
            m_audioPicture = go.GetComponentInChildren<AudioSource>();
        }
        go = GameObject.Find("SE_Screen");
        if (go) {
            m_audioScreen = go.GetComponentInChildren<AudioSource>();
        }
    }
    
    /// <summary>
    /// Both BGM pairs test the cached source first, so calling them before Awake, or in a scene
    /// without the object, does nothing.
    /// </summary>
    static public void BGMPlay()
    {
        if (m_audioBGM) m_audioBGM.Play();
    }
    static public void BGMStop()
    {
        if (m_audioBGM) m_audioBGM.Stop();
    }
    static public void BGMMenuPlay()
    {
        if (m_audioBGMMenu) { m_audioBGMMenu.Play(); }
    }
    static public void BGMMenuStop()
    {
        if (m_audioBGMMenu) { m_audioBGMMenu.Stop(); }
    }
    
    /// <summary>
    /// Unlike the BGM methods, the effect methods use their source without a check, so Awake must
    /// already have found the matching object.
    /// </summary>
    static public bool IsDecidePlaying()
    {
        return m_audioDecide.isPlaying;
    }
    static public void Decide()
    {
        m_audioDecide.Play();
    }
    static public void Param()
    {
        m_audioParam.Play();
    }
    static public void Cancel()
    {
        m_audioCancel.Play();
    }
    static public void Move()
    {
        m_audioMove.Play();
    }
    static public void Picture()
    {
        m_audioPicture.Play();
    }
    static public void Screen()
    {
        m_audioScreen.Play();
    }

}
