/*
 * Menu item that links to another page. Submit starts the item's decide animation, and when it
 * ends OnAnimationEnd switches to the page read from the item data; if selection is disabled,
 * submit opens an error dialog instead.
 */
using UnityEngine;

public class ItemLink : ItemBase
{
	int		m_next = -1;
	const string DISABLE_SELECT_STRING = "0";
	const int DATA_INDEX_SELECT = 12;
	bool m_enableSelect;


	public ItemLink( string[] data , MenuManager menuManager )
		: base( data , menuManager )
	{
		m_next = ItemType.GetInt( data , ItemType.eType.next );
		// Selection is disabled when column 12 holds exactly "0"; any other value enables it.
		m_enableSelect = (data[DATA_INDEX_SELECT].CompareTo(DISABLE_SELECT_STRING) == 0);
		m_enableSelect = !m_enableSelect;
	}

	public override void Update( Item item )
	{
		// All input, cancel included, is ignored while the item animates.
		if( item.IsInAnimation() )
		{
			return ;
		}


		//キャンセル検査
		bool cancel  = PadInput.IsInput("Cancel", false);
		if( cancel )
		{
			AudioPlayer.Cancel();

			m_menuManager.SetNextPage( -1 ,true);

			return ;
		}


		bool submit  = PadInput.IsInput("Submit", false);

		bool rankup  = PadInput.IsRepeatU();
		bool rankdw  = PadInput.IsRepeatD();

		if( submit ){
			if(m_enableSelect){
			item.OnDecide();
			}else {
				SceneGame menu = GameObject.Find("Scene").GetComponentInChildren<SceneGame>();
				menu.GetConfirmError().Open(ConfirmError.eType.GAMESETTINGS_UNABLED,null);
				
			}
		}else if(rankdw){
			m_menuManager.SetNextItem();
		}else if(rankup){
			m_menuManager.SetPrevItem();
		}
	}

	//【アニメーション終了時】画面遷移確定
	public override void OnAnimationEnd()
	{
		m_menuManager.SetNextPage( m_next,true );
	}
}
