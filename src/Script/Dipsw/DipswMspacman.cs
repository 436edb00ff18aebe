/*
 * Holds dip switch settings as enum option values sorted into six groups, with m_settings keeping
 * the chosen option for each group. GetDipswIndex maps an option to its group. SetDipsw writes the
 * option into that slot, so a later option in the same group replaces the earlier one.
 * GetSelectableStart turns a setting name into the first option of its group. SetDefault applies
 * controller, sound and game defaults in that order; the sound step is the inherited one, since it
 * is not overridden here.
 */
using UnityEngine;

public class DipswMspacman : Dipsw
{
    // 実装が異なるためここに置く
    public enum eDipSW
    {
        DipSW_Extend_None = 0,
        DipSW_Extend_10000,
        DipSW_Extend_15000,
        DipSW_Extend_20000,
        DipSW_Life_1,
        DipSW_Life_2,
        DipSW_Life_3,
        DipSW_Life_5,
        Extend_SW_SelfTestScreen_On,
        Extend_SW_SelfTestScreen_Off,
        Extend_SW_PlayMode_Normal,
        Extend_SW_PlayMode_1POnly,
        Extend_SW_CoinSystem_Normal,
        Extend_SW_CoinSystem_Disable,
        Extend_SW_Stage142Bugfix_On,
        Extend_SW_Stage142Bugfix_Off,

        /// <summary>
        /// Count of options, not of groups; the group count is SETTINGS_NUM.
        /// </summary>
        DipSW_MaxNum,       // 16

        DipSW_SetEnd = -1,
    }

    private const int SETTINGS_NUM = 6;
    /// <summary>
    /// Starts all zero, and 0 is DipSW_Extend_None, an option of group 0 only. The other slots hold
    /// none of their own options until defaults or SetDipsw write them.
    /// </summary>
    private int[] m_settings = new int[SETTINGS_NUM];

    public DipswMspacman() { }
    public override int GetDipswIndex(int sw)
    {
        int dswIndex = -1;
        switch ((eDipSW)sw)
        {
        case eDipSW.DipSW_Extend_None:
        case eDipSW.DipSW_Extend_10000:
        case eDipSW.DipSW_Extend_15000:
        case eDipSW.DipSW_Extend_20000:
            dswIndex = 0;
            break;

        case eDipSW.DipSW_Life_1:
        case eDipSW.DipSW_Life_2:
        case eDipSW.DipSW_Life_3:
        case eDipSW.DipSW_Life_5:
            dswIndex = 1;
            break;

        case eDipSW.Extend_SW_SelfTestScreen_On:
        case eDipSW.Extend_SW_SelfTestScreen_Off:
            dswIndex = 2;
            break;

        case eDipSW.Extend_SW_PlayMode_Normal:
        case eDipSW.Extend_SW_PlayMode_1POnly:
            dswIndex = 3;
            break;

        case eDipSW.Extend_SW_CoinSystem_Normal:
        case eDipSW.Extend_SW_CoinSystem_Disable:
            dswIndex = 4;
            break;

        case eDipSW.Extend_SW_Stage142Bugfix_On:
        case eDipSW.Extend_SW_Stage142Bugfix_Off:
            dswIndex = 5;
            break;
        }
       
        // Unknown values return -1 after the log. SetDipsw indexes m_settings with the result, so
        // an unknown value throws IndexOutOfRangeException there.
        if(dswIndex < 0)
        {
            Debug.LogError("GetDipswIndex  not found : " + sw);
        }
        return dswIndex;
    }
    public override int[] GetDipswAll() { return m_settings; }
    /// <summary>
    /// index is a group slot from 0 to 5, not an option value.
    /// </summary>
    public override int GetDipswByIndex(int index) { return m_settings[index]; }
    public override void SetDefault()
    {
        SetDefaultControllerSettings();
        SetDefaultSoundSettings();
        SetDefaultGameSettings();
    }

    public override void SetDefaultGameSettings()
    {
        SetDipsw((int)eDipSW.DipSW_Extend_10000);
        SetDipsw((int)eDipSW.DipSW_Life_3);
        SetDipsw((int)eDipSW.Extend_SW_SelfTestScreen_Off);
        SetDipsw((int)eDipSW.Extend_SW_PlayMode_1POnly);
        SetDipsw((int)eDipSW.Extend_SW_CoinSystem_Disable);
        SetDipsw((int)eDipSW.Extend_SW_Stage142Bugfix_On);
    }

    public override void SetDipsw(int sw)
    {
        // Example: DipSW_Life_3 is 6 and maps to slot 1, so m_settings[1] becomes 6.
        m_settings[GetDipswIndex(sw)] = sw;
    }

    public override int GetSelectableStart(string name)
    {
        int index = -1;

        // Checked in this order and the first IsMatch hit wins. For example, Lives returns 4,
        // where the lives options begin.
        if (IsMatch(name, "Extend"))
        {
            index = (int)eDipSW.DipSW_Extend_None;
        }
        else if (IsMatch(name, "Lives"))
        {
            index = (int)eDipSW.DipSW_Life_1;
        }
        else if (IsMatch(name, "SelfTestScreen"))
        {
            index = (int)eDipSW.Extend_SW_SelfTestScreen_On;
        }
        else if (IsMatch(name, "PlayMode"))
        {
            index = (int)eDipSW.Extend_SW_PlayMode_Normal;
        }
        else if (IsMatch(name, "CoinSystem"))
        {
            index = (int)eDipSW.Extend_SW_CoinSystem_Normal;
        }
        else if (IsMatch(name, "Bug142"))
        {
            index = (int)eDipSW.Extend_SW_Stage142Bugfix_On;
        }

        if (index < 0)
        {
            Debug.LogError("GetSelectableStart\tnot found : " + name);
        }
        return index;
    }
    public override int GetNum() { return SETTINGS_NUM; }
    public override int GetDipswSelfTestScreenOff()
    {
        return (int)eDipSW.Extend_SW_SelfTestScreen_Off;
    }

    public override bool IsAdvantageSettings()
    {
        int swA = (int)eDipSW.DipSW_Extend_10000;
        int swB = (int)eDipSW.DipSW_Life_3;
        int swC = (int)eDipSW.Extend_SW_Stage142Bugfix_On;
        // Returns false only when all three slots hold these game default options. For example,
        // DipSW_Extend_15000 (2) in slot 0 makes it true.
        if ((m_settings[GetDipswIndex(swA)] == swA) &&
            (m_settings[GetDipswIndex(swB)] == swB) &&
            (m_settings[GetDipswIndex(swC)] == swC))
        {
            return false;
        }

        return true;
    }
}
