/*
 * Holds Dig Dug's current setting choices, one eDipSW value per category in an 11-slot array.
 * GetDipswIndex maps any eDipSW value to its category slot, SetDipsw stores the value in that
 * slot, and GetDipswAll and GetDipswByIndex read the slots back. SetDefault fills the slots with
 * default choices, GetSelectableStart gives the first enum value of a named category, and
 * IsAdvantageSettings reports whether three checked slots differ from those defaults.
 */
using System;
using UnityEngine;

/// <summary>
/// Dipswの初期設定.
/// </summary>
public class DipswDigdug : Dipsw
{
	/// <summary>
	/// One slot for each category index GetDipswIndex can return, 0 to 10.
	/// </summary>
	private const int SETTINGS_NUM = 11;

	public DipswDigdug()
	{
	}

	public override int GetDipswIndex(int sw)
	{
		// Stays -1 for values with no category, such as DipSW_MaxNum or DipSW_SetEnd; SetDipsw
		// with such a value then indexes m_settings at -1 and throws IndexOutOfRangeException.
		int index = -1;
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
			index = 0;
			break;
		case eDipSW.DipSW_Life_1:
		case eDipSW.DipSW_Life_2:
		case eDipSW.DipSW_Life_3:
		case eDipSW.DipSW_Life_5:
			index = 1;
			break;
		case eDipSW.DipSW_Continue_On:
		case eDipSW.DipSW_Continue_Off:
			index = 2;
			break;
		case eDipSW.DipSW_AttractSound_On:
		case eDipSW.DipSW_AttractSound_Off:
			index = 3;
			break;
		case eDipSW.Extend_SW_SelfTestScreen_On:
		case eDipSW.Extend_SW_SelfTestScreen_Off:
			index = 4;
			break;
		case eDipSW.Extend_SW_PlayMode_Normal:
		case eDipSW.Extend_SW_PlayMode_1POnly:
			index = 5;
			break;
		case eDipSW.Extend_SW_CoinSystem_Normal:
		case eDipSW.Extend_SW_CoinSystem_Disable:
			index = 6;
			break;
		case eDipSW.Extend_SW_Stage256Bugfix_On:
		case eDipSW.Extend_SW_Stage256Bugfix_Off:
			index = 7;
			break;
		case eDipSW.Extend_SW_Version_Old:
		case eDipSW.Extend_SW_Version_New:
			index = 8;
			break;
		case eDipSW.Extend_SW_StageAfter100Bugfix_On:
		case eDipSW.Extend_SW_StageAfter100Bugfix_Off:
			index = 9;
			break;
		case eDipSW.Extend_SW_OldVersionBugfix_On:
		case eDipSW.Extend_SW_OldVersionBugfix_Off:
			index = 10;
			break;
		}

		if (index < 0) {
			Debug.LogError("GetDipswIndex  not found : " + sw);
		}

