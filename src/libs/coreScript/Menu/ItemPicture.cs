/*
 * Full-screen picture viewer. The constructor loads the textures named in the item data, Update
 * pages through them with left and right, clamped at both ends, and SetPicture shows the current
 * one and greys the arrow at each end. Begin shows a black backdrop, and End hides the picture,
 * the arrows and the backdrop.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class ItemPicture : ItemBase
{
	const int DATA_INDEX_TEXTURE = 7;
	const int DATA_INDEX_TEXTURE_EX = 17;

	//制御
	RawImage	m_pictureImage;
	RawImage	m_arrowL;
	RawImage	m_arrowR;

	//コンポーネント
	SceneGame m_sceneGame;
	
	//画面状態
	int m_currentPicture;
	List<Texture2D>	m_textures = new List<Texture2D>();


	
	public ItemPicture( string[] data , MenuManager menuManager )
		: base(data, menuManager)
	{
		GameObject parent = GameObject.Find("Scene");
		if(parent)
		{
			m_sceneGame = parent.GetComponentInChildren<SceneGame>();
		}
		
		m_pictureImage = GameObject.Find("Picture").GetComponent<RawImage>();
		m_arrowL = GameObject.Find("ArrowL").GetComponent<RawImage>();
		m_arrowR = GameObject.Find("ArrowR").GetComponent<RawImage>();

		//テクスチャ取得
		List<string> names = new List<string>();

		int dataIndex = DATA_INDEX_TEXTURE;
		int dataEnd = dataIndex + ItemType.pictures_max;

		// A non-empty column 17 switches the source to columns 17 onward, selectable_max of them,
		// instead of columns 7 onward, pictures_max of them.
		if(ItemType.Get(data,DATA_INDEX_TEXTURE_EX).CompareTo(string.Empty)!=0 )
		{
			dataIndex = DATA_INDEX_TEXTURE_EX;
			dataEnd = dataIndex + ItemType.selectable_max;
		}






		for( int i = dataIndex ;i < dataEnd ;i ++ )
		{
			string name = ItemType.Get(data,i);
			if( name.CompareTo(string.Empty)!= 0 )
			{
			
				// On PS4 with a JP destination, two named pictures load the variant with the _JP
				// suffix.
				if( Platform.IsPS4() && Destination.IsJP() )
				{
					if(name.CompareTo("game_howt_expl_001") == 0 || name.CompareTo("game_howt_expl_004") == 0){
				
						name = name + "_JP";
					}
				}
				names.Add(name);
			}
		}

		foreach( string name in names )
		{
			var path = FilePath.ConvertTextures( Title.GetName(), name );
			var texture = Resources.Load(path) as Texture2D;
			m_textures.Add(texture);
		}
		// SetPicture reads m_textures[0], so at least one name must be present.
		m_currentPicture = 0;
		SetPicture( m_currentPicture  );


		SetAlpha(false);
	}
	
	//毎フレーム
	public override void Update( Item item )
	{
		int currentPic = m_currentPicture;
		
		bool cancel  = PadInput.IsInput("Cancel", false);
		// Right moves forward and left moves back; with 3 pictures the index stays at 2 on further
		// right presses.
		bool rankdw  = PadInput.IsRepeatR();
		bool rankup  = PadInput.IsRepeatL();
		
		if( cancel )
		{
			AudioPlayer.Cancel();
			
			m_menuManager.SetNextPage(-1,true);
		}
		else if( rankdw )
		{
			if( m_currentPicture < m_textures.Count - 1){
				m_currentPicture ++;
			}
		}
		else if( rankup)
		{
			if( m_currentPicture > 0)
			{
				m_currentPicture --;
			}
		}
		
		// The sound plays and the picture redraws only when the index changed, so presses at
		// either end are silent.
		if( currentPic != m_currentPicture )
		{
			AudioPlayer.Picture();
			SetPicture( m_currentPicture );
		}
	}



	public override void Begin()
	{
		base.Begin();
		GameObject.Find("CursorLImage").GetComponent<RawImage>().enabled = false;
		GameObject.Find("BlackImage").GetComponent<Image>().enabled = true;

	}
	public override void End( int next )
	{
		m_pictureImage.enabled = false;
		m_arrowL.enabled = false;
		m_arrowR.enabled = false;
		SetAlpha (true);
		GameObject.Find("BlackImage").GetComponent<Image>().enabled = false;
	}
	
	void SetAlpha( bool isEnable )
	{
		if( m_sceneGame )
		{

		}
	}

	void SetPicture( int index )
	{
		m_pictureImage.enabled= true;
		m_pictureImage.texture  = m_textures[index];
		TextureSize.AdjustXY(m_pictureImage, TextureSize.eType.FullHD);

		m_arrowL.enabled = true;
		m_arrowR.enabled = true;
		// Arrows are always shown, and grey marks an end: index 0 greys the left arrow, and a
		// single picture greys both.
		int tex_count = m_textures.Count;
		m_arrowL.color = Color.yellow;
		if (index == 0) {
			m_arrowL.color = Color.grey;
		}
		m_arrowR.color = Color.yellow;
		if (index == tex_count - 1) {
			m_arrowR.color = Color.grey;
		}
	}
}
