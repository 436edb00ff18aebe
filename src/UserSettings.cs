/*
 * Holds the front-end settings as one byte per eCommon item, in the array that is written out as
 * the binary settings table. Each change is applied to the screen or audio side as it is stored.
 * SetParam is the single entry point: it parses the item name, stores the value truncated to a
 * byte, then sends screen items to ItemScreen and sound items to the audio DLL, while control and
 * game items are only stored. The SetDefault group resets items by calling SetParam. It takes the
 * sound, control and game defaults from MenuManager, and adjusts shot and autoShot for the
 * platform and destination.
 */
using UnityEngine;
using System;

/// <summary>
/// ユーザー設定情報
/// </summary>
public class UserSettings
{
    /// <summary>
    /// This is the stored value that signed items use as their neutral point; posW and posH default
    /// to it, while unsigned items range up to UNSIGNED_MAX.
    /// </summary>
    public const int SIGNED_ZERO    = 127;              // 符号付きデフォルト設定値
    public const int SIGNED_MAX     = SIGNED_ZERO;      // 符号付き最大値
    public const int UNSIGNED_MAX   = 255;              // 符号なし最大値

    /// <summary>
    /// フロントエンドで設定するパラメーター/項目名
    /// 順番は仕様書に従うこと
    /// </summary>
    public enum eCommon
    {
        posW = 0,       // 画面表示位置 幅
        posH,           // 画面表示位置 高さ
        sizeW,          // 画面表示サイズ 幅
        sizeH,          // 画面表示 高さ
        scanLine,       // 走査線強度
        screenRot,      // 画面回転
        bg,             // 背景色
        windowSize,     // ウィンドウサイズ

        soundQuality,   // 出音質
        reverbTime,     // 残響時間
        reverbGain,     // 空間の広さ
        shot,           // ショット設定
        autoShot,       // オートショット設定
        isLight,        // 何色か光ってるか表示

        isRoundSelect,  // 先行版インゲームで変更可能な項目(先行販売版以降使用しない)

        isSuspend,      // サスペンド状態判定

        isNotDisplayIndicators,             /// 操作インジケータの表示非表示（true：非表示）
        isInvertUpsidedownControl,          /// テーブルにセットする際の上下逆さま時のＰ１操作反転設定（true:反転）

        /// <summary>
        /// This is the count of items, used as the array length and returned by GetNum. With the
        /// members above it is 18, so items occupy indices 0 to 17.
        /// </summary>
        MAX,
    };


    // バイナリ化して永続的に書き込む変数
    private byte[] m_paramCommon = new byte[(int)eCommon.MAX];

    public UserSettings()
    {
    }

    /// <summary>
    /// ユーザー設定情報のデフォルト設定
    /// </summary>
    public void SetDefault(bool isSetWindowSize = true)
    {
        // Resets every group by calling SetParam on each item, so the defaults are also pushed to
        // the screen and audio as they are written. None of these groups touches isSuspend.
        SetDefaultScreen(isSetWindowSize);
        SetDefaultSound();
        SetDefaultControl();
        SetDefaultGame();
    }

    /// <summary>
    /// 画面設定のデフォルト
    /// </summary>
    public void SetDefaultScreen(bool isSetWindowSize = true)
    {
        SetParam(eCommon.posW.ToString(), SIGNED_ZERO, true);
        SetParam(eCommon.posH.ToString(), SIGNED_ZERO, true);
        SetParam(eCommon.sizeW.ToString(), 0, true);
        SetParam(eCommon.sizeH.ToString(), 0, true);
        SetParam(eCommon.scanLine.ToString(), 0, true);
        SetParam(eCommon.screenRot.ToString(), 0, true);
        SetParam(eCommon.bg.ToString(), 0, true);
        if (isSetWindowSize)
        {
            SetParam(eCommon.windowSize.ToString(), 0, true);
        }
    }

    /// <summary>
    /// サウンド設定のデフォルト
    /// </summary>
    public void SetDefaultSound()
    {
        int value = 0;
        // 音質
        value = MenuManager.GetDefaultValue(eCommon.soundQuality.ToString());
        SetParam(eCommon.soundQuality.ToString(), value, true);
       
        // 残響時間
        value = MenuManager.GetDefaultValue(eCommon.reverbTime.ToString());
        SetParam(eCommon.reverbTime.ToString(), value, true);
       
        // 空間の広さ
        value = MenuManager.GetDefaultValue(eCommon.reverbGain.ToString());
        SetParam(eCommon.reverbGain.ToString(), value, true);
         }

    /// <summary>
    /// ゲーム操作設定のデフォルト
    /// </summary>
    public void SetDefaultControl()
    {
        int value = 0;
        // ショットボタンはデフォルトが押す
        value = MenuManager.GetDefaultValue(eCommon.shot.ToString());
        value = GetPlatformDestinationEffect(value);
        SetParam(eCommon.shot.ToString(), value, true);
        // オートショットボタンはデフォルトが押す
        value = MenuManager.GetDefaultValue(eCommon.autoShot.ToString());
        value = GetPlatformDestinationEffect(value);
        SetParam(eCommon.autoShot.ToString(), value, true);
         
         //   ライトの何色か光ってるか表示ボタンはデフォルトがCOIN
        value = MenuManager.GetDefaultValue(eCommon.isLight.ToString());
        SetParam(eCommon.isLight.ToString(), value, true);
        
        // 操作インジケータはすべてＯＦＦ
        value = 0;
        SetParam(eCommon.isNotDisplayIndicators.ToString(), value, true);

        // テーブルセット時上下逆さま反転オプションもＯＦＦ
        value = 0;
        SetParam(eCommon.isInvertUpsidedownControl.ToString(), value, true);
    }

