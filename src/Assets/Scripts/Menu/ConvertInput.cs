/*
 * Maps logical button names to fixed joystick 1 buttons and answers pressed and held queries
 * through Unity's Input. Init builds the table only while it is null, so later calls keep it and
 * do not hit duplicate-key errors from Add. Several names share one button; for example, Submit,
 * Shot and ScreenSubmit all use button 0.
 */
using System.Collections.Generic;
using UnityEngine;

// ボタン配置変え用のダミーの判定クラス

public class ConvertInput
{
	static Dictionary<string, KeyCode> convertData;

	// 入れ替え用データ初期化
	static public void Init()
	{
		// 決定ボタンとキャンセルボタンを逆にしたとき用

		if( convertData==null ){
			convertData = new Dictionary<string, KeyCode>();
			{
				convertData.Add("Submit",KeyCode.Joystick1Button0);
				convertData.Add("Cancel",KeyCode.Joystick1Button1);

				convertData.Add("Shot",KeyCode.Joystick1Button0);
				convertData.Add("Shot1",KeyCode.Joystick1Button1);

				convertData.Add("Auto",KeyCode.Joystick1Button2);
				convertData.Add("Auto1",KeyCode.Joystick1Button3);

				convertData.Add("Pause",KeyCode.Joystick1Button7);

				convertData.Add("Account",KeyCode.Joystick1Button2);

				convertData.Add("ScreenSubmit",KeyCode.Joystick1Button0);
				convertData.Add("ScreenCancel",KeyCode.Joystick1Button1);

				convertData.Add("ScreenScaleXYR",KeyCode.Joystick1Button5);
				convertData.Add("ScreenScaleXYL",KeyCode.Joystick1Button4);

				convertData.Add("ScreenRot",KeyCode.Joystick1Button3);
				convertData.Add("ScreenDefault",KeyCode.Joystick1Button2);

				convertData.Add("LeaderboardGenreR",KeyCode.Joystick1Button5);
				convertData.Add("LeaderboardGenreL",KeyCode.Joystick1Button4);
			}
		}
	}

	/// <summary>
	/// 入れ替え用の判定
	/// </summary>
	/// <param name="str">文字列</param>
	/// <returns></returns>
	static public bool GetConvertedButtonDown( string str )
	{
		// Init must have run, and the name must be in the table, or the dictionary indexer throws
		// KeyNotFoundException.
		return Input.GetKeyDown(convertData[str]);
	}

	static public bool GetConvertedButton( string str )
	{
		return Input.GetKey(convertData[str]);
	}
}
