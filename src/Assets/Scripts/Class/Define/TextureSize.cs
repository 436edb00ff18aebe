/*
 * Sets a RawImage's RectTransform size and anchored position from fixed tables keyed by a layout
 * type. AdjustXY looks the type up in the size table, replaces one axis with 1118 when the image's
 * texture name is listed in adjustW or adjustH, and writes sizeDelta; it then looks the type up in
 * the position table, shifts the right-hand menu items, and writes anchoredPosition. Both lookups
 * are linear searches over PictureAdjust entries, so a type missing from a table leaves that
 * property unchanged.
 */
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// テクスチャ（RawImage）のサイズ調整用スクリプト.
/// </summary>
public class TextureSize
{
    /// <summary>
    /// 調整する共通テクスチャタイプ.オリジナル座標,サイズ
    /// </summary>
    public enum eType
    {
        BG,     //背景
        FullHD, //フルHD固定ビデオ画像
        TopRights,//トップの右寄せ文字
        MenuTitle,//メニュータイトル
        /// <summary>
        /// The line variants grow by 64 in height per extra line (154, 218, up to 538) while their
        /// y drops by 32, half the growth, so y plus half the height stays 264 for every row count.
        /// </summary>
        MenuItem_Left_2line,
        MenuItem_Left_3line,
        MenuItem_Left_4line,
        MenuItem_Left_5line,
        MenuItem_Left_6line,    //メインのMENUアイテム
        MenuItem_Left_7line,
        MenuItem_Left_8line,
        /// <summary>
        /// The back plates follow the same rule, with heights from 240 rising by 64 and the same y
        /// values as the matching line entries.
        /// </summary>
        MenuItem_LeftBack_2,
        MenuItem_LeftBack_3,
        MenuItem_LeftBack_4,
        MenuItem_LeftBack_5,
        MenuItem_LeftBack_6,
        MenuItem_LeftBack_7,
        MenuItem_LeftBack_8,    //メインのMENUアイテム背景
        MenuCursor_Left,
        MenuCursor_Right,//メニューカーソル
        MenuExplain,   //左下の解説テキスト
        /// <summary>
        /// RightBack2 to 5 grow by 64 in height from 240 while y drops by 32; RightBack1 at 176
        /// high and y 219 fits the same line, since y plus half the height is 307 for all five.
        /// </summary>
        MenuItem_RightBack1,
        MenuItem_RightBack2,
        MenuItem_RightBack3,
        MenuItem_RightBack4,
        MenuItem_RightBack5,
        /// <summary>
        /// Right0 to Right4 all measure 650 by 64 and sit 64 apart in y, from 219 down to -37,
        /// before AdjustXY shifts them.
        /// </summary>
        MenuItem_Right0,
        MenuItem_Right1,
        MenuItem_Right2,
        MenuItem_Right3,
        MenuItem_Right4,
        MenuItem_ConfirmBg,
        MenuItem_ConfirmBgSuspend,
        MenuItem_ConfirmText,
        MenuItem_ConfirmTextSuspend,
        /// <summary>
        /// Cancel and OK are mirrored at x 192 and -192, both at y -257.
        /// </summary>
        MenuItem_ConfirmCursorCancel,
        MenuItem_ConfirmCursorOk,
	//ランキング画面
        MenuItem_LeaderboardText,
	    MenuItem_LeaderboardWindow,
        MenuItem_LeaderboardRank,
        MenuItem_LeaderboardGenre,
		MenuIndicator,
		MenuIndicatorPushA,
        AccountName,      
        /// <summary>
        /// MenuSelect0 shares MenuItem_Right0's value, so it finds Right0's size and position and
        /// gets the same right-hand shift.
        /// </summary>
        MenuSelect0 = MenuItem_Right0,
    }

