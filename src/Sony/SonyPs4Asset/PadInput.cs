/*
 * Turns stick and button input read through HistoryInput into one bitmask of directions and the
 * shot button, and maps logical button names to the alternate names used when the layout is
 * swapped. GetGameInput reads the analog stick first and uses digital axis signs only inside the
 * dead zone. The shot edge bit comes from comparing with the mask kept from the previous call.
 * Update must be given the elapsed time so the six repeat trackers advance before the IsRepeat
 * queries read them.
 */
using UnityEngine;

public class PadInput
{
	// Repeat
	static RepeatInfo	m_repeatU = new RepeatInfo("Vertical", true, true, false);
	static RepeatInfo	m_repeatD = new RepeatInfo("Vertical", false, true, false);
	static RepeatInfo	m_repeatL = new RepeatInfo("Horizontal", false, true, false);
	static RepeatInfo	m_repeatR = new RepeatInfo("Horizontal", true, true, false);
	static RepeatInfo	m_repeatA = new RepeatInfo("Auto", true, false, true);
	static RepeatInfo	m_repeatA1 = new RepeatInfo("Auto1", true, false, true);

	/// <summary>
	/// Holds the whole mask from the last GetGameInput call, so a second call in the same frame
	/// sees no new press.
	/// </summary>
	static ulong	m_oldKeyState = 0;		// 直前のキーの押下状態（Edge判定に利用）


	/// <summary>
	/// Each PadDefine.Button value is a bit position, and a 64-bit shift count wraps at 64, so enum
	/// values must stay below 64.
	/// </summary>
	static ulong GetButtonFlag(PadDefine.Button button)
	{
		ulong	flag = 1;
		int	shiftVal = (int)button;
		return flag << shiftVal;
	}

	public static ulong GetGameInput()
	{
		ulong	keyState = 0;

		// 左右回転対応
		bool		isInputDirectionBace = false;
		float		downX = GetAxisValue("Horizontal");
		float		downY = GetAxisValue("Vertical");
		// Any axis past 0.3 either way counts as analog input and skips the digital fallback
		// below.
		float		analogThreshold = 0.3f;

		if (downY > analogThreshold || downY < -analogThreshold || downX > analogThreshold || downX < -analogThreshold)
		{
			isInputDirectionBace = true;

			// スティックの水平方向を０度とした角度を求める(-180<角度<180)
			float	angle = Mathf.Rad2Deg * Mathf.Atan2(downY, downX);

			// The special-cased title uses 120-degree horizontal sectors and 60-degree vertical
			// ones, while other titles use four 90-degree sectors. For a stick at (0.5, 0.5) the
			// angle is 45, which gives right here but up for other titles. Exactly one direction
			// bit is set either way.
			if (Title.GetName().CompareTo("Galaga") == 0)
			{
				if (angle >= -60f && angle < 60f)
				{
					keyState |= GetButtonFlag(PadDefine.Button.lRight);
				}
				else if (angle >= 120 || angle < -120f)
				{
					keyState |= GetButtonFlag(PadDefine.Button.lLeft);
				}
				else if (angle >= 60 && angle < 120)
				{
					keyState |= GetButtonFlag(PadDefine.Button.lUp);
				}
				else if (angle >= -120f && angle < -60f)
				{
					keyState |= GetButtonFlag(PadDefine.Button.lDown);
				}
			}
			else
			{
				// 上下
				if (angle >= 45f && angle < 135f)
				{
					keyState |= GetButtonFlag(PadDefine.Button.lUp);
				}
				else if (angle >= -135f && angle < -45f)
				{
					keyState |= GetButtonFlag(PadDefine.Button.lDown);
				}

				// 左右
				if (angle >= -45f && angle < 45f)
				{
					keyState |= GetButtonFlag(PadDefine.Button.lRight);
				}
				else if (angle >= 135f || angle < -135f)
				{
					keyState |= GetButtonFlag(PadDefine.Button.lLeft);
				}
			}
		}

		// Only the sign of the raw axes counts here. Other titles can set two bits for a diagonal,
		// while the special-cased title checks up and down only when there is no horizontal input.
		if (!isInputDirectionBace)
		{
			if (Title.GetName().CompareTo("Galaga") == 0)
			{
				bool	isNegative = IsNegativeStatus("Horizontal");
				bool	isPositive = IsPositiveStatus("Horizontal");

				// ギャラガはアーケードに準拠した方向操作
				// 斜め操作を行った時に、必ず左右優先する
				if (isNegative || isPositive)
				{
					// Left
					if (isNegative)
					{
						keyState |= GetButtonFlag(PadDefine.Button.lLeft);
					}

					if (isPositive)
					{
						keyState |= GetButtonFlag(PadDefine.Button.lRight);
					}
				}

				// Up or Down
				if (!isNegative && !isPositive)
				{
					if (IsPositiveStatus("Vertical"))
					{
						keyState |= GetButtonFlag(PadDefine.Button.lUp);
					}

					if (IsNegativeStatus("Vertical"))
					{
						keyState |= GetButtonFlag(PadDefine.Button.lDown);
					}
				}
			}
			else
			{
				// Up or Down
				if (IsPositiveStatus("Vertical"))
				{
					keyState |= GetButtonFlag(PadDefine.Button.lUp);
				}

				if (IsNegativeStatus("Vertical"))
				{
					keyState |= GetButtonFlag(PadDefine.Button.lDown);
				}

				// Left
				if (IsNegativeStatus("Horizontal"))
				{
					keyState |= GetButtonFlag(PadDefine.Button.lLeft);
				}

				// Right
				if (IsPositiveStatus("Horizontal"))
				{
					keyState |= GetButtonFlag(PadDefine.Button.lRight);
				}
			}
		}

		// Shot
		bool	isInputButton1 = IsInputStatus("Shot");
		// When the shot button isn't held, the special-cased title can still fire from the
		// auto-fire repeat state.
		if (!isInputButton1)
		{
			isInputButton1 = IsAutoShotTitle(Title.GetName());
		}

		// Button1
		if (isInputButton1)
		{
			keyState |= GetButtonFlag(PadDefine.Button.button1);
		}

		// Button1 Edge
		if ((m_oldKeyState & GetButtonFlag(PadDefine.Button.button1)) == 0 && (keyState & GetButtonFlag(PadDefine.Button.button1)) != 0)
		{
			// Set only on a call where button1 is on after being off in the previous call's mask.
			keyState |= GetButtonFlag(PadDefine.Button.button1Edge);
		}

		// Saved after the edge test so the next call compares against this call's held state.
		m_oldKeyState = keyState;

		return keyState;
	}

