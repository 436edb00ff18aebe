using System;
using UnityEngine;

/// <summary>
/// 系統ごとのDipsw.
/// </summary>
public class Dipsw
{
	/// <summary>
	/// 文字列の比較. 
	/// </summary>
	/// <param name="str0">0.</param>
	/// <param name="str1">1.</param>
    protected bool IsMatch(string str0, string str1)
    {
        // string.CompareTo is a culture-sensitive comparison, and str0 must not be null.
        return (str0.CompareTo(str1) == 0);
    }

	/// <summary>
	/// Dipswの項目全取得.
	/// </summary>
	/// <returns></returns>
    public virtual int[] GetDipswAll()
    {
        // Base defaults for titles that do not override a member: return null, 0, -1 or false, or
        // do nothing.
        return null;
    }

	/// <summary>
	/// インデックスでのDiapSW取得
	/// </summary>
	/// <returns>The dipsw by index.</returns>
	/// <param name="index">Index.</param>
    public virtual int GetDipswByIndex(int index)
    {
        return 0;
    }

	/// <summary>
	/// DipSWの設定（１個）.
	/// </summary>
	/// <param name="sw">設定するDipSW.</param>
    public virtual void SetDipsw(int sw)
    {

    }

	/// <summary>
	/// カテゴリ設定の開始を求める.
	/// </summary>
	/// <param name="name">カテゴリ名.</param>
	public virtual int GetSelectableStart(string name)
    {
        return 0;
    }

	/// <summary>
	/// Sets the default.
	/// </summary>
    public virtual void SetDefault()
    {

    }

	/// <summary>
	/// 操作系初期化.
	/// </summary>
    public virtual void SetDefaultControllerSettings()
    {

    }

	/// <summary>
	/// 音設定の初期化
	/// </summary>
    public virtual void SetDefaultSoundSettings()
    {

    }

	/// <summary>
	/// Sets the default game settings.
	/// </summary>
    public virtual void SetDefaultGameSettings()
    {

    }

	public virtual int GetDipswIndex(int sw)
    {
        return 0;
    }

    public virtual int GetNum()
    {
        return 0;
    }

	/// <summary>
	/// セルフテスト画面OFFのDipSW取得.
	/// </summary>
	/// <returns>The dipsw self test screen off.</returns>
    public virtual int GetDipswSelfTestScreenOff()
    {
        // -1 means the title has no self-test-screen-off switch.
        return -1;
    }

	/// <summary>
	/// アドバンテージ用の設定か.
	/// </summary>
	/// <returns><c>true</c>, if advantage settings was ised, <c>false</c> otherwise.</returns>
	public virtual bool IsAdvantageSettings()
	{
		return false;
	}
}

/// <summary>
/// Static wrapper around one title's Dipsw. Initialize must run with a known title first, because
/// every other member dereferences m_dipsw.
/// </summary>
public class DipswManager{

	private const int MAX_GAME_SETTING = 256;
    
    static Dipsw m_dipsw;

	/// <summary>
	/// 初期化.
	/// </summary>
	public static void Initialize(string title)
	{
        // An unrecognised title stores null here, and every later call then throws
        // NullReferenceException.
        m_dipsw = CreateDipswTitle(title);
    }

    static Dipsw CreateDipswTitle(string title)
    {
        switch (title)
        {
            case "Digdug":      return new DipswDigdug();
            case "Galaga":      return new DipswGalaga();
            case "Mspacman":    return new DipswMspacman();
            case "Pacman":      return new DipswPacman();
        }
        Debug.LogError("Title name is not found");
        return null;
    }

    /// <summary>
    /// DipswのNum取得
    /// </summary>
    /// <returns></returns>
    public static int GetNum()
    {
        return m_dipsw.GetNum();
    }

    /// <summary>
    /// Dipswをまとめて取得.
    /// </summary>
    /// <returns></returns>
    public static int[] GetDipswAll()
    {
        // Returns whatever array the title returns. For DipswDigdug that is its live settings
        // array, not a copy.
        return m_dipsw.GetDipswAll();
    }

	public static int GetDipswByIndex(int index)
	{
		return m_dipsw.GetDipswByIndex(index);
	}

	/// <summary>
	/// Dipswの設定（１個）.
	/// </summary>
	/// <param name="sw"></param>
	public static void SetDipsw(int sw){

		m_dipsw.SetDipsw(sw);
	}

    /// <summary>
    /// 選択開始を求める.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static int GetSelectableStart(string name)
    {
        return m_dipsw.GetSelectableStart(name);
    }

    /// <summary>
    /// Dipswのインデックス番号取得
    /// </summary>
    /// <param name="sw"></param>
    /// <returns></returns>
    public static int GetDipswIndex(int sw)
    {
        return m_dipsw.GetDipswIndex(sw);
    }

	/// <summary>
	/// DipSWの初期設定.
	/// </summary>
	public static void SetDefault(){
        m_dipsw.SetDefault();
	}

	public static void SetDefaultControllerSettings(){
        m_dipsw.SetDefaultControllerSettings();
	}

	public static void SetDefaultSoundSettings(){
        m_dipsw.SetDefaultSoundSettings();
	}

	/// <summary>
	/// D_ADV_Default
	/// </summary>
	public static void SetDefaultGameSettings(){
        m_dipsw.SetDefaultGameSettings();
	}

	/// <summary>
	/// セルフテスト画面OFFのDipSW取得.
	/// </summary>
	public static int GetDipswSelfTestScreenOff()
	{
        return m_dipsw.GetDipswSelfTestScreenOff();
	}

    /// <summary>
    /// アドバンテージ用の設定が使われているかどうか.
    /// </summary>
    /// <returns></returns>
    public static bool IsAdvantageSettings()
    {
        return m_dipsw.IsAdvantageSettings();
    }
}