    /// <summary>
    /// Texture names whose width becomes 1118 instead of the table width; the match is exact and
    /// case-sensitive.
    /// </summary>
    static string[] adjustW = 
    {
        //大きさ変更 W
        "game_sett_item_002",
    };
    /// <summary>
    /// Texture names whose height becomes 1118; these are checked only when the name is not in
    /// adjustW, so at most one axis changes.
    /// </summary>
    static string[] adjustH =
    {
        //大きさ変更 H
        "top_n_conf_001",
        "game_paus_conf_001",//ポーズ文言
        "game_paus_conf_002",
        "game_paus_conf_003",
        "game_opti_conf_000",
        "game_sett_conf_001",

    };

    /// <summary>
    /// オリジナル座標/サイズテキストデータ
    /// </summary>
    static readonly PictureAdjust[] picutureSize =
    {
        new PictureAdjust(eType.BG,                 1920,1080 ),
        new PictureAdjust(eType.FullHD,             1920,1080 ),
        new PictureAdjust(eType.TopRights,          1600,  64 ),
        new PictureAdjust(eType.MenuTitle,          1920,1080 ),
        new PictureAdjust(eType.MenuItem_Left_2line, 778, 154 ),
        new PictureAdjust(eType.MenuItem_Left_3line, 778, 218 ),
        new PictureAdjust(eType.MenuItem_Left_4line, 778, 282 ),
        new PictureAdjust(eType.MenuItem_Left_5line, 778, 346 ),
        new PictureAdjust(eType.MenuItem_Left_6line, 778, 410 ),
        new PictureAdjust(eType.MenuItem_Left_7line, 778, 474 ),
        new PictureAdjust(eType.MenuItem_Left_8line, 778, 538 ),
        new PictureAdjust(eType.MenuItem_LeftBack_2, 864, 240 ),
        new PictureAdjust(eType.MenuItem_LeftBack_3, 864, 304 ),
        new PictureAdjust(eType.MenuItem_LeftBack_4, 864, 368 ),
        new PictureAdjust(eType.MenuItem_LeftBack_5, 864, 432 ),
        new PictureAdjust(eType.MenuItem_LeftBack_6, 864, 496 ),
        new PictureAdjust(eType.MenuItem_LeftBack_7, 864, 560 ),
        new PictureAdjust(eType.MenuItem_LeftBack_8, 864, 624 ),
        new PictureAdjust(eType.MenuCursor_Left,     678,  64 ),
        new PictureAdjust(eType.MenuCursor_Right,    552,  64 ),
        new PictureAdjust(eType.MenuExplain,        1554, 200 ),
        new PictureAdjust(eType.MenuItem_RightBack1, 734, 176 ),
        new PictureAdjust(eType.MenuItem_RightBack2, 736, 240 ),
        new PictureAdjust(eType.MenuItem_RightBack3, 736, 304 ),
        new PictureAdjust(eType.MenuItem_RightBack4, 736, 368 ),
        new PictureAdjust(eType.MenuItem_RightBack5, 736, 432 ),
        new PictureAdjust(eType.MenuItem_Right0,     650,  64 ),
        new PictureAdjust(eType.MenuItem_Right1,     650,  64 ),
        new PictureAdjust(eType.MenuItem_Right2,     650,  64 ),
        new PictureAdjust(eType.MenuItem_Right3,     650,  64 ),
        new PictureAdjust(eType.MenuItem_Right4,     650,  64 ),
        new PictureAdjust(eType.MenuItem_ConfirmBg,              1454,  854 ),
        new PictureAdjust(eType.MenuItem_ConfirmBgSuspend,       1600,  368 ),
        new PictureAdjust(eType.MenuItem_ConfirmText,            1400,  800 ),
        new PictureAdjust(eType.MenuItem_ConfirmTextSuspend,     1400,  282 ),
        new PictureAdjust(eType.MenuItem_ConfirmCursorCancel,     320,   64 ),
        new PictureAdjust(eType.MenuItem_ConfirmCursorOk,         320,   64 ),
        new PictureAdjust(eType.MenuItem_LeaderboardWindow,		 1602,	716 ),
        new PictureAdjust(eType.MenuItem_LeaderboardText,		 1554,	108 ),
        new PictureAdjust(eType.MenuItem_LeaderboardRank,		 1426,	 40 ),
        new PictureAdjust(eType.MenuItem_LeaderboardGenre,		  500,	 64 ),
		new PictureAdjust(eType.MenuIndicator,		              1600,	 64 ),
		new PictureAdjust(eType.MenuIndicatorPushA,		          1600,	 64 ),
		new PictureAdjust(eType.AccountName,                        552,   64 ),
    };