		return index;
	}

	public override int[] GetDipswAll()
	{
        // Returns the live array, not a copy, so writes through it change the stored settings.
        return m_settings;
	}

	public override int GetDipswByIndex(int index)
	{
		// index must be 0 to 10; a slot never set holds 0, the value of DipSW_Extend_A.
		return m_settings[index];
	}

	public override void SetDefault()
	{
        // This class does not override SetDefaultControllerSettings, so the first call runs the
        // empty base version.
        SetDefaultControllerSettings();
        SetDefaultSoundSettings();
        SetDefaultGameSettings();
	}

	public override void SetDefaultSoundSettings()
	{
		//--- サウンド
        SetDipsw((int)DipswDigdug.eDipSW.DipSW_AttractSound_Off);
	}

	/// <summary>
	/// Fills every slot except 3, which the sound default sets; slot 0 gets Extend_G (6), slot 1
	/// Life_3 (10) and slot 8 Version_New (25), the three values IsAdvantageSettings compares
	/// against.
	/// </summary>
	public override void SetDefaultGameSettings()
	{
        //--- ATR設定
        SetDipsw((int)DipswDigdug.eDipSW.DipSW_Extend_G);

        SetDipsw((int)DipswDigdug.eDipSW.DipSW_Life_3);

        SetDipsw((int)DipswDigdug.eDipSW.DipSW_Continue_Off);

        //--- ADV設定
        SetDipsw((int)DipswDigdug.eDipSW.Extend_SW_SelfTestScreen_Off);
        SetDipsw((int)DipswDigdug.eDipSW.Extend_SW_PlayMode_1POnly);
        SetDipsw((int)DipswDigdug.eDipSW.Extend_SW_CoinSystem_Disable);

        SetDipsw((int)DipswDigdug.eDipSW.Extend_SW_Stage256Bugfix_On);
        SetDipsw((int)DipswDigdug.eDipSW.Extend_SW_Version_New);
        SetDipsw((int)DipswDigdug.eDipSW.Extend_SW_StageAfter100Bugfix_On);
        SetDipsw((int)DipswDigdug.eDipSW.Extend_SW_OldVersionBugfix_Off);
	}

    /// <summary>
    /// 設定
    /// </summary>
    /// <param name="sw"></param>
	public override void SetDipsw(int sw)
	{
        // Each call replaces the whole choice for its category, so a later value of the same
        // category wins.
        m_settings[GetDipswIndex(sw)] = sw;
	}

	/// <summary>
	/// カテゴリ設定の開始を求める.
	/// </summary>
	/// <param name="name"></param>
    public override int GetSelectableStart(string name)
    {
		// Returns the first enum value of the category, whose choices follow it consecutively, so
		// "Lives" gives 8 and DipSW_Life_3 is 8 + 2 = 10; names are compared with
		// string.CompareTo, and an unknown name logs an error and returns -1.
		int select = -1;

		if (IsMatch(name, "Extend"))
		{
			select = (int)eDipSW.DipSW_Extend_A;
		}
		else if (IsMatch(name, "Lives"))
		{
			select = (int)eDipSW.DipSW_Life_1;
		}
		else if (IsMatch(name, "Continue"))
		{
			select = (int)eDipSW.DipSW_Continue_On;
		}
		else if (IsMatch(name, "SoundAttract"))
		{
			select = (int)eDipSW.DipSW_AttractSound_On;
		}
		else if (IsMatch(name, "SelfTestScreen"))
		{
			select = (int)eDipSW.Extend_SW_SelfTestScreen_On;
		}
		else if (IsMatch(name, "PlayMode"))
		{
			select = (int)eDipSW.Extend_SW_PlayMode_Normal;
		}
		else if (IsMatch(name, "CoinSystem"))
		{
			select = (int)eDipSW.Extend_SW_CoinSystem_Normal;
		}
		else if (IsMatch(name, "Bug256"))
		{
			select = (int)eDipSW.Extend_SW_Stage256Bugfix_On;
		}
		else if (IsMatch(name, "Version"))
		{
			select = (int)eDipSW.Extend_SW_Version_Old;
		}
		else if (IsMatch(name, "Bug100"))
		{
			select = (int)eDipSW.Extend_SW_StageAfter100Bugfix_On;
		}
		else if (IsMatch(name, "OldVersionFix"))
		{
			select = (int)eDipSW.Extend_SW_OldVersionBugfix_On;
		}

		if (select < 0) {
			Debug.LogError("GetSelectableStart\tnot found : " + name);
		}

		return select;
    }

	/// <summary>
	/// 系統ごとの数字取得.
	/// </summary>
	/// <returns>The number.</returns>
	public override int GetNum()
	{
		return SETTINGS_NUM;
	}

    /// <summary>
    /// 各DipSWの数字の中で、セルフテスト画面OFFの部分を返す
    /// </summary>
    /// <returns></returns>
	public override int GetDipswSelfTestScreenOff()
	{
		// セルフテスト画面.
		return (int)eDipSW.Extend_SW_SelfTestScreen_Off;
	}

	
	public override bool IsAdvantageSettings()
	{
		int[] settingType = new [] {
			(int)eDipSW.DipSW_Extend_G,
			(int)eDipSW.DipSW_Life_3,
			(int)eDipSW.Extend_SW_Version_New,
		};

		// Returns false only when slots 0, 1 and 8 all hold Extend_G, Life_3 and Version_New; any
		// other value in one of them, including the all-zero state before defaults, returns true,
		// and the other slots are not checked.
		if (m_settings[GetDipswIndex(settingType[0])] == settingType[0]
		    && m_settings[GetDipswIndex(settingType[1])] == settingType[1]
		    && m_settings[GetDipswIndex(settingType[2])] == settingType[2]) {
			return false;
		}
		
		return true;
	}


    //各DipSW上の数字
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

        DipSW_Life_1,
        DipSW_Life_2,
        DipSW_Life_3,
        DipSW_Life_5,

        DipSW_Continue_On,
        DipSW_Continue_Off,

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

        Extend_SW_StageAfter100Bugfix_On,
        Extend_SW_StageAfter100Bugfix_Off,

        Extend_SW_OldVersionBugfix_On,
        Extend_SW_OldVersionBugfix_Off,
        
        /// <summary>
        /// Equals 30, one past the last real value; neither it nor DipSW_SetEnd has a category
        /// slot.
        /// </summary>
        DipSW_MaxNum,

        DipSW_SetEnd = -1,
    };

    int[] m_settings = new int[SETTINGS_NUM];
}
