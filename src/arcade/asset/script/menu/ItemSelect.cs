/*
 * Drives one left/right option row on a menu page. The constructor builds the choice list from the
 * item's data row, reads the current choice from user settings or dip switches, and shows it as a
 * texture or, for the sound test, as a number. Update cycles the choice with wrap-around and
 * writes it back, or moves to another item. Begin and End show and hide the shared arrows and undo
 * the sound test setup. Lives items report to the menu manager when their last choice is picked;
 * Extend items switch to a second block of choices when SetLivesChanged is called on them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemSelect : ItemBase
{
	GameObject		m_selectArrowL = null;
	GameObject		m_selectArrowR = null;
	RawImage		m_image = null;
	int				m_select = 0;
	/// <summary>
	/// Offset added to the 0-based choice when reading or writing dip switches and when picking the
	/// sound test id.
	/// </summary>
	int				m_startSelectable = 0;
	/// <summary>
	/// Count from the data's select_max column. When above zero, it limits cycling to the first
	/// block of m_textList, and the entries after it form the alternate block shown while
	/// m_isSelectOther is set.
	/// </summary>
	int 			m_explicitCount = 0;
	bool			m_isSelectOther = false;
	string			m_type = string.Empty;
	
	readonly List<string> m_textList = new List<string>();

	public ItemSelect( string[] data, int no, MenuManager menuManager )
		: base( data, menuManager )
	{
		m_type = ItemType.Get( data, ItemType.eType.select_type );
		if( ItemType.Get( data, ItemType.eType.select_max ).CompareTo( string.Empty ) != 0 )
		{
			// Read only when the column is non-empty; otherwise the count stays 0 and the whole
			// list is used.
			m_explicitCount = ItemType.GetInt( data, ItemType.eType.select_max );
		}

		if( IsSoundTest( m_type ) )
		{
			GameObject.Find( "BlackImage" ).GetComponent<Image>().enabled = true;
			
			AudioPlayer.BGMMenuStop();

			DllInterface.SetSoundTestStart( DipswManager.GetDipswSelfTestScreenOff() );
		}

		m_startSelectable = 0;
		if( !IsSoundTest( m_type ) && !IsUserSettings( m_type ) )
		{
			// Only dip-switch items get an offset; sound test and user-setting items index from 0.
			m_startSelectable = DipswManager.GetSelectableStart( m_type );
		}

		if( IsSoundTest( m_type ) )
		{
			int startCount = 1;
			int count = DllInterface.AccessGetSoundTestNum();
			// Sound test labels are 1-based: with 3 sounds, the list is "1", "2", "3".
			for( int i = startCount; i < count + startCount; ++i )
			{
				m_textList.Add( i.ToString() );
			}
		}
		else
		if( IsShotOrAutoShot( m_type ) && Platform.IsPS4() && !Destination.IsJP() )
		{
			// 自動連射・連射 PS4のみ
			m_textList.Add( ItemType.Get( data, (int)ItemType.eType.selectable1 ) );
			// Two entries, in the order selectable1 then selectable0.
			m_textList.Add( ItemType.Get( data, (int)ItemType.eType.selectable0 ) );
		}
		else
		{
			int startSelectable = (int)ItemType.eType.selectable0;
			for( int i = startSelectable; i < startSelectable + ItemType.selectable_max; ++i )
			{
				string text = ItemType.Get( data, i );
				// Empty columns are skipped, so the list packs the remaining choices together.
				if( text.CompareTo( string.Empty ) != 0 )
				{
					m_textList.Add( text );
				}
			}
		}

		// 位置の登録
		m_select = GetSelect ();
		
		// UIの位置調整
		m_image = m_menuManager.GetImageSelect( no );
		SetDisplayText( m_select );
		
		{
			TextureSize.AdjustXY( m_image, TextureSize.eType.MenuSelect0 + no );
		}
		
		if( IsSoundTest( m_type ) )
		{
			// Rows sit 64 units apart, going down from 219: item 0 is at 219 and item 2 at 91. The
			// texture image is then made transparent so only the number shows.
			int height = 219 - 64 * no;
			GameObject.Find( "NumberText" ).GetComponent<RectTransform>().anchoredPosition = new Vector2( 388.0f, height );
			GameObject.Find( "NumberText" ).GetComponent<Text>().enabled = true;
			m_image.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
		}

		// ソフトの矢印の位置調整
		m_selectArrowL = GameObject.Find( "SelectArrowL" );
		m_selectArrowR = GameObject.Find( "SelectArrowR" );
		m_selectArrowL.GetComponent<RawImage>().color = Color.yellow;
		m_selectArrowR.GetComponent<RawImage>().color = Color.yellow;
		SetArrowPosition();
	}

	public override void SetLivesChanged( bool isOther )
	{
		// Only an Extend item with an explicit count reacts, re-displaying its current position
		// from the chosen block.
		if( IsValidExplicitCount() && IsExtend( m_type ) )
		{
			// 明示設定の数があり延長選択
			m_isSelectOther = isOther;
			SetDisplayText( m_select );
		}
	}

	private bool IsValidExplicitCount()
	{
		return m_explicitCount > 0;
	}

	private void SetDisplayText( int select )
	{
		int setSelect = select;

		if( m_isSelectOther )
		{
			// With a count of 3 and position 1, the other block shows entry 4.
			setSelect += m_explicitCount;
		}

		string text = m_textList[ setSelect ];
		if( !IsSoundTest ( m_type ) )
		{
			// The text names a texture loaded through Title and FilePath; the sound test writes
			// the number text instead.
			Texture2D texture = Resources.Load ( FilePath.ConvertTextures ( Title.GetName (), text ) ) as Texture2D;
			m_image.texture = texture;
		}
		else
		{
			GameObject.Find( "NumberText" ).GetComponent<Text>().text = text;
		}
	}

	private int GetCount()
	{
		if( IsValidExplicitCount() )
		{
			return m_explicitCount;
		}
		return m_textList.Count;
	}

	private bool IsLives( string str )
	{
		return str.CompareTo( "Lives" ) == 0;
	}
	private bool IsExtend( string str )
	{
		return str.CompareTo( "Extend" ) == 0;
	}
	private bool IsSoundTest( string str )
	{
		return str.CompareTo( "SoundTest" ) == 0;
	}
	private bool IsShotOrAutoShot( string str )
	{
		return str.CompareTo( "shot" ) == 0 || str.CompareTo( "autoShot" ) == 0;
	}
	private bool IsUserSettings( string str )
	{
		return UserSettingsManager.IsUserSettings( str );
	}

	public override void Update( Item item )
	{
		bool bIsInput = PadInput.IsInput( "Cancel", false );
		if( bIsInput )
		{
			AudioPlayer.Cancel();
			m_menuManager.SetNextPage( -1, true );

			return;
		}

		// 「数字」の場合は決定ボタンで再生
		bIsInput = PadInput.IsInput( "Submit", false );
		// Submit plays the chosen sound after stopping the previous one; other types ignore Submit
		// here.
		if( bIsInput && IsSoundTest( m_type ) )
		{
			DllInterface.AccessSetSoundTestStop();
			
			int id = m_startSelectable + m_select;
			DllInterface.AccessSetSoundTestPlay( id );
			
			return;
		}
		
		int temp = m_select;
		// 上下移動(連続操作可能)
		bool isInputUp = PadInput.IsRepeatU();
		bool isInputDown = PadInput.IsRepeatD();
		bool isInputLeft = PadInput.IsRepeatL();
		bool isInputRight = PadInput.IsRepeatR();

		if( isInputRight || isInputLeft )
		{
			// 右左
			if( isInputRight )
			{
				// Wraps both ways: with 4 choices, right from 3 gives 0 and left from 0 gives 3.
				m_select = ( m_select + 1 ) % GetCount();
			}
			else if( isInputLeft )
			{
				// --
				m_select--;
				if( m_select < 0 )
				{
					m_select = GetCount() - 1;
				}
			}
			
			// 項目の内容を上下アイテム選択と連動させる
			SetDisplayText( m_select );
		}
		else
		if( isInputDown )
		{
			// Up and down leave the row: the arrows are hidden and any sound test stops before
			// moving to the neighbouring item.
			SetCursorMoved( false );

			m_menuManager.SetNextItem();
		}
		else
		if( isInputUp )
		{
			SetCursorMoved( false );

			m_menuManager.SetPrevItem();
		}

		// 変更
		if( temp != m_select )
		{
			// Only left and right change m_select, so this block runs after a real change of
			// choice.
			AudioPlayer.Param();
			
			if( IsLives( m_type ) )
			{
				// A Lives item tells the menu manager whether its last choice is selected.
				bool maxSelected = m_select == GetCount() - 1;
				m_menuManager.SetLivesChanged( maxSelected );
			}
			
			SetArrowPosition();
			// Stored values are absolute: position = m_startSelectable + choice. User settings
			// store it under the type name; dip switches are set and the full set is pushed
			// through DllInterface. The sound test stores nothing.
			int index = m_startSelectable + m_select;
			if( IsSoundTest( m_type ) )
			{
				// ここでは変更を反映させない
			}
			else if( IsUserSettings( m_type ) )
			{
				UserSettingsManager.SetParam( m_type, index );
			}
			else
			{
				DipswManager.SetDipsw( index );
				DllInterface.SetAllGameSettings( DipswManager.GetDipswAll() );
			}
		}
	}

	/// <summary>
	/// Sends the current Lives state, as Update does after a change.
	/// </summary>
	public override void Init()
	{
		{
			if( IsLives( m_type ) )
			{
				bool maxSelected = m_select == GetCount() - 1;
				m_menuManager.SetLivesChanged( maxSelected );
			}
		}
	}

	public override void Begin()
	{
		base.Begin();

		GameObject.Find( "CursorRImage" ).GetComponent<RawImage>().enabled = true;
		
		SetCursorMoved( true );
	}

	/// <summary>
	/// Ends the sound test and restores the black cover and menu music it changed. NumberText is
	/// hidden and the image made opaque for every type.
	/// </summary>
	public override void End( int next )
	{
		SetCursorMoved( false );

		if( IsSoundTest( m_type ) )
		{
			GameObject.Find( "BlackImage" ).GetComponent<Image>().enabled = false;
			
			DllInterface.SetSoundTestEnd();
			
			AudioPlayer.BGMMenuPlay();
		}
		
		GameObject.Find( "NumberText" ).GetComponent<Text>().enabled = false;
		m_image.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );

		base.End( next );
	}

	/// <summary>
	/// Leaving the row stops any playing test sound. On return, the arrows are positioned before
	/// being shown.
	/// </summary>
	private void SetCursorMoved( bool isEnable )
	{
		if( !isEnable )
		{
			// カーソルが移動したならテスト停止
			if( IsSoundTest( m_type ) )
			{
				DllInterface.AccessSetSoundTestStop();
			}
		}
		else
		{
			// カーソルが戻ってきたなら矢印の位置をここで確定させ入力のタイミングをずらす
			SetArrowPosition();
		}

		if( ( m_selectArrowL != null ) && ( m_selectArrowR != null ) )
		{
			m_selectArrowL.GetComponent<RawImage>().enabled = isEnable;
			m_selectArrowR.GetComponent<RawImage>().enabled = isEnable;
		}
	}

	private void SetArrowPosition()
	{
		if( ( m_selectArrowL != null ) && ( m_selectArrowR != null ) )
		{
			// Arrow height is the image's y plus the PanelSelect panel's y; x is fixed at 100 and
			// 675.
			float imageY = m_image.GetComponent<RectTransform>().anchoredPosition.y;
			
			float height = imageY + GameObject.Find( "PanelSelect" ).GetComponent<RectTransform>().anchoredPosition.y;
			
			RectTransform rectL = m_selectArrowL.GetComponent<RectTransform>();
			rectL.anchoredPosition = new Vector2( 100.0f, height );
			
			RectTransform rectR = m_selectArrowR.GetComponent<RectTransform>();
			rectR.anchoredPosition = new Vector2( 675.0f, height );
		}
	}

	private int GetSelect()
	{
		int select = 0;

		if( !IsSoundTest( m_type ) )
		{
			if( IsUserSettings( m_type ) )
			{
				select = UserSettingsManager.GetParam( m_type );
				Debug.LogFormat( "{0} {1} {2}", "menu", select, m_type );
			}
			else
			{
				// The dip switch value is absolute, so the start offset is removed to get a list
				// position; for example, value 5 with start 3 gives choice 2.
				select = DipswManager.GetDipswByIndex( DipswManager.GetDipswIndex( m_startSelectable ) );
				select -= m_startSelectable;
				Debug.LogFormat( "{0} {1} {2} {3} {4}", "dipsw", select, m_type, DipswManager.GetDipswIndex( m_startSelectable ), m_startSelectable );
			}
		}

		return select;
	}
	
	/// <summary>
	/// Re-reads the stored choice and resets an Extend item to its first block.
	/// </summary>
	public override void UpdateText()
	{
		m_select = GetSelect();
		
		SetDisplayText( m_select );
	
		SetLivesChanged( false );
	}
}