	public static bool IsDebugInputDown(KeyCode key)
	{
		return Input.GetKeyDown(key);
	}

	public static bool IsInput(string button, bool isAllController = false)
	{
		return HistoryInput.IsButtonDown(EffectKeyConfig(button));
	}

	public static bool IsInputStatus(string button)
	{
		return HistoryInput.IsButton(EffectKeyConfig(button));
	}

	public static bool IsPositiveStatus(string button)
	{
		return 0 < GetValue(button);
	}

	public static bool IsNegativeStatus(string button)
	{
		return 0 > GetValue(button);
	}

	public static float GetValue(string button)
	{
		return HistoryInput.GetAxisRaw(button);
	}

	private static float GetAxisValue(string button)
	{
		return HistoryInput.GetAxis(button);
	}


	/// <summary>
	/// On PS4 builds for the JP region, the default setting of 0 selects the alternate names Shot1
	/// and Auto1, and a positive setting keeps the plain names. Elsewhere only a positive setting
	/// selects them. Submit, Cancel and their screen variants are always swapped on that platform
	/// and region. Any other name comes back unchanged.
	/// </summary>
	static string EffectKeyConfig(string str)
	{
		// ボタンの押下判定を変える場合
		// Example：　Shot:Buttonを押したらPadInput.IsInput("Shot")の戻り値がtrueになる
		bool	isChangeButtonSet = IsChangeButtonSet();

		// 押されたらtrueを返すボタンを変更する
		// aButton
		// Example： Button0ボタンが押されたらPadInput.IsInput("Shot")をtrueに変更する
		if (str.CompareTo("Shot") == 0)
		{
			if ((isChangeButtonSet && UserSettingsManager.GetParam(UserSettings.eCommon.shot) == 0)
				|| (!isChangeButtonSet && UserSettingsManager.GetParam(UserSettings.eCommon.shot) > 0))
			{
				return "Shot1";
			}
		}

		else if (str.CompareTo("Auto") == 0)
		{
			if ((isChangeButtonSet && UserSettingsManager.GetParam(UserSettings.eCommon.autoShot) == 0)
				|| (!isChangeButtonSet && UserSettingsManager.GetParam(UserSettings.eCommon.autoShot) > 0))
			{
				return "Auto1";
			}
		}

		if (isChangeButtonSet)
		{
			if (str.CompareTo("Submit") == 0)
			{
				return "Submit1";
			}
			if (str.CompareTo("Cancel") == 0)
			{
				return "Cancel1";
			}
			if (str.CompareTo("ScreenSubmit") == 0)
			{
				return "ScreenSubmit1";
			}
			if (str.CompareTo("ScreenCancel") == 0)
			{
				return "ScreenCancel1";
			}
		}

		return str;
	}

	/// <summary>
	/// All six trackers advance by the same time; the repeat queries below only read their state,
	/// so they reflect the last call to this.
	/// </summary>
	public static void Update(float time)
	{
		m_repeatU.Update(time);
		m_repeatD.Update(time);
		m_repeatL.Update(time);
		m_repeatR.Update(time);
		m_repeatA.Update(time);
		m_repeatA1.Update(time);
	}

	public static float IRepeatU()
	{
		return m_repeatU.m_timer;
	}

	public static float IRepeatD()
	{
		return m_repeatD.m_timer;
	}

	public static bool IsRepeatU()
	{
		return m_repeatU.m_isOn;
	}

	public static bool IsRepeatD()
	{
		return m_repeatD.m_isOn;
	}

	public static bool IsRepeatL()
	{
		return m_repeatL.m_isOn;
	}

	public static bool IsRepeatR()
	{
		return m_repeatR.m_isOn;
	}

	/// <summary>
	/// Follows the same key-config choice as shot input, reading the Auto1 tracker when Auto maps
	/// to it.
	/// </summary>
	public static bool IsRepeatA()
	{
		if (EffectKeyConfig("Auto").CompareTo("Auto1") == 0)return m_repeatA1.m_isOn;
		return m_repeatA.m_isOn;
	}

	public static bool IsInputPause()
	{
		return IsInput("Pause");
	}

	public static bool IsAutoShotTitle(string title)
	{
		return (title.CompareTo("Galaga") == 0 && IsRepeatA());
	}

	/// <summary>
	/// True only when the PS4 player runtime and the JP destination hold together.
	/// </summary>
	public static bool IsChangeButtonSet()
	{
		if (Platform.IsPS4() && Destination.IsJP())
		{
			return true;
		}
		return false;
	}
}
