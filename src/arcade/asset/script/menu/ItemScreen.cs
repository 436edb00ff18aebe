/*
 * Handles a menu page where the player adjusts the game screen. Each frame, Update reads pad axes
 * and buttons and changes stored user settings: size, scan lines, position, background, rotation
 * and window size. SetScreenValue applies one stored setting to the scene. Scene references are
 * cached in the shared static ScreenInfo and m_sceneGame by Initialize, which the constructor and
 * SetScreenValue call before using them. Size, rotation and background changes all end in
 * SetBgSize, so the background images follow the screen's scale. UpdateScreenFullResolution keeps
 * the stored window size in step with the platform's full-screen state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemScreen : ItemBase
{
	/// <summary>
	/// Shared by all instances. It is set by Initialize only when a "Scene" object is found, and
	/// used by Update, Begin and SetAlpha.
	/// </summary>
	private static SceneGame m_sceneGame = null;

	public ItemScreen( string[] data, MenuManager menuManager )
		: base( data, menuManager )
	{
		// Runs before SetAlpha so that m_sceneGame has already been looked up.
		Initialize ();

		SetAlpha( false );
	}

	/// <summary>
	/// Last full-screen state seen by UpdateScreenFullResolution, so that method reacts only to
	/// transitions.
	/// </summary>
	private static bool m_isFullScreen = false;

	/// <summary>
	/// The position and size axis tests use a 0.8 threshold, so only a near-full stick push counts.
	/// </summary>
	private bool IsInputPosL()
	{
		bool bIsInput = PadInput.GetValue( "ScreenPosX" ) < -0.8f;
		return bIsInput;
	}

	private bool IsInputPosR()
	{
		bool bIsInput = PadInput.GetValue( "ScreenPosX" ) > 0.8f;
		return bIsInput;
	}

	/// <summary>
	/// Up is the negative Y axis here, while IsInputScaleU below uses the positive one.
	/// </summary>
	private bool IsInputPosU()
	{
		bool bIsInput = PadInput.GetValue( "ScreenPosY" ) < -0.8f;
		return bIsInput;
	}
	private bool IsInputPosD()
	{
		bool bIsInput = PadInput.GetValue( "ScreenPosY" ) > 0.8f;
		return bIsInput;
	}

	private bool IsInputScaleL()
	{
		bool bIsInput = PadInput.GetValue( "ScreenScaleX" ) < -0.8f;
		return bIsInput;
	}
	private bool IsInputScaleR()
	{
		bool bIsInput = PadInput.GetValue( "ScreenScaleX" ) > 0.8f;
		return bIsInput;
	}
	private bool IsInputScaleU()
	{
		bool bIsInput = PadInput.GetValue( "ScreenScaleY" ) > 0.8f;
		return bIsInput;
	}
	private bool IsInputScaleD()
	{
		bool bIsInput = PadInput.GetValue( "ScreenScaleY" ) < -0.8f;
		return bIsInput;
	}
	private bool IsInputScaleOutLRUD()
	{
		bool bIsInput = PadInput.IsInputStatus( "ScreenScaleXYL" );
		return bIsInput;
	}
	private bool IsInputScaleInLRUD()
	{
		bool bIsInput = PadInput.IsInputStatus( "ScreenScaleXYR" );
		return bIsInput;
	}

	/// <summary>
	/// True on the ScanLine button's positive status, or, failing that, on any negative ScanLineInc
	/// value. IsInputScanLineD mirrors this with the opposite signs.
	/// </summary>
	private bool IsInputScanLineU()
	{
		bool bIsInput = PadInput.IsPositiveStatus( "ScanLine" );
		if( !bIsInput )
		{
			bIsInput = PadInput.GetValue( "ScanLineInc" ) < 0.0f;
		}
		return bIsInput;
	}
	private bool IsInputScanLineD()
	{
		bool bIsInput = PadInput.IsNegativeStatus( "ScanLine" );
		if( !bIsInput )
		{
			bIsInput = PadInput.GetValue( "ScanLineInc" ) > 0.0f;
		}
		return bIsInput;
	}

	private bool IsInputRot()
	{
		bool bIsInput = PadInput.IsInput( "ScreenRot", false );
		return bIsInput;
	}
	private bool IsInputBG()
	{
		bool bIsInput = PadInput.IsInput( "ScreenSubmit", false );
		return bIsInput;
	}

	private bool IsInputWindowSize()
	{
		bool bIsInput = false;
		bIsInput = PadInput.IsInput( "WindowSize", false );
		return bIsInput;
	}

	private bool IsInputDefault()
	{
		bool bIsInput = PadInput.IsInput( "ScreenDefault", false );
		return bIsInput;
	}

	public override void Update( Item item )
	{
		// Cancel hides the background, returns to the previous page, and skips every adjustment
		// this frame.
		bool bIsInput = PadInput.IsInput( "ScreenCancel", false );
		if( bIsInput )
		{
			AudioPlayer.Cancel();
			m_sceneGame.SetDisplayBG( false );
			m_menuManager.SetNextPage( -1, true );
		}
		else
		{
			UpdateScreen ();
		}
	}

	private void UpdateScreen()
	{
		bool bIsInput = false;

		// Cycles 0→1→2→3→0. For example, a stored 3 gives ++param 4, and 4 % 4 is 0. The
		// resolution is applied here and then stored.
		if( IsInputWindowSize() )
		{
			AudioPlayer.Decide();

			int param = (int)UserSettingsManager.GetParam( UserSettings.eCommon.windowSize );
			int newParam = ++param % 4;

			SetWindowSize( newParam );

			UserSettingsManager.SetParam( "windowSize", newParam );
			bIsInput = true;
		}

		// Step size for the scale branches; position and scan line use steps of 1.
		int inc = 6;

		// The else-if chain applies at most one of scan line, both-axis scale, width or height per
		// frame.
		if( IsInputScanLineU() || IsInputScanLineD() )
		{
			// 走査線
			int param = (int)UserSettingsManager.GetParam( UserSettings.eCommon.scanLine );

			int calc = 1;
			if( IsInputScanLineD() )
			{
				calc = -calc;
			}
			int newParam = param + calc;
			// A new value is stored only when isAbleU accepts it and it stays below 128. The input
			// still counts as handled either way.
			if( UserSettings.isAbleU( newParam ) && newParam < 128 )
			{
				AudioPlayer.Param();
				UserSettingsManager.SetParam( "scanLine", newParam );
			}
			bIsInput = true;
		}
		else
		if( IsInputScaleOutLRUD() || IsInputScaleInLRUD() )
		{
			// 縦横幅調節
			if( IsInputScaleOutLRUD() )
			{
				// ScaleOut lowers both values by 6 together. Each is stored only if both pass
				// isAbleU, so this branch changes both or neither.
				inc = -inc;
			}

			int paramH = (int)UserSettingsManager.GetParam( UserSettings.eCommon.sizeH );
			int paramW = (int)UserSettingsManager.GetParam( UserSettings.eCommon.sizeW );
			
			int newParamH = paramH + inc;
			int newParamW = paramW + inc;
			if( UserSettings.isAbleU( newParamH ) && UserSettings.isAbleU( newParamW ) )
			{
				AudioPlayer.Param();
				UserSettingsManager.SetParam( "sizeH", newParamH );
				UserSettingsManager.SetParam( "sizeW", newParamW );
			}
			bIsInput = true;
		}
		else if( IsInputScaleL() || IsInputScaleR() )
		{
			// 横幅調節
			if( IsInputScaleL() )
			{
				inc = -inc;
			}

			// Go by the keys, not the words: SetScreen maps sizeW to localScale.y and sizeH to
			// localScale.x.
			int param = (int)UserSettingsManager.GetParam( UserSettings.eCommon.sizeW );
			
			int newParam = param + inc;
			if( UserSettings.isAbleU( newParam ) )
			{
				AudioPlayer.Param();
				UserSettingsManager.SetParam( "sizeW", newParam );
			}
			bIsInput = true;
		}
		else if( IsInputScaleU() || IsInputScaleD() )
		{
			// 縦幅調節
			if( IsInputScaleU() )
			{
				// Up shrinks the sizeH value (inc becomes -6) and down grows it.
				inc = -inc;
			}

			int param = (int)UserSettingsManager.GetParam( UserSettings.eCommon.sizeH );
			
			int newParam = param + inc;
			if( UserSettings.isAbleU( newParam ) )
			{
				AudioPlayer.Param();
				UserSettingsManager.SetParam( "sizeH", newParam );
			}
			bIsInput = true;
		}

		// Any handled window, scan line or scale input ends the frame here. Position, background,
		// rotation and default are read only when none of those fired.
		if( bIsInput )
		{
			return;
		}

		if( IsInputPosD() || IsInputPosU() )
		{
			// 表示位置調節
			int calc = 1;
			// Down lowers posH by 1 and up raises it. Vertical and horizontal can both change in
			// one frame because these are separate ifs.
			if( IsInputPosD() )
			{
				calc = -calc;
			}

			int param = (int)UserSettingsManager.GetParam( (int)UserSettings.eCommon.posH );
			int newParam = param + calc;
			if( UserSettings.isAbleU( newParam ) )
			{
				AudioPlayer.Param();
				UserSettingsManager.SetParam( "posH", newParam );
			}
		}
		if( IsInputPosL() || IsInputPosR() )
		{
			// 表示位置調節
			int calc = 1;
			if( IsInputPosL() )
			{
				calc = -calc;
			}

			int param = (int)UserSettingsManager.GetParam( (int)UserSettings.eCommon.posW );
			int newParam = param + calc;
			if( UserSettings.isAbleU( newParam ) )
			{
				AudioPlayer.Param();
				UserSettingsManager.SetParam( "posW", newParam );
			}
		}

		if( IsInputBG() )
		{
			AudioPlayer.Decide();

			// Picks the image after the one now enabled: 0→1, 1→2, 2→0. With none enabled, the
			// pattern stays 0.
			int pattern = 0;
			if( ScreenInfo.m_bgImage[0].enabled )
			{
				pattern = 1;
			}
			else
			if( ScreenInfo.m_bgImage[1].enabled )
			{
				pattern = 2;
			}
			else
			if( ScreenInfo.m_bgImage[2].enabled )
			{
				pattern = 0;
			}

			// Resizes before the new choice is stored, so all three images share the screen's
			// current scale.
			SetBgSize();

			UserSettingsManager.SetParam( "bg", pattern );
		}

		if( IsInputRot() )
		{
			AudioPlayer.Decide();

			int param = (int)UserSettingsManager.GetParam( UserSettings.eCommon.screenRot );
			// Same 0–3 wrap as the window size; even values count as "_yoko" in
			// GetScreenRotationFileName.
			int newParam = ++param % 4;

			UserSettingsManager.SetParam( "screenRot", newParam );
		}

		if( IsInputDefault() )
		{
			AudioPlayer.Decide();
			UserSettingsManager.SetDefaultScreen();
		}
	}

	/// <summary>
	/// Applies one named setting to the scene objects cached in ScreenInfo; names not listed leave
	/// the scene unchanged. Initialize must have filled ScreenInfo first.
	/// </summary>
	private static void SetScreen( string str, int newValue, bool isSetWindowSize = true )
	{
		if( str.CompareTo( "sizeH" ) == 0 )
		{
			// Stored sizes map to scale as original + 2 × value, never below the original. With an
			// original x of 100, value 6 gives 112; value -6 gives 88, which is clamped to 100.
			newValue *= 2;
			newValue += (int)ScreenInfo.m_scaleOriginal.x;
			if( newValue < (int)ScreenInfo.m_scaleOriginal.x )
			{
				newValue = (int)ScreenInfo.m_scaleOriginal.x;
			}
			ScreenInfo.m_screenTransform.localScale = new Vector3( newValue, ScreenInfo.m_screenTransform.localScale.y, ScreenInfo.m_screenTransform.localScale.z );
			
			SetBgSize();
		}
		else
		if( str.CompareTo( "sizeW" ) == 0 )
		{
			newValue *= 2;
			newValue += (int)ScreenInfo.m_scaleOriginal.y;
			if( newValue < (int)ScreenInfo.m_scaleOriginal.y )
			{
				newValue = (int)ScreenInfo.m_scaleOriginal.y;
			}
			ScreenInfo.m_screenTransform.localScale = new Vector3( ScreenInfo.m_screenTransform.localScale.x, newValue, ScreenInfo.m_screenTransform.localScale.z );
			
			SetBgSize();
		}
		else
		if( str.CompareTo( "scanLine" ) == 0 )
		{
			SetScanLine( newValue );
		}
		else
		if( str.CompareTo( "posH" ) == 0 )
		{
			// Positions are stored offset by 127. A value of 127 keeps the original position (set
			// to 0 by Initialize), and 130 moves it by 3 units.
			newValue -= 127;
			newValue += (int)ScreenInfo.m_posOriginal.y;
			ScreenInfo.m_screenTransform.localPosition = new Vector3( ScreenInfo.m_screenTransform.localPosition.x, newValue, ScreenInfo.m_screenTransform.localPosition.z );
		}
		else
		if( str.CompareTo( "posW" ) == 0 )
		{
			newValue -= 127;
			newValue += (int)ScreenInfo.m_posOriginal.x;
			ScreenInfo.m_screenTransform.localPosition = new Vector3( newValue, ScreenInfo.m_screenTransform.localPosition.y, ScreenInfo.m_screenTransform.localPosition.z );
		}
		else
		if( str.CompareTo( "bg" ) == 0 )
		{
			// newValue must be a valid index into m_bgImage, which Initialize fills with three
			// images, so 0 to 2.
			foreach( RawImage bgImage in ScreenInfo.m_bgImage )
			{
				bgImage.enabled = false;
			}
			
			SetBgSize();
			
			ScreenInfo.m_bgImage[ newValue ].enabled = true;
		}
		else
		if( str.CompareTo( "screenRot" ) == 0 )
		{
			// Rotation changes which axes SetBgSize swaps, so the background is resized
			// afterwards.
			ArcadeController.RotateScreen( newValue );
			SetBgSize();
		}
		else
		if( str.CompareTo( "windowSize" ) == 0 )
		{
			// 解像度セット
			if( isSetWindowSize )
			{
				// isSetWindowSize lets a caller apply the other settings without touching the
				// resolution.
				SetWindowSize( newValue );
			}
		}
	}

	public override void Begin()
	{
		base.Begin();

		// The background is shown while this page is open; Update's cancel path hides it again.
		m_sceneGame.SetDisplayBG( true );
	}

	public override void End( int next )
	{
		// Reverses the SetAlpha(false) done in the constructor.
		SetAlpha( true );
	}

	private void SetAlpha( bool isEnable )
	{
		m_sceneGame.SetPanelAlpha( isEnable );
	}

	private static void SetScanLine( int scanLine )
	{
		ArcadeController.SetScaneLineValue( scanLine );
	}

	/// <summary>
	/// Re-finds the scene objects on each call and clears the background list before refilling it,
	/// so repeated calls add no duplicates. The original position is zero and the original scale is
	/// copied from ArcadeController; if "ArcadeScreenQuad" is missing, those keep their previous
	/// values.
	/// </summary>
	public static void Initialize()
	{
		GameObject screen = GameObject.Find( "ArcadeScreenQuad" );
		if( screen )
		{
			ScreenInfo.m_screenTransform = screen.GetComponentInChildren<Transform>();
			
			ScreenInfo.m_posOriginal.x = 0.0f;
			ScreenInfo.m_posOriginal.y = 0.0f;
			ScreenInfo.m_posOriginal.z = 0.0f;
			
			ScreenInfo.m_scaleOriginal.x = ArcadeController.m_originalScale.x;
			ScreenInfo.m_scaleOriginal.y = ArcadeController.m_originalScale.y;
			ScreenInfo.m_scaleOriginal.z = ArcadeController.m_originalScale.z;
		}

		{
			// Order matters: the list index is the stored "bg" value, with BG0 at 0 through BG2 at
			// 2.
			ScreenInfo.m_bgImage.Clear ();
			ScreenInfo.m_bgImage.Add (GameObject.Find ("BG0").GetComponent<RawImage> ());
			ScreenInfo.m_bgImage.Add (GameObject.Find ("BG1").GetComponent<RawImage> ());
			ScreenInfo.m_bgImage.Add (GameObject.Find ("BG2").GetComponent<RawImage> ());
		}

		GameObject scene = GameObject.Find( "Scene" );
		if( scene )
		{
			m_sceneGame = scene.GetComponentInChildren<SceneGame>();
		}
	}

	/// <summary>
	/// Entry point for applying a stored setting from outside. It refreshes the cached references
	/// first so SetScreen works on the current scene objects.
	/// </summary>
	public static void SetScreenValue( string str, int newValue, bool isSetWindowSize = true )
	{
		Initialize ();

		SetScreen( str, newValue, isSetWindowSize );
	}

	/// <summary>
	/// Scales every background image by the screen's current scale relative to its original,
	/// swapping the two rates for even rotation values. With the screen at 2× x and 1× y, images
	/// get (1, 2) when rotation is 0 and (2, 1) when it is 1.
	/// </summary>
	private static void SetBgSize()
	{
		Vector3 scale = ScreenInfo.m_screenTransform.localScale;

		float scaleRateH = scale.x / ScreenInfo.m_scaleOriginal.x;
		float scaleRateV = ScreenInfo.m_screenTransform.localScale.y / ScreenInfo.m_scaleOriginal.y;

		int param = (int)UserSettingsManager.GetParam( UserSettings.eCommon.screenRot );
		bool isTurn = GetScreenRotationFileName( param ).CompareTo( "_yoko" ) == 0;
		foreach( RawImage bgImage in ScreenInfo.m_bgImage )
		{
			if( isTurn )
			{
				bgImage.transform.localScale = new Vector3( scaleRateV, scaleRateH, 1.0f );
			}
			else
			{
				bgImage.transform.localScale = new Vector3( scaleRateH, scaleRateV, 1.0f );
			}
		}
	}

	/// <summary>
	/// Even patterns give "_yoko" and odd ones "_tate"; for example, 2 gives "_yoko" and 3 gives
	/// "_tate".
	/// </summary>
	public static string GetScreenRotationFileName( int pattern )
	{
		if( pattern % 2 == 0 )
		{
			return "_yoko";
		}

		return "_tate";
	}

	/// <summary>
	/// Values 0 to 3 map to 1280×720, 640×360 and 1920×1080 windowed, then 1920×1080 full screen.
	/// Other values change nothing.
	/// </summary>
	private static void SetWindowSize( int newValue )
	{
		if( newValue == 0 ) Screen.SetResolution( 1280, 720, false );
		else if( newValue == 1 ) Screen.SetResolution( 640, 360, false );
		else if( newValue == 2 ) Screen.SetResolution( 1920, 1080, false );
		else if( newValue == 3 ) Screen.SetResolution( 1920, 1080, true );
	}
	/// <summary>
	/// Inverse of SetWindowSize, read from the live screen state. Full screen gives 3 and a
	/// matching windowed resolution gives its index. Any other resolution returns the passed value
	/// unchanged.
	/// </summary>
	public static int GetRealWindowSize( int windowSize )
	{
		int result = windowSize;

		{
			int screenWidth = Screen.width;
			int screenHeight = Screen.height;

			if( Screen.fullScreen )																		// フルスクリーン
			{
				result = 3;
			}
			else if( screenWidth == 1280 && screenHeight == 720 )		// ウインドウサイズ
			{
				result = 0;
			}
			else if( screenWidth == 640 && screenHeight == 360 )		// ウインドウサイズ
			{
				result = 1;
			}
			else if( screenWidth == 1920 && screenHeight == 1080 )	// ウインドウサイズ
			{
				result = 2;
			}
		}

		return result;
	}
	/// <summary>
	/// Mirrors outside full-screen toggles into the stored setting. Entering full screen stores and
	/// applies 3 unless 3 is already stored. Leaving it reapplies the stored windowed size if that
	/// is below 3, and a stored 3 is left as is.
	/// </summary>
	public static void UpdateScreenFullResolution()
	{
		// フルスクリーン変更もユーザー設定変更に
		int fullScreen = 3;

		if( !m_isFullScreen && Screen.fullScreen )
		{
			m_isFullScreen = true;

			byte value = UserSettingsManager.GetParam( UserSettings.eCommon.windowSize );
			if( value != fullScreen )
			{
				UserSettingsManager.SetParam( "windowSize", fullScreen );
				SetWindowSize( fullScreen );
			}
		}
		else
		if( m_isFullScreen && !Screen.fullScreen )
		{
			m_isFullScreen = false;

			byte value = UserSettingsManager.GetParam( UserSettings.eCommon.windowSize );
			if( value < fullScreen )
			{
				SetWindowSize( UserSettingsManager.GetParam( UserSettings.eCommon.windowSize ) );
			}
		}
	}
}