    /// <summary>
    /// オリジナル座標/位置テキストデータ
    /// </summary>
    static readonly PictureAdjust[] picturePosition =
    {
        new PictureAdjust(eType.TopRights,          -55,  450 ),
        new PictureAdjust(eType.MenuTitle,            0,    0 ),
        new PictureAdjust(eType.MenuItem_Left_2line,-388,  187 ),
        new PictureAdjust(eType.MenuItem_Left_3line,-388,  155 ),
        new PictureAdjust(eType.MenuItem_Left_4line,-388,  123 ),
        new PictureAdjust(eType.MenuItem_Left_5line,-388,   91 ),
        new PictureAdjust(eType.MenuItem_Left_6line,-388,   59 ),
        new PictureAdjust(eType.MenuItem_Left_7line,-388,   27 ),
        new PictureAdjust(eType.MenuItem_Left_8line,-388,   -5 ),
        new PictureAdjust(eType.MenuItem_LeftBack_2,-388,  187 ),
        new PictureAdjust(eType.MenuItem_LeftBack_3,-388,  155 ),
        new PictureAdjust(eType.MenuItem_LeftBack_4,-388,  123 ),
        new PictureAdjust(eType.MenuItem_LeftBack_5,-388,   91 ),
        new PictureAdjust(eType.MenuItem_LeftBack_6,-388,   59 ),
        new PictureAdjust(eType.MenuItem_LeftBack_7,-388,   27 ),
        new PictureAdjust(eType.MenuItem_LeftBack_8,-388,   -5 ),
        new PictureAdjust(eType.MenuCursor_Left,    -388,   64 ),
        new PictureAdjust(eType.MenuCursor_Right,    389,   64 ),
        new PictureAdjust(eType.MenuExplain,           0, -337 ),
        new PictureAdjust(eType.MenuItem_RightBack1, 389,  219 ),
        new PictureAdjust(eType.MenuItem_RightBack2, 389,  187 ),
        new PictureAdjust(eType.MenuItem_RightBack3, 389,  155 ),
        new PictureAdjust(eType.MenuItem_RightBack4, 389,  123 ),
        new PictureAdjust(eType.MenuItem_RightBack5, 389,   91 ),
        new PictureAdjust(eType.MenuItem_Right0,     388,  219 ),
        new PictureAdjust(eType.MenuItem_Right1,     388,  155 ),
        new PictureAdjust(eType.MenuItem_Right2,     388,   91 ),
        new PictureAdjust(eType.MenuItem_Right3,     388,   27 ),
        new PictureAdjust(eType.MenuItem_Right4,     388,  -37 ),
        new PictureAdjust(eType.MenuItem_ConfirmBg,         0,   21 ),
        new PictureAdjust(eType.MenuItem_ConfirmBgSuspend,  0, -300 ),
        new PictureAdjust(eType.MenuItem_ConfirmText,       0,   21 ),
        new PictureAdjust(eType.MenuItem_ConfirmTextSuspend,0, -300 ),
        new PictureAdjust(eType.MenuItem_ConfirmCursorCancel, 192, -257),
        new PictureAdjust(eType.MenuItem_ConfirmCursorOk,    -192, -257),
        new PictureAdjust(eType.MenuItem_LeaderboardWindow,   0, -78),
        new PictureAdjust(eType.MenuItem_LeaderboardText,	  0, 221),
		new PictureAdjust(eType.MenuIndicator,               55, -489),
		new PictureAdjust(eType.MenuIndicatorPushA,           0, -340),
        new PictureAdjust(eType.AccountName,              -606,   450),
    };

