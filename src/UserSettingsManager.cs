/*
 * Static front for one shared UserSettings instance, combined with the dip switch settings from
 * DipswManager into a single byte table. Initialize must run first: it creates the instance once,
 * initializes and defaults the dip switches for the title, then applies the settings defaults. The
 * SetDefault methods, SetParamAll, GetParamAll and GetParamAllSize use the instance without a null
 * check. The table holds the settings bytes at the start and the dip switch bytes right after
 * them. SetParamAll reads that layout back and applies it, and GetParamAll builds it.
 */
using UnityEngine;
using System;

/// <summary>
/// 設定情報の管理
/// </summary>
public class UserSettingsManager
{
    static private UserSettings m_userSettings = null;
    public static bool IsUserSettings(string str)
    {
        return System.Enum.IsDefined(typeof(UserSettings.eCommon), str);
    }

    /// <summary>
    /// 初期化
    /// DLLへの設定サマリには時間がかかるため初期化タイミングで行う
    /// </summary>
    public static void Initialize(string title, bool isSetWindowSize = true)
    {
        // Repeated calls reuse the existing instance but still reset the dip switches and the
        // settings to their defaults.
        if (m_userSettings == null)
        {
            m_userSettings = new UserSettings();
        }
        DipswManager.Initialize(title);
        DipswManager.SetDefault();
        SetDefault(isSetWindowSize);
    }

    /// <summary>
    /// デフォルト設定
    /// </summary>
    public static void SetDefault(bool isSetWindowSize = true)
    {
        m_userSettings.SetDefault(isSetWindowSize);
    }

    /// <summary>
    /// デフォルト設定 画面設定
    /// </summary>
    public static void SetDefaultScreen()
    {
        m_userSettings.SetDefaultScreen();
    }

    /// <summary>
    /// デフォルト設定 サウンド設定
    /// </summary>
    public static void SetDefaultSound()
    {
        m_userSettings.SetDefaultSound();
    }

    /// <summary>
    /// デフォルト設定 ゲーム操作設定
    /// </summary>
    public static void SetDefaultControl()
    {
        m_userSettings.SetDefaultControl();
    }

    /// <summary>
    /// デフォルト設定 ゲームプレイ設定
    /// </summary>
    public static void SetDefaultGame()
    {
        m_userSettings.SetDefaultGame();
    }

    /// <summary>
    /// 画面設定 項目を指定して設定して項目を
    /// </summary>
    /// <param name="str"></param>
    /// <param name="param"></param>
    public static void SetParam(string str, int param)
    {
        // Unknown names are logged and ignored here, so the Enum.Parse in UserSettings.SetParam is
        // not reached with them.
        if (!IsUserSettings(str))
        {
            Debug.Log("not find");
            return;
        }
        if (m_userSettings != null)
        {
            m_userSettings.SetParam(str, param);
        }
    }

    /// <summary>
    /// 設定項目を指定して取得する
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    public static byte GetParam(int param)
    {
        if (m_userSettings != null)
        {
            return m_userSettings.GetParam(param);
        }
        // Before Initialize, every item reads as 0.
        return 0;
    }

    /// <summary>
    /// 設定項目を指定して取得する
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    public static byte GetParam(UserSettings.eCommon e)
    {
        return GetParam((int)e);
    }

    /// <summary>
    /// 設定項目を指定して取得する
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static byte GetParam(string str)
    {
        // Unlike SetParam, this overload does no name check, so an unknown name makes Enum.Parse
        // throw.
        UserSettings.eCommon e = (UserSettings.eCommon)Enum.Parse(typeof(UserSettings.eCommon), str);
        return GetParam(e);
    }

    /// <summary>
    /// 各設定情報の設定
    /// </summary>
    public static void SetParamAll(byte[] param, bool isSetWindow)
    {
        Debug.Log("in SetParamAll");

        Debug.Log("param.Length : " + param.Length + " isSetWindow : " + isSetWindow);
        int userSettingsNum = m_userSettings.GetNum();

        Debug.Log("userSettingsNum : " + userSettingsNum);
        // Each setting goes through SetParam, so screen and audio changes are applied one at a
        // time. param must hold at least GetParamAllSize() bytes.
        for (int i = 0; i < userSettingsNum; i++)
        {
            m_userSettings.SetParam(((UserSettings.eCommon)i).ToString(), param[i], isSetWindow);
        }

        int dipswNum = DipswManager.GetNum();
        Debug.Log("dipswNum : " + dipswNum);
        for (int i = 0; i < dipswNum; i++)
        {
            // Dip switch bytes start right after the settings, at index 18 with the current
            // eCommon count, and SetDipsw is called once per byte in order.
            DipswManager.SetDipsw(param[userSettingsNum + i]);
        }

        // The whole dip switch set is sent to the DLL only after every byte has been stored.
        DllInterface.SetAllGameSettings(DipswManager.GetDipswAll());

        // サマリー移行時にウィンドウサイズの調整
        byte ws = m_userSettings.GetParam((int)UserSettings.eCommon.windowSize);
        int rws = ItemScreen.GetRealWindowSize(ws);
        Debug.Log("windowSize adjustment:" + ws + " " + rws);
        // If GetRealWindowSize gives a different size for the stored one, the corrected value is
        // stored with isSetWindowSize false.
        if (ws != rws)
        {
            m_userSettings.SetParam("windowSize", rws, false);
        }
    }

    /// <summary>
    /// バイナリテーブルの取得
    /// </summary>
    /// <returns></returns>
   
    public static byte[] GetParamAll()
    {
        int nvRamSize = 1022;
        int userSettingsNum = m_userSettings.GetNum();
        int dipswNum = DipswManager.GetNum();
        // The table is sized for the settings plus the dip switches plus 1022 further bytes, which
        // this method leaves at zero.
        byte[] param = new byte[GetParamAllSize() + nvRamSize];
        for (int i = 0; i < userSettingsNum; i++)
        {
            param[i] = m_userSettings.GetParam(i);
        }
        for (int i = 0; i < dipswNum; i++)
        {
            param[i + userSettingsNum] = (byte)DipswManager.GetDipswByIndex(i);
        }
        return param;
    }

    public static int GetParamAllSize()
    {
        int userSettingsNum = m_userSettings.GetNum();
        int dipswNum = DipswManager.GetNum();
        return userSettingsNum + dipswNum;
    }

    /// <summary>
    /// 先行販売版の設定の場合
    /// </summary>
    /// <returns></returns>
    public static bool IsAdvantageSettings()
    {
        return GetParam(UserSettings.eCommon.isRoundSelect) > 0;
    }
}
