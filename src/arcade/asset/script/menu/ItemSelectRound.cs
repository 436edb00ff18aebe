/*
 * Lets the player pick a starting round from 1 up to the highest round reached, shown as a number
 * between two arrows. Update cycles the choice with wrap-around. On Submit, it stores the choice
 * in SceneGame.m_round and leaves the page. Begin hides the normal cursors and item backing,
 * centres the image and number, and shows the arrows; End hides the arrows and number again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemSelectRound : ItemBase
{
	GameObject m_selectArrowL = null;
	GameObject m_selectArrowR = null;
	int m_select = 0;
	int m_startSelectable = 0;
	
	readonly List<string> m_textList = new List<string>();

	public ItemSelectRound( string[] data, int no, MenuManager menuManager )
		: base( data, menuManager )
	{
		m_startSelectable = 0;
	
		// 位置の登録
		m_select = 0;
	
		int arrivalRound = DllInterface.AccessGetArrivalRound();
		// 最大ラウンド表記から弾き飛ばされないように
		int selectableRound = arrivalRound;
		// When the reached round equals the display maximum minus one, one round fewer is offered.
		// For example, reached 3 with a maximum of 10 gives choices "1" to "4"; with a maximum of
		// 4, it gives "1" to "3".
		if( arrivalRound == ArcadeController.GetRoundDisplayMax() - 1 )
		{
			selectableRound = arrivalRound - 1;
		}
		Debug.LogFormat( "Selectable Round is " + selectableRound + " Arrival Round is " + arrivalRound );

		int startCount = 1;
		for( int i = startCount; i <= ( startCount + selectableRound ); ++i )
		{
			m_textList.Add( i.ToString() ); 
		}
		
		// 一番上が選択された状態
		m_select = m_textList.Count - 1;
		SetDisplayText( m_select );
	}

	private void SetDisplayText( int select )
	{
		string text = m_textList[ select ];
		
		GameObject.Find( "NumberText" ).GetComponent<Text>().text = text;
	}

	private int GetCount()
	{
		return m_textList.Count;
	}

	public override void Update( Item item )
	{
		if( PadInput.IsInput( "Submit", false ) )
		{
			// The stored round is 0-based, so picking "4" stores 3.
			int selectRound = m_startSelectable + m_select;
			
			SceneGame.m_round = selectRound;

			m_menuManager.SetNextPage( -1, true );
		}
		else
		{
			int temp = m_select;
			// 左右移動(連続操作可能)
			bool isInputLeft = PadInput.IsRepeatL();
			bool isInputRight = PadInput.IsRepeatR();
			
			if( isInputRight || isInputLeft )
			{
				// 右左
				if( isInputRight )
				{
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
	
			// 変更
			if( temp != m_select )
			{
				AudioPlayer.Param();
				// Arrow positions are fixed, so this only re-applies them.
				SetArrowPosition();
			}
		}
	}

	public override void Begin()
	{
		base.Begin();

		GameObject.Find( "CursorRImage" ).GetComponent<RawImage>().enabled = false;
		GameObject.Find( "CursorLImage" ).GetComponent<RawImage>().enabled = false;
		GameObject.Find( "ItemsImageBack" ).GetComponent<RawImage>().enabled = false;
		
		// UIの位置調整
		{
			RawImage image = GameObject.Find( "ItemsImage" ).GetComponent<RawImage>();
			image.transform.position = new Vector2( 0.0f, 0.0f );
			TextureSize.AdjustXY( image, TextureSize.eType.FullHD );
		}
		
		{
			GameObject.Find( "NumberText" ).transform.position = new Vector2( 0.0f, 0.0f );

			GameObject.Find( "NumberText" ).GetComponent<Text>().enabled = true;
		}

		// ソフトの矢印の位置調整
		m_selectArrowL = GameObject.Find( "SelectArrowL" );
		m_selectArrowR = GameObject.Find( "SelectArrowR" );
		m_selectArrowL.GetComponent<RawImage>().color = Color.black;
		m_selectArrowR.GetComponent<RawImage>().color = Color.black;
	
		SetCursorMoved( true );
	}

	public override void End( int next )
	{
		SetCursorMoved( false );

		GameObject.Find( "NumberText" ).GetComponent<Text>().enabled = false;
		// Only the left cursor is re-enabled here.
		GameObject.Find( "CursorLImage" ).GetComponent<RawImage>().enabled = true;

		base.End( next );
	}

	private void SetCursorMoved( bool isEnable )
	{
		if( isEnable )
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
			RectTransform rectL = m_selectArrowL.GetComponent<RectTransform>();
			RectTransform rectR = m_selectArrowR.GetComponent<RectTransform>();
			
			rectL.anchoredPosition = new Vector2( -128.0f, 0.0f );
			rectR.anchoredPosition = new Vector2(  128.0f, 0.0f );
		}
	}
}
