/*
 * Holds dip switch settings: each eDipSW value is one option, options fall into eight groups, and
 * m_settings keeps the chosen option value for each group. GetDipswIndex maps an option to its
 * group. SetDipsw stores the option in that group's slot, so a later option in the same group
 * replaces an earlier one. GetSelectableStart maps a setting name to the first option of its
 * group. SetDefault runs the controller, sound and game defaults in that order, and
 * IsAdvantageSettings compares three groups with their game defaults.
 */
using UnityEngine;

public class DipswGalaga : Dipsw
{
    // 実装が異なるためここに置く
    public enum eDipSW
    {
        DipSW_Extend_A = 0,
        DipSW_Extend_B,
        DipSW_Extend_C,
        DipSW_Extend_D,
        DipSW_Extend_E,
        DipSW_Extend_F,
        DipSW_Extend_G,
        DipSW_Extend_H,
        DipSW_Life_2,
        DipSW_Life_3,
        DipSW_Life_4,
        DipSW_Life_5,
        DipSW_AttractSound_On,
        DipSW_AttractSound_Off,
        Extend_SW_SelfTestScreen_On,
        Extend_SW_SelfTestScreen_Off,
        Extend_SW_PlayMode_Normal,
        Extend_SW_PlayMode_1POnly,
        Extend_SW_CoinSystem_Normal,
        Extend_SW_CoinSystem_Disable,
        Extend_SW_Stage256Bugfix_On,
        Extend_SW_Stage256Bugfix_Off,
        Extend_SW_Version_Old,
        Extend_SW_Version_New,

        /// <summary>
        /// Count of options, one past the last option; the number of groups is SETTINGS_NUM, not
        /// this.
        /// </summary>
        DipSW_MaxNum,       // 24

        DipSW_SetEnd = -1,
    }

    private const int SETTINGS_NUM = 8;
    /// <summary>
    /// Starts all zero, but 0 is an option of group 0 only. The other slots hold no option of their
    /// own group until SetDefault or SetDipsw fills them.
    /// </summary>
    private int[] m_settings = new int[SETTINGS_NUM];

    public DipswGalaga() { }
    public override int GetDipswIndex(int sw)
    {
        int dswIndex = -1;
        switch ((eDipSW)sw)
        {
        case eDipSW.DipSW_Extend_A:
        case eDipSW.DipSW_Extend_B:
        case eDipSW.DipSW_Extend_C:
        case eDipSW.DipSW_Extend_D:
        case eDipSW.DipSW_Extend_E:
        case eDipSW.DipSW_Extend_F:
        case eDipSW.DipSW_Extend_G:
        case eDipSW.DipSW_Extend_H:
            dswIndex = 0;
            break;

        case eDipSW.DipSW_Life_5:
        case eDipSW.DipSW_Life_2:
        case eDipSW.DipSW_Life_4:
        case eDipSW.DipSW_Life_3:
            dswIndex = 1;
            break;

        case eDipSW.DipSW_AttractSound_On:
        case eDipSW.DipSW_AttractSound_Off:
            dswIndex = 2;
            break;

        case eDipSW.Extend_SW_SelfTestScreen_On:
        case eDipSW.Extend_SW_SelfTestScreen_Off:
            dswIndex = 3;
            break;

        case eDipSW.Extend_SW_PlayMode_Normal:
        case eDipSW.Extend_SW_PlayMode_1POnly:
            dswIndex = 4;
            break;

        case eDipSW.Extend_SW_CoinSystem_Normal:
        case eDipSW.Extend_SW_CoinSystem_Disable:
            dswIndex = 5;
            break;

        case eDipSW.Extend_SW_Stage256Bugfix_On:
        case eDipSW.Extend_SW_Stage256Bugfix_Off:
            dswIndex = 6;
            break;

        case eDipSW.Extend_SW_Version_Old:
        case eDipSW.Extend_SW_Version_New:
            dswIndex = 7;
            break;
        }

        // An unlisted value gets -1 with an error logged. Callers that index m_settings with the
        // result, such as SetDipsw, then throw IndexOutOfRangeException.
        if (dswIndex < 0)
        {
            Debug.LogError("GetDipswIndex  not found : " + sw);
        }
        return dswIndex;
    }
    /// <summary>
    /// Returns the array itself rather than a copy, so changes made through it change these
    /// settings.
    /// </summary>
    public override int[] GetDipswAll() { return m_settings; }
    /// <summary>
    /// index is a group slot from 0 to 7, not an option value.
    /// </summary>
    public override int GetDipswByIndex(int index) { return m_settings[index];  }
    public override void SetDefault()
    {
        SetDefaultControllerSettings();
        SetDefaultSoundSettings();
        SetDefaultGameSettings();
    }

    public override void SetDefaultSoundSettings()
    {
        // Sound has one group here, so this writes only slot 2.
        SetDipsw((int)eDipSW.DipSW_AttractSound_Off);
    }

    public override void SetDefaultGameSettings()
    {
        // The game defaults cover seven groups; slot 2 is left to the sound defaults.
        SetDipsw((int)eDipSW.DipSW_Extend_B);
        SetDipsw((int)eDipSW.DipSW_Life_3);
        SetDipsw((int)eDipSW.Extend_SW_SelfTestScreen_Off);
        SetDipsw((int)eDipSW.Extend_SW_PlayMode_1POnly);
        SetDipsw((int)eDipSW.Extend_SW_CoinSystem_Disable);
        SetDipsw((int)eDipSW.Extend_SW_Stage256Bugfix_On);
        SetDipsw((int)eDipSW.Extend_SW_Version_New);
    }

    public override void SetDipsw(int sw)
    {
        // Example: DipSW_Life_3 is 9 and GetDipswIndex(9) is 1, so m_settings[1] becomes 9 and the
        // earlier lives choice is replaced.
        m_settings[GetDipswIndex(sw)] = sw;
    }

    public override int GetSelectableStart(string name)
    {
        int index = -1;

        // Tests run in this order and the first name IsMatch accepts wins. The result is the
        // option value the group begins at, e.g. 8 for Lives.
        if (IsMatch(name, "Extend"))
        {
            index = (int)eDipSW.DipSW_Extend_A;
        }
        else if (IsMatch(name, "Lives"))
        {
            index = (int)eDipSW.DipSW_Life_2;
        }
        else if (IsMatch(name, "SoundAttract"))
        {
            index = (int)eDipSW.DipSW_AttractSound_On;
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
        else if (IsMatch(name, "Bug256"))
        {
            index = (int)eDipSW.Extend_SW_Stage256Bugfix_On;
        }
        else if (IsMatch(name, "Version"))
        {
            index = (int)eDipSW.Extend_SW_Version_Old;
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
        int swA = (int)eDipSW.DipSW_Extend_B;
        int swB = (int)eDipSW.DipSW_Life_3;
        int swC = (int)eDipSW.Extend_SW_Version_New;
        // Returns false only when all three groups still hold these game default options. Any
        // other choice in one of them, e.g. DipSW_Life_5 (11) in slot 1, gives true.
        if ((m_settings[GetDipswIndex(swA)] == swA) &&
            (m_settings[GetDipswIndex(swB)] == swB) &&
            (m_settings[GetDipswIndex(swC)] == swC))
        {
            return false;
        }

        return true;
    }
}