    /// <summary>
    /// 描画位置とサイズ設定
    /// </summary>
    /// <param name="image"></param>
    /// <param name="type"></param>
    public static void AdjustXY(RawImage image, eType type)
    {
        // Starts at zero and reaches the RectTransform only if the type has a size entry.
        Vector2 xy = new Vector2();
        
        //サイズ
        if (GetPictureSize(ref xy, type) == true)
        {
            //ここで一部のものだけサイズ調整する
            if (image.texture != null)
            {                
                // Only here does the texture name matter; an image with no texture keeps the table
                // size.
                AdjustWidthHeight(ref xy, image.texture.name);
            }
            image.GetComponent<RectTransform>().sizeDelta = xy;
        }


        //描画位置

        Vector3 Position = new Vector3();
        if (GetPicturePosition(ref Position,type) == true)
        {
            float x = Position.x;
            float y = Position.y;
            
            // メニューボタン
            if (type == eType.MenuItem_Right0 ||
                type == eType.MenuItem_Right1 ||
                type == eType.MenuItem_Right2 ||
                type == eType.MenuItem_Right3 ||
                type == eType.MenuItem_Right4)
            {
                // Subtracting -194.5 moves the item right, so MenuItem_Right0 at (388, 219) ends
                // at (582.5, -1781).
                x -= (-194.5f);
                y -= 2000.0f;
            }
            
            // anchoredPosition is a Vector2, so the z of the Vector3 is dropped.
            image.GetComponent<RectTransform>().anchoredPosition = new Vector3(x, y, 0);
        }

    }

    /// <summary>
    /// 格納サイズの変更
    /// </summary>
    /// <param name="xyScale"></param>
    /// <param name="name"></param>
    static void AdjustWidthHeight(ref Vector2 xyScale,string name)
    {
        foreach( var item in adjustW )
        {
            if( name.Equals(item) == true )
            {
                // Only the width is replaced, so a 650 by 64 entry becomes 1118 by 64.
                xyScale.x = 1118;
                return;
            }
        }

        foreach( var item in adjustH )
        {
            if( name.Equals(item) == true )
            {
                xyScale.y = 1118;
                return;
            }
        }
        return;
    }

    /// <summary>
    /// 元データデータサイズの取得
    /// </summary>
    /// <param name="xy"></param>
    /// <param name="type"></param>
    static bool GetPictureSize(ref Vector2 xy, eType type)
    {
        // Returns the first entry whose type matches; every eType member has a size entry, so this
        // is false only for a value cast from outside the enum.
        foreach (PictureAdjust adjust in picutureSize)
        {
            if (adjust.type == type)
            {
                xy.x = adjust.x;
                xy.y = adjust.y;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 元データの位置を求める
    /// </summary>
    /// <param name="xyz"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    static bool GetPicturePosition(ref Vector3 xyz, eType type)
    {
        // BG, FullHD, MenuItem_LeaderboardRank and MenuItem_LeaderboardGenre have no position
        // entry, so for them this returns false and AdjustXY leaves the anchored position
        // unchanged.
        foreach (PictureAdjust adjust in picturePosition)
        {
            if (adjust.type == type)
            {
                xyz.x = adjust.x;
                xyz.y = adjust.y;
                xyz.z = 0;
                return true;
            }
        }
        return false;
    }
}

// 画像の種類と位置の組
public struct PictureAdjust
{
	/// <summary>
	/// Serves both tables: x and y are width and height in picutureSize and anchored coordinates in
	/// picturePosition.
	/// </summary>
	public TextureSize.eType type;
	public int x;
	public int y;

	public PictureAdjust(TextureSize.eType t, int X, int Y)
	{
		type = t;
		x = X;
		y = Y;
	}
}
