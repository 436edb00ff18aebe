/*
 * Converts layout slots given in 1920x1080 reference pixels into sizes for the current UI
 * resolution and writes them to RawImage rect transforms. AdjustXY reads the UI size from
 * ScreenTransform, scales it with GetVector2 and passes the result to SetXY or SetXYsmall. Those
 * two shrink the size, keeping its aspect, so it fits within 960x540. Adjust is a separate path
 * that produces scale factors from the texture base size instead of a pixel size.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextureSize
{
	/// <summary>
	/// Each value selects one size entry. GetVector2 and Adjust each cover only some values, and
	/// unlisted values fall to their defaults.
	/// </summary>
	public enum eType
	{
		NONE = -1,			// なし
		FullHD = 0,
		AdjStreetPass,          // プラグイン参加の参加イラスト

		AdjUIButtonSmall,
		AdjUIButton,            // Back ボタン用
		AdjClear,
		AdjClearB,
		AdjGameOver,
		AdjGameOverB,
		AdjScore,
		AdjScoreB,

		Result_AdjUIButtonSmall,
		Result_AdjUIButton,

        MsPacmanDX,             // ゲームスタートの画面

		RankingEntry,
		Result,
		Result_Score,       // Result Score in Full HD
		Result_ScoreB,
		Result_Number,      // 最上段の数値用
		Result_NumberB,
		Result_Ranking,
		Result_RankingB,
		Result_Replay,
		Result_ReplayB,
		Result_NewRecord,       // リザルト画面のニューレコード表記。
		Result_NewRecordB,      // リザルト画面のニューレコード表記。

        MenuIndicator,      // Full HD 参照 Select SCREEN インジケータ Image をリサイズ
        MenuIndicatorPushA, // Full HD 参照 PUSH A インジケータ Image をリサイズ
        MenuIndicatorPushAB, // Full HD 参照 PUSH A インジケータ Image をリサイズ

		SelectScreen,

		TopLogo,
		TopRights,
		TopButton,

		LanguageHard,
		LanguageSoft,

		StatusText,

		PageBefore,
		PageAfter,

		LeftPoint,
		RightPoint,

		General_NumberText,		// General 中の Number

		Eye_Mini,			// イラストギャラリー ---> eye_mini

		TopMenu,			// CG GALLERY ラベル
        

        MainLogo,           // ロゴのサイズ
        TopDynamic,         // Top 画面の動的な表示


		EmergencyPreparation,	// Emergency Preparation
	};

    /// <summary>
    /// Each case scales the slot's reference pixels by resX/1920 and resY/1080. For example,
    /// TopRights at 1280x720 gives 1818*1280/1920 = 1212 by 51*720/1080 = 34.
    /// </summary>
    public static Vector2 GetVector2(eType type, int resX, int resY)
	{
		// NONE and any type without a case return this 960x540 default, whatever the resolution.
		Vector2 ret = new Vector2( 960f, 540f );
		
		switch(type)
        {
            case TextureSize.eType.NONE:
                break;

            case TextureSize.eType.FullHD:
                // The whole UI size is returned, so at 1920x1080 SetXY then halves it to 960x540.
                ret.x = (float)resX;
			    ret.y = (float)resY;
			    break;

            case TextureSize.eType.AdjUIButtonSmall:
			    ret.x = (float) resX * 170f / 1920f;   
			    ret.y = (float) resY *  64f / 1080f;     
			    break;
		    case TextureSize.eType.AdjUIButton:
			    ret.x = (float) resX *  330f / 1920f;    
			    ret.y = (float) resY *  128f / 1080f;    
			    break;
		    case TextureSize.eType.AdjClear:
			    ret.x = (float) resX *  567f / 1920f;
			    ret.y = (float) resY *   78f / 1080f;
			    break;
		    case TextureSize.eType.AdjClearB:
			    ret.x = (float) resX *  600f / 1920f;
			    ret.y = (float) resY *  100f / 1080f;
			    break;
		    case TextureSize.eType.AdjGameOver:
			    ret.x = (float) resX *  370f / 1920f;
			    ret.y = (float) resY *   70f / 1080f;
			    break;
		    case TextureSize.eType.AdjGameOverB:
			    ret.x = (float) resX *  700f / 1920f;
			    ret.y = (float) resY *  100f / 1080f;
			    break;
		    case TextureSize.eType.AdjScore:
			    ret.x = (float) resX *  229f / 1920f;
			    ret.y = (float) resY *   70f / 1080f;
			    break;
		    case TextureSize.eType.AdjScoreB:
			    ret.x = (float) resX *  400f / 1920f;
			    ret.y = (float) resY *  100f / 1080f;
			    break;
		    case TextureSize.eType.Result_AdjUIButtonSmall:
			    ret.x = (float) resX *  170f / 1920f;          // Raw Image 領域の指定
			    ret.y = (float) resY *   64f / 1080f;   
			    break;
		    case TextureSize.eType.Result_AdjUIButton:
			    ret.x = (float) resX *  330f / 1920f;          // Raw Image 領域の指定
			    ret.y = (float) resY *  128f / 1080f; 
			    break;
            case TextureSize.eType.MsPacmanDX:
                ret.x = (float) resX * 911f / 1920f;          // Raw Image 領域の指定
			    ret.y = (float) resY * 171f / 1080f;   
                break;

            case TextureSize.eType.TopLogo:
			    ret.x = (float) resX * 1867f / 1920f;          // Raw Image 領域の指定
			    ret.y = (float) resY * 1016f / 1080f;   
			    break;
		    case TextureSize.eType.TopRights:
			    ret.x = (float) resX * 1818f / 1920f;          // Raw Image 領域の指定
			    ret.y = (float) resY * 51f  / 1080f;
			    break;
		    case TextureSize.eType.TopButton:
			    ret.x = (float) resX *  911f / 1920f;           // Raw Image 領域の指定
			    ret.y = (float) resY *  171f / 1080f;           
			    break;

            case TextureSize.eType.MenuIndicator:
			    ret.x = (float) resX *  600f / 1920f;          // Raw Image 領域の指定
			    ret.y = (float) resY *  116f / 1080f;          
			    break;
		    case TextureSize.eType.MenuIndicatorPushA:
			    ret.x = (float) resX * 668f / 1920f;          // Raw Image 領域の指定
			    ret.y = (float) resY * 133f / 1080f;          
                break;
		    case TextureSize.eType.MenuIndicatorPushAB:
			    ret.x = (float) resX * 148f / 1920f;          // Raw Image 領域の指定
			    ret.y = (float) resY * 148f / 1080f; 
			    break;
        
            case TextureSize.eType.LanguageHard:
			    ret.x = (float) resX *  330f / 1920f;
			    ret.y = (float) resY *  120f / 1080f; 
			    break;
		    case TextureSize.eType.LanguageSoft:
			    ret.x = (float) resX *  350f / 1920f;
			    ret.y = (float) resY *  110f / 1080f; 
			    break;
			
		    case TextureSize.eType.StatusText:
			    ret.x = (float) resX *  360f / 1920f;
			    ret.y = (float) resY *   50f / 1080f; 
			    break;
		    case TextureSize.eType.PageBefore:
			    ret.x = (float) resX *  150f / 1920f;        
			    ret.y = (float) resY *  150f / 1080f; 
			    break;
		    case TextureSize.eType.PageAfter:
			    ret.x = (float) resX *  150f / 1920f;        
			    ret.y = (float) resY *  150f / 1080f; 
			    break;
		    case TextureSize.eType.LeftPoint:
			    ret.x = (float) resX *   40f / 1920f;
			    ret.y = (float) resY *   40f / 1080f; 
			    break;
		    case TextureSize.eType.RightPoint:
			    ret.x = (float) resX *   40f / 1920f;
			    ret.y = (float) resY *   40f / 1080f; 
			    break;
		    case TextureSize.eType.General_NumberText:
			    ret.x = (float) resX *   40f / 1920f;        
			    ret.y = (float) resY *   40f / 1080f; 
			    break;
		    case TextureSize.eType.Eye_Mini:				// イラストギャラリー ---> eye_mini
			    ret.x = (float) resX *  170f / 1920f;
			    ret.y = (float) resY *   64f / 1080f; 
			    break;
		    case TextureSize.eType.TopMenu:				// CG GALLERY ラベル
			    ret.x = (float) resX *  238f / 1920f;
			    ret.y = (float) resY *  100f / 1080f; 
				break;
			case TextureSize.eType.EmergencyPreparation:
			    // resX is cast to float before the multiply, so these integer literals still use
			    // float arithmetic.
			    ret.x = (float) resX * 804 / 1920f;
			    ret.y = (float) resY * 102 / 1080f; 
				break;
			case TextureSize.eType.RankingEntry:
			    ret.x = (float) resX * 1265 / 1920f;
			    ret.y = (float) resY * 56 / 1080f; 
				break;
			case TextureSize.eType.Result:
			    ret.x = (float) resX * 1243 / 1920f;
			    ret.y = (float) resY *  164 / 1080f; 
			    break;
		    case TextureSize.eType.Result_Score:
			    ret.x = (float) resX *  333f / 1920f;
                ret.y = (float) resY *   75f / 1080f;
                break;
		    case TextureSize.eType.Result_ScoreB:
			    ret.x = (float) resX *  600f / 1920f;
			    ret.y = (float) resY *  100f / 1080f;
			    break;
            case TextureSize.eType.Result_NewRecord:
                ret.x = (float) resX *  400f / 1920f;
                ret.y = (float) resY *  106f / 1080f;
                break;
            case TextureSize.eType.Result_NewRecordB:
                ret.x = (float) resX *  400f / 1920f;
                ret.y = (float) resY *  106f / 1080f;
                break;
            case TextureSize.eType.Result_ReplayB:
                ret.x = (float) resX *  333f / 1920f;
                ret.y = (float) resY *   75f / 1080f;
                break;
            case TextureSize.eType.Result_RankingB:
                ret.x = (float) resX *  333f / 1920f;
                ret.y = (float) resY *   75f / 1080f;
                break;

            case TextureSize.eType.SelectScreen:
			    // Twice the UI size. At 1920x1080 this gives 3840x2160, which SetXY divides by 4
			    // down to 960x540.
			    ret.x = (float) resX *  3840f / 1920f;
			    ret.y = (float) resY *  2160f / 1080f;
			    break;
            
		    case TextureSize.eType.AdjStreetPass:          // プラグイン参加の参加イラスト
                // A zero size here makes SetXY give the image a zero sizeDelta.
                ret.x = 0f;
                ret.y = 0f;
                break;


        default:
            break;
        }

        return ret;
    }

	/// <summary>
	/// Writes per-type scale factors through the ref parameters. These come from the ratio of
	/// 1920x1080 to the base texture size of the current texture type. NONE leaves the caller's
	/// values unchanged, and unlisted types get 1 and 1.
	/// </summary>
	public static void Adjust(TextureSize.eType type, ref float xSmall, ref float ySmall)
	{
		// The texture type is used directly as an index into both SIZEX_BASE and SIZEY_BASE.
		int index = (int)ScreenTransform.GetTextureType();
		
		float xRate = 1920f / GraphicsTexture.SIZEX_BASE[index];
		float yRate = 1080f / GraphicsTexture.SIZEY_BASE[index];
		
		switch( type )
        {
            case TextureSize.eType.NONE:
                break;

        case TextureSize.eType.FullHD:
			    xSmall = xRate;
			    ySmall = yRate;
			    break;



		    case TextureSize.eType.MenuIndicator:
			    xSmall = xRate * 600f / 1920f;          // Raw Image 領域の指定
			    ySmall = yRate * 116f / 1080f;
			    break;
		    case TextureSize.eType.MenuIndicatorPushA:
			    xSmall = xRate * 465f / 1920f;          // Raw Image 領域の指定
			    ySmall = yRate * 130f / 1080f;
                break;
		    case TextureSize.eType.MenuIndicatorPushAB:
			    xSmall = xRate * 148f / 1920f;          // Raw Image 領域の指定
			    ySmall = yRate * 148f / 1080f;
			    break;

            case TextureSize.eType.MainLogo:
                // For MainLogo and TopDynamic each fraction equals 1, so the result is just xRate
                // and yRate.
                xSmall = xRate * 540f / 540f;          // Raw Image 領域の指定
			    ySmall = yRate * 150f / 150f;          
			    break;
		    case TextureSize.eType.TopDynamic:
                xSmall = xRate * 540f / 540f;          // Raw Image 領域の指定
			    ySmall = yRate * 258f / 258f;
                break;



            case TextureSize.eType.AdjStreetPass:          // プラグイン参加の参加イラスト
                xSmall = 0f;
                ySmall = 0f;
                break;


        default:
			    xSmall = 1f;
			    ySmall = 1f;
			    break;
		}
	}


	public static void AdjustXY( RawImage image, eType type)	
	{
		// The UI size is truncated to int before scaling, so a width of 1919.6 is treated as 1919.
		Vector2 UISize = ScreenTransform.GetUISize();
		TextureSize.SetXY(image, TextureSize.GetVector2(type, (int) UISize.x, (int) UISize.y));
	}

	// 1/4 をしたい時用に、明示的な補正係数をつける。
	public static void AdjustXY( RawImage image, eType type, float adjustment )	
	{
		// The adjustment only changes the cap in SetXYsmall; the target size from GetVector2 is
		// the same as in the two-argument AdjustXY.
		Vector2 UISize = ScreenTransform.GetUISize();
		TextureSize.SetXYsmall(image, TextureSize.GetVector2(type, (int) UISize.x, (int) UISize.y), adjustment);
	}

	public static void AdjustPoint( RawImage image, eType type, int x, int y )
	{
		Vector3 point;

		point.x = x;
		point.y = y;
		point.z = 0f;

		// anchoredPosition3D is set to (x, y, 0), placing the image relative to its anchors.
		RectTransform rt = (RectTransform)image.rectTransform;
		rt.anchoredPosition3D = point;
    }

	/// <summary>
	/// Divides by the largest of x/960, y/540 and 1, so the result fits within 960x540 with the
	/// aspect kept. Smaller sizes pass unchanged. For example, 1920x1080 gives a limit of 2 and
	/// becomes 960x540, while 600x116 stays as it is.
	/// </summary>
	public static void SetXY( RawImage image, Vector2 pos ){
		float limit = Mathf.Max( pos.x/960f, pos.y/540f, 1f );	// 比較して最大値を返す
		RectTransform rt = (RectTransform)image.rectTransform;
		rt.sizeDelta = new Vector2( pos.x/limit, pos.y/limit );
	}	
	
	public static void SetXYsmall( RawImage image, Vector2 pos, float adjustment ){
		// The adjustment scales both ratios, so the cap becomes 960/adjustment by 540/adjustment.
		// With 0.25, a 1920x1080 size gives ratios of 0.5, the limit stays 1, and the size is
		// kept. An adjustment of 1 behaves like SetXY.
		float limit = Mathf.Max( (pos.x/960f) * adjustment, (pos.y/540f) * adjustment, 1f );	// 比較して最大値を返す
		RectTransform rt = (RectTransform)image.rectTransform;
		rt.sizeDelta = new Vector2( pos.x/limit, pos.y/limit );
	}	
}