    /// <summary>
    /// 向く先によってデフォルト設定を変更する処理
    /// </summary>
    /// <param name="select"></param>
    /// <returns></returns>
    public int GetPlatformDestinationEffect(int select)
    {
        // Swaps 0 and 1 only on PS4 outside the JP destination. For example, select 0 returns 1
        // there and 0 elsewhere, and any value other than 0 or 1 is returned unchanged.
        int rtn = select;
        if (Platform.IsPS4() && !Destination.IsJP())
        {
            if (select == 0)
            {
                rtn = 1;
            }
            else if (select == 1)
            {
                rtn = 0;
            }
        }
        return rtn;
    }

    /// <summary>
    /// ゲーム設定のデフォルト
    /// </summary>
    public void SetDefaultGame()
    {
        int value = 0;
        // ゲーム進行は他プレイヤーがいても戦's
        value = MenuManager.GetDefaultValue(eCommon.isRoundSelect.ToString());
        SetParam(eCommon.isRoundSelect.ToString(), value, true);
    }

    /// <summary>
    /// 画面設定 項目を指定して設定する
    /// </summary>
    /// <param name="str"></param>
    /// <param name="param"></param>
    public void SetParam(string str, int param, bool isSetWindowSize = true)
    {
        // Enum.Parse throws ArgumentException for a name that is not an eCommon member, so callers
        // must pass a valid name such as eCommon.shot.ToString().
        eCommon e = (eCommon)Enum.Parse(typeof(eCommon), str);
        // The value is written before the switch so that SetAudio can read the new reverb value
        // back from the array. The cast keeps only the low eight bits, so 300 is stored as 44 and
        // -1 as 255.
        m_paramCommon[(int)e] = (byte)param;
        switch (e)
        {
            case eCommon.posW:
            case eCommon.posH:
            case eCommon.sizeW:
            case eCommon.sizeH:
            case eCommon.scanLine:
            case eCommon.screenRot:
            case eCommon.bg:
            case eCommon.windowSize:
                SetScreen(e, param, isSetWindowSize);
                break;
            case eCommon.soundQuality:
            case eCommon.reverbTime:
            case eCommon.reverbGain:
                SetAudio(e, param);
                break;
            // These items are only stored. isSuspend has no case here and is likewise only stored.
            case eCommon.shot:
            case eCommon.autoShot:
            case eCommon.isLight:
            case eCommon.isRoundSelect:
            case eCommon.isNotDisplayIndicators:
            case eCommon.isInvertUpsidedownControl:
                break;
        }
    }

    /// <summary>
    /// 設定取得 バイナリテーブルで使用
    /// </summary>
    /// <param name="index"></param>
    public byte GetParam(int index)
    {
        // The index must be in the range 0 to GetNum()-1, or the array access throws
        // IndexOutOfRangeException.
        return m_paramCommon[index];
    }

    /// <summary>
    /// 容量
    /// </summary>
    /// <returns></returns>
    public int GetNum()
    {
        return (int)eCommon.MAX;
    }

    /// <summary>
    /// 画面設定
    /// </summary>
    /// <param name="e"></param>
    /// <param name="param"></param>
    void SetScreen(eCommon e, int param, bool isSetWindowSize = true)
    {
        ItemScreen.SetScreenValue(e.ToString(), param, isSetWindowSize);
    }

    /// <summary>
    /// サウンド設定
    /// </summary>
    /// <param name="e"></param>
    /// <param name="param"></param>
    void SetAudio(eCommon e, int param)
    {
        if (e == eCommon.soundQuality)
        {
            // Values 0 to 2 are cast straight to eAudioFilter, while 3 to 6 are mapped to specific
            // filters; any other value is also cast directly.
            eAudioFilter filter = (eAudioFilter)param;
            if (param == 3)
            {
                filter = eAudioFilter.eAudioFilter_WEAK_MID_AND_STRONG_HIGH;
            }
            else if (param == 4)
            {
                filter = eAudioFilter.eAudioFilter_STRONG_HIGH2;
            }
            else if (param == 5)
            {
                filter = eAudioFilter.eAudioFilter_STRONG_LOW;
            }
            else if (param == 6)
            {
                filter = eAudioFilter.eAudioFilter_WEAK_MID;
            }
            DllInterface.AccessSetAudioFilterByEnum(filter);
        }
        else
        {
            // A change to either reverb item resends both values, read from the array where
            // SetParam has already stored the new value.
            int hallReverbTime = GetParam((int)eCommon.reverbTime);
            int hallReverbGain = GetParam((int)eCommon.reverbGain);
            DllInterface.AccessSetReverbTime(hallReverbTime);
            DllInterface.AccessSetReverbGain(hallReverbGain);
            // The effect and the left/right detune are switched off only when both values are 0.
            // For example, time 0 with gain 5 keeps them on.
            if (hallReverbTime == 0 && hallReverbGain == 0)
            {
                DllInterface.AccessSetEnableReverbEffect(false);
                DllInterface.AccessSetReverb_LR_Detune(false);
            }
            else
            {
                DllInterface.AccessSetEnableReverbEffect(true);
                DllInterface.AccessSetReverb_LR_Detune(true);
            }
        }
    }
    /// <summary>
    /// 符号なし一バイトの整数に収まるか
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool isAbleU(int value)
    {
        // The range is inclusive, 0 to 255: 255 passes, while 256 and -1 fail.
        if (value <= UNSIGNED_MAX && value >= 0)
        {
            return true;
        }
        return false;
    }
}
