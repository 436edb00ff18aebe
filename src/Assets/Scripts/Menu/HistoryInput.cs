/*
 * Latches gamepad input between fixed 1/60-second ticks. Update copies any axis above a threshold
 * and any pressed button into static dictionaries. The values stay there until Reset clears them,
 * so a press seen on any frame can still be read at the next tick. Init creates the dictionaries
 * and key lists once, and Update and Reset need it to run first. The getters only read the latched
 * values, and a name not in a dictionary throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ゲームパッド状況履歴から入力判定
/// </summary>
public class HistoryInput
{
	// トリガー系の入力を管理するディクショナリ
	// (今は実際に読み取る値と間隔を開けたときに伝える値を分けて連続入力をなくしている)
	static public Dictionary<string, float> fAxisRaw;
	/// <summary>
	/// fAxis holds the smoothed GetAxis values and fAxisRaw the GetAxisRaw values; each keeps the
	/// last reading whose magnitude passed the threshold.
	/// </summary>
	static public Dictionary<string, float> fAxis;

	static public Dictionary<string, bool> bButton;
	static public Dictionary<string, bool> bButtonDown;

	/// <summary>
	/// These key lists are copied from the dictionaries so that Update and Reset can write values
	/// by key inside a loop. Writing while looping over a dictionary's own Keys would invalidate
	/// the enumerator.
	/// </summary>
	static List<string> listKeysAxis = null;
	static List<string> listKeysAxisRaw = null;
	static List<string> listKeysButton = null;
	static List<string> listKeysButtonDown = null;

	// 今はタッチパネルの親軸はジョイスティック反応をしている可能性があるから、
	// ここで反応しないようにしている
	// 閾値は操作によっては拾いたいときもあるのでここに定義

	static float threshold = 0.3f;

	// 更新周期の経過時間
	static float time = 0.0f;

	// 入力システム初期化
	static public void Init()
	{
		// time is reset on every call, but the dictionaries are built only when null.
		time = 0.0f;

		// アナログスティック系
		if( fAxis == null ){
			fAxis = new Dictionary<string, float>();
			{
				fAxis.Add("Horizontal",0.0f);
				fAxis.Add("Vertical",  0.0f);
			}
		}

		// 完全オンオフのトリガー系
		if( fAxisRaw == null ){

			fAxisRaw = new Dictionary<string, float>();
			{

				fAxisRaw.Add("Horizontal", 0.0f);

				fAxisRaw.Add("Vertical", 0.0f);

				fAxisRaw.Add("Auto",  0.0f);
				fAxisRaw.Add("Auto1", 0.0f);

				fAxisRaw.Add("ScanLine",0.0f);

				fAxisRaw.Add("ScreenPosX", 0.0f);
				fAxisRaw.Add("ScreenPosY", 0.0f);

				fAxisRaw.Add("ScreenScaleX", 0.0f);
				fAxisRaw.Add("ScreenScaleY", 0.0f);

				fAxisRaw.Add("ScanLineInc",0.0f);
				fAxisRaw.Add("ScanLineDec",0.0f);
			}
		}

		// 押している間ずっとオンになるフラグ
		if( bButton == null ){

			bButton = new Dictionary<string, bool>();
			{

				bButton.Add("ScreenScaleXYL",false);
				bButton.Add("ScreenScaleXYR",false);

				bButton.Add("Shot",false);
				bButton.Add("Shot1",false);
			}
		}

		// 押した瞬間にオンになるフラグ
		if( bButtonDown == null ){

			bButtonDown = new Dictionary<string, bool>();
			{

				bButtonDown.Add("Pause",false);
				bButtonDown.Add("Pause1",false);
				bButtonDown.Add("Submit",false);
				bButtonDown.Add("Submit1",false);
				bButtonDown.Add("Cancel",false);
				bButtonDown.Add("Cancel1",false);
				bButtonDown.Add("LeaderboardGenreL",false);
				bButtonDown.Add("LeaderboardGenreR",false);
				bButtonDown.Add("ScreenRot",false);
				bButtonDown.Add("ScreenSubmit",false);
				bButtonDown.Add("ScreenSubmit1",false);
				bButtonDown.Add("WindowSize",false);
				bButtonDown.Add("ScreenDefault",false);
				bButtonDown.Add("ScreenCancel",false);
				bButtonDown.Add("ScreenCancel1",false);
				bButtonDown.Add("Account",false);
				bButtonDown.Add("Indicator",false);
			}
		}

		// 上のディクショナリのkeyをリストで持っている
		if( listKeysAxis == null ){
			listKeysAxis = new List<string>(fAxis.Keys);
		}
		
		if( listKeysAxisRaw == null ){
			listKeysAxisRaw = new List<string>(fAxisRaw.Keys);
		}
		
		if( listKeysButton == null ){
			listKeysButton = new List<string>(bButton.Keys);
		}
		
		if( listKeysButtonDown == null ){
			listKeysButtonDown = new List<string>(bButtonDown.Keys);
		}
	}

	/// <summary>
	/// ゲームパッド(キーボードに変換されてる)の状態が分かる情報を消す
	/// </summary>
	static public void Reset()
	{
		foreach( string str in listKeysAxis ){
			fAxis[str] = 0.0f;
		}
		
		foreach( string str in listKeysAxisRaw ){
			fAxisRaw[str] = 0.0f;
		}
		
		foreach( string str in listKeysButton ){
			bButton[str] = false;
		}
		
		foreach( string str in listKeysButtonDown ){
			bButtonDown[str] = false;
		}
	}

	static bool IsInvertJoystickVertical( string str )
	{
		// Only the Vertical axis is inverted, and only when the user setting is nonzero.
		return (str=="Vertical" && UserSettingsManager.GetParam(UserSettings.eCommon.isInvertUpsidedownControl)!=0);
	}

	/// <summary>
	/// 一定周期(デフォルト60fps)でゲームパッドの状態をチェックする
	/// (一定距離スワイプしたときにオンにするとかの仕組みができる)
	/// </summary>
	/// <param name="updateTime">更新時間</param>
	/// <returns></returns>
	static public bool Update( float updateTime )
	{
		// 上下左右系
		foreach( string str in listKeysAxis ){

			float v = Input.GetAxis(str);
			// A reading at or below 0.3 in magnitude is ignored rather than stored as zero, so the
			// last stronger value stays until Reset. For example, 0.8 followed by 0.2 leaves 0.8.
			if( Mathf.Abs(v) > threshold){
				if(IsInvertJoystickVertical(str)){
					v = -v;
				}
				fAxis[str] = v;
			}
		}

		foreach( string str in listKeysAxisRaw ){

			float v = Input.GetAxisRaw(str);
			if( Mathf.Abs(v) > threshold){
				if(IsInvertJoystickVertical(str)){
					v = -v;
				}
				fAxisRaw[str] = v;
			}
		}

		// 押されている間ずっとオンになるボタン
		foreach( string str in listKeysButton ){

			bool b = Input.GetButton(str);
			if(b){
				// Only true is ever written here, so a released button reads true until Reset.
				bButton[str] = true;
			}
		}

		// 押してから離されるまでずっとオンになるボタン
		foreach( string str in listKeysButtonDown ){

			bool b = Input.GetButtonDown(str);
			if(b){
				bButtonDown[str] = true;
			}
		}

		// time adds up frame durations, and one tick is subtracted once it reaches 1/60 second,
		// keeping the remainder. With 0.02-second frames, the first call returns true and leaves
		// about 0.0033. Each call uses up at most one tick, so a 0.05-second frame returns true
		// and carries about 0.033 into the next call.
		time += updateTime;
		if(time < 1.0f / 60.0f){
			return false;
		}
		time -= 1.0f / 60.0f;
		return true;
	}

	/// <summary>
	/// キャラの移動に使う上下左右系の軸を取る
	/// (-1.0～1.0の間で値が変化していく)
	/// </summary>
	/// <param name="name">軸の名前</param>
	/// <returns></returns>
	static public float GetAxis( string name )
	{
		// Returns the latched value, not the current stick position.
		return fAxis[name];
	}

	/// <summary>
	/// カーソルの移動に使うAutoとかメニュー切り替えの軸を取る
	/// (-1.0,1.0の間で値が変化していく)
	/// </summary>
	/// <param name="name">軸の名前</param>
	/// <returns></returns>
	static public float GetAxisRaw( string name )
	{
		return fAxisRaw[name];
	}

	/// <summary>
	/// 特定の画面オプションのソフトウェア切り替え(スクレイキングとノーマルとか)で使うボタン
	/// (押している間この値をtrueにする)
	/// </summary>
	/// <param name="name">名前</param>
	/// <returns></returns>
	static public bool IsButton( string name )
	{
		return bButton[name];
	}

	/// <summary>
	/// 決定ボタン、キャンセルボタンなどの瞬間的に使う押下を検知するボタン
	/// (一度押したらまとめてやってくれる)
	/// </summary>
	/// <param name="name">名前</param>
	/// <returns></returns>
	static public bool IsButtonDown( string name )
	{
		return bButtonDown[name];
	}
}
