/*
 * Drives a three-tab leaderboard menu item. The constructor loads its textures and UI parts,
 * Update reads pad input each frame, and Download asks SceneGame to fetch a page of rankings for
 * the selected tab. SceneGame reports completion through the SetDownLoadEnd delegate registered in
 * the constructor, or through the static SetTimeOut flags that Update consumes on its next frame.
 * m_isDownloading gates the completion handler, so results that arrive after End or after an error
 * are dropped. Paging happens in two steps: a requested page goes into m_tempPage and is committed
 * to m_page only when a download returns rows, or rolled back when none come.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Leaderboard;

public class ItemLeaderboard : ItemBase
{
	public const float TIME_WAITING_DL = 10f;
	/// <summary>
	/// Signature of the download-completion callback handed to SceneGame; SetDownLoadEnd is the
	/// method registered with it.
	/// </summary>
	public delegate void funcEndDL(ControllerBase.ErrorId errorId);
	/// <summary>
	/// Index of each Text child under a leaderboard button, in GetComponentsInChildren order;
	/// ResetDisplay and UpdateDisplay rely on rank, name and score being children 0, 1 and 2.
	/// </summary>
	enum eText
	{
		RANK = 0,
		NAME,
		SCORE,
	}
	/// <summary>
	/// Leaderboard tabs; the values are the m_genre indices used for the cursor positions in
	/// SetGenre and passed to SceneGame.GetRankingList.
	/// </summary>
	enum eGenre
	{
		TOTAL = 0,
		MY ,
		FRIEND ,
	}
	enum eUserInfo
	{
		ID = 0,
		NAME,
		SCORE,
		MAX,
	}
	/// <summary>
	/// Rows per page; also the number of LeaderboardButton objects and of cursor positions in
	/// SetRankCursorPos.
	/// </summary>
	const int RANK_IN_PAGE_MAX = 15;
	/// <summary>
	/// Row the player's own entry must occupy for the centred layout in SetDownLoadEnd.
	/// </summary>
	const int RANK_CENTER_INDEX = 7;
	const int DATA_INDEX_TEXTURE = 7;
	SceneGame	m_sceneGame;
	RawImage	m_cursorRank;
	RawImage	m_cursorGenre;
	List<Texture2D>	m_textures = new List<Texture2D>();
	List<GameObject>	m_buttons = new List<GameObject>();
	RawImage	m_arrowRankL;
	RawImage	m_arrowRankR;

	/// <summary>
	/// Static so SetTimeOut can be called without an instance; Update clears both fields after
	/// showing the error.
	/// </summary>
	static bool m_isTimeOut;
	static ControllerBase.ErrorId m_errorId;
	const int GENRE_MAX = 3;
	int m_genre;
	/// <summary>
	/// Row index of the cursor on the current page (0 to 14), not a leaderboard rank.
	/// </summary>
	int m_rank;
	/// <summary>
	/// m_page is the committed page position and m_tempPage the requested one; their difference is
	/// the diffPage sent to SceneGame.
	/// </summary>
	int m_page;
	int m_tempPage;
	bool m_isDownloading;

	public ItemLeaderboard( string[] data, MenuManager menuManager )
		: base(data, menuManager)
	{
		var parent = GameObject.Find("Scene");
		if(parent)
		{
			m_sceneGame = parent.GetComponentInChildren<SceneGame>();

			// Registers SetDownLoadEnd as the download-completion callback.
			m_sceneGame.SetDelegateDL( new funcEndDL(SetDownLoadEnd) );
		}

		List<string> names = new List<string>();
		int dataIndex = DATA_INDEX_TEXTURE;
		int dataEnd = dataIndex + ItemType.pictures_max;
		// Collects non-empty texture names from data columns starting at 7; m_textures[0] is used
		// below, so at least one name must be present.
		for( int i = dataIndex ;i < dataEnd ;i ++ )
		{
			string name = ItemType.Get(data,i);
			if( name.CompareTo(string.Empty)!= 0 ){
				names.Add(name);
			}
		}
		foreach( string name in names )
		{
			var path = FilePath.ConvertTextures( Title.GetName(), name );
			var texture = Resources.Load(path) as Texture2D;
			m_textures.Add(texture);
		}
		RawImage rawImage = null;
		rawImage = GameObject.Find("LeaderboardWindow").GetComponent<RawImage>();
		rawImage.texture  = Resources.Load(FilePath.ConvertTextures( Title.GetName(),"game_rank_bg_002" )) as Texture2D;
		TextureSize.AdjustXY(rawImage, TextureSize.eType.MenuItem_LeaderboardWindow );
		
		m_cursorRank = GameObject.Find ("LeaderboardCursorRank").GetComponent<RawImage> ();
		m_cursorRank.texture = Resources.Load(FilePath.ConvertTextures( Title.GetName(),"game_rank_bg_004" )) as Texture2D;
		TextureSize.AdjustXY(m_cursorRank, TextureSize.eType.MenuItem_LeaderboardRank );
		
		m_cursorGenre = GameObject.Find ("LeaderboardCursorGenre").GetComponent<RawImage> ();
		m_cursorGenre.texture = Resources.Load(FilePath.ConvertTextures( Title.GetName(),"game_rank_bg_003" )) as Texture2D;
		TextureSize.AdjustXY(m_cursorGenre, TextureSize.eType.MenuItem_LeaderboardGenre );
		
		rawImage = GameObject.Find ("LeaderboardText").GetComponent<RawImage> ();
		rawImage.texture  = m_textures[0];
		TextureSize.AdjustXY(rawImage, TextureSize.eType.MenuItem_LeaderboardText );

		//Indicator
		rawImage = GameObject.Find ("IndicatorImage").GetComponent<RawImage> ();
		TextureSize.AdjustXY(rawImage, TextureSize.eType.MenuIndicator );
		

		var panel = GameObject.Find ("PanelLeaderboard");
		// Buttons are found by the names LeaderboardButton0 to LeaderboardButton14, so a list
		// index equals its screen row.
		for(int i = 0 ;i < RANK_IN_PAGE_MAX ;i ++)
		{
			var button = GameObject.Find ("LeaderboardButton"+i);
			m_buttons.Add(button);
		}

		// Both arrows start grey, which isAbleLeftPage and isAbleRightPage read as paging closed
		// until a download result colours them.
		m_arrowRankL = GameObject.Find("RankArrowL").GetComponent<RawImage>();
		m_arrowRankL.enabled = true;
		m_arrowRankL.color   = Color.grey;
		m_arrowRankR = GameObject.Find("RankArrowR").GetComponent<RawImage>();
		m_arrowRankR.enabled = true;
		m_arrowRankR.color   = Color.grey;

		m_isDownloading = false;

		SetGenre(0);
		SetRank(0);
		m_tempPage = 0;
		UpdatePage();

		// SetAlpha also enables the rank cursor, so it is hidden again until the first download
		// result places it.
		SetAlpha(true);
		m_cursorRank.enabled = false;

		m_sceneGame.ResetLeaderboardList();

		// Initial fetch: total tab, no page offset.
		Download( 0,0,0 );
	}

	static public void SetTimeOut(ControllerBase.ErrorId errorId)
	{
		m_isTimeOut = true;
		m_errorId = errorId;
	}

	/// <summary>
	/// Maps a download error id to a dialog. Connection and sign-in problems take precedence
	/// through IsNetworkError, which opens its own dialog; ids not listed here open nothing.
	/// </summary>
	void SetConfirmError(ControllerBase.ErrorId errorId)
	{
		Debug.Log("in SetConfirmError"+errorId);
		if( errorId == ControllerBase.ErrorId.OK )
		{
			return ;
		}

		bool isError;
		isError = IsNetworkError(false,false);
		if(isError)
		{
			return ;
		}

		if( errorId == ControllerBase.ErrorId.API_TIMEOUT		||
		    errorId == ControllerBase.ErrorId.REGISTER_API_FAILURE ||
		    errorId == ControllerBase.ErrorId.API_FAILURE		||
		    errorId == ControllerBase.ErrorId.INVALID_BOARD_ID )
		{
			m_sceneGame.GetConfirmError().Open(ConfirmError.eType.LEADERBOARD_ACCESSFAILED,null);
		}
		else if( errorId == ControllerBase.ErrorId.MAINTENANCE )
		{
			m_sceneGame.GetConfirmError().Open(ConfirmError.eType.LEADERBOARD_MAINTENANCE,null);
		}
		else if( errorId == ControllerBase.ErrorId.SERVICE_END )
		{
			m_sceneGame.GetConfirmError().Open(ConfirmError.eType.LEADERBOARD_SERVICEEND,null);
		}
		else if( errorId == ControllerBase.ErrorId.BEFORE )
		{
			m_sceneGame.GetConfirmError().Open(ConfirmError.eType.LEADERBOARD_BEFORE,null);
		}
	}
	/// <summary>
	/// Runs its checks in this order: connection, patch (when isPatch), sign-in, age restriction
	/// (when isRestricted). The first failure opens its dialog and returns true, so one call opens
	/// at most one dialog.
	/// </summary>
	bool IsNetworkError( bool isPatch , bool isRestricted )
	{
		bool isError;

		bool isConnectionError = CommonSceneNetwork.GetNetSystem().IsConnectionError();
		Debug.Log("in Download isConnectionError : "+isConnectionError);
		if( isConnectionError )
		{
			m_sceneGame.GetConfirmError().Open(ConfirmError.eType.LEADERBOARD_NETWORKERROR,null);
			return true;
		}

		if( isPatch )
		{
			bool isPatchError= CommonSceneNetwork.GetNetSystem().IsNeedPatch();
			Debug.Log("in Download isNeedPatch : "+isPatchError);
			if( isPatchError )
			{
				m_sceneGame.GetConfirmError().Open(ConfirmError.eType.PATCHUPDATE_NEEDED,null);
				return true;
			}
		}

		bool isSignedIn= CommonSceneNetwork.GetNetSystem().IsSignedIn();
		Debug.Log("in Download isSignedIn : "+isSignedIn);
		if( !isSignedIn )
		{
			m_sceneGame.GetConfirmError().Open(ConfirmError.eType.LEADERBOARD_NOTSIGNEDIN,null);
			return true;
		}

		if( isRestricted )
		{
			bool isRestrictedError= CommonSceneNetwork.GetNetSystem().IsAgeRestricted();
			Debug.Log("in Download isAgeRestricted : "+isRestrictedError);
			if( isRestrictedError )
			{
				m_sceneGame.GetConfirmError().Open(ConfirmError.eType.AGE_RESTRICTED,null);
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Handles one input action per frame, chosen by priority: cancel, submit, tab right or left,
	/// page right or left, row down or up. It then applies any change to the tab, page or row.
	/// </summary>
	public override void Update( Item item )
	{

		// A timeout reported through SetTimeOut ends the wait and shows its error; nothing else
		// happens this frame.
		if(  m_isTimeOut )
		{
			m_isDownloading = false;
			SetConfirmError( m_errorId );
			m_isTimeOut = false;
			m_errorId = ControllerBase.ErrorId.OK;
			return ;
		}

		bool isError;
		// While a download is pending, a connection or sign-in loss stops the wait, so a late
		// result is ignored.
		if( m_isDownloading )
		{
			isError = IsNetworkError(false,false);
			if(isError)
			{
				m_isDownloading = false;
				return ;
			}
		}

		int genre = m_genre;
		int rank  = m_rank;
		int page  = m_page;

		bool decide  = PadInput.IsInput("Submit", false);
		bool cancel  = PadInput.IsInput("Cancel", false);
		
		bool rankup  = PadInput.IsRepeatU();
		bool rankdw  = PadInput.IsRepeatD();
		bool rankl   = PadInput.IsRepeatL();
		bool rankr   = PadInput.IsRepeatR();
		bool genrel  = PadInput.IsInput("LeaderboardGenreL", false );
		bool genrer  = PadInput.IsInput("LeaderboardGenreR", false );



		{
			
			if( cancel )
			{
				AudioPlayer.Cancel();
				m_menuManager.SetNextPage(-1,true);
			}
			else if( decide )
			{
				// Submit matches the selected row's name text (child 1) against the tab's ranking
				// list and opens the profile of each entry with that name.
				Text[] button = m_buttons[m_rank].GetComponentsInChildren<Text>();
				if (button [1].enabled) {
					string name = button [1].text;
					List<ScoreParam> sp = m_sceneGame.GetRankingList (genre);
					if (sp.Count > 0) {
						foreach (var pp in sp) {
							if (pp.UserName == name) {
								m_sceneGame.OpenUserProfile (pp);
							}
						}
					}
				}
			}
			else if( genrer )
			{
				genre ++;
				// Wraps around: from FRIEND (2), (2+1)%3 gives TOTAL (0).
				genre %= GENRE_MAX;
			}
			else if( genrel )
			{
				genre --;
				 
				if( genre < 0 )
				{
					genre = GENRE_MAX - 1;
				}
			}
			else if( rankr )
			{
				// A page move is allowed only while that arrow is yellow, meaning the last
				// download left that direction open.
				if (!isAbleRightPage ()) {
					return;
				}
				page++;
			}
			else if( rankl )
			{
				if (!isAbleLeftPage ()) {
					return ;
				}
				page--;
			}
			else if( rankdw )
			{
				int next = rank + 1;
				// The cursor moves only onto a row whose rank text is shown, so it stays within
				// the filled rows.
				if( next < m_buttons.Count && next >= 0){
					Text[] button = m_buttons[next].GetComponentsInChildren<Text>();
					if(!button[0].enabled){
						return;
					}
				}else{
					return;
				}
				rank = next;
			}
			else if( rankup )
			{
				int next = rank - 1;
				if( next < m_buttons.Count && next >= 0){
					Text[] button = m_buttons[next].GetComponentsInChildren<Text>();
					if(!button[0].enabled){
						return;
					}
				}else{
					return;
				}
				rank = next;
			}
		}




		if( genre != m_genre || rank != m_rank || page != m_page )
		{
			bool useSe = false;

			bool isDownload = false;

			// A tab change drops any pending page request (UpdatePage(false)), clears the rows and
			// fetches the new tab.
			if( genre != m_genre )
			{
				useSe = SetGenre( genre );
				isDownload = true;

				UpdatePage(false);
				ResetDisplay();
			}


			if( page != m_page )
			{
				useSe = SetTempPage(page);
				isDownload	= true;
			}
			if(rank != m_rank)
			{
				useSe = SetRank(rank);
			}


			if(isDownload != false)
			{
				// Example: with m_page 2, a right press sets m_tempPage to 3, so diffPage is 1.
				// After a tab change both are equal and diffPage is 0.
				int diffPage = m_tempPage -m_page;
				Debug.Log("diff"+diffPage);
				Download(m_genre,m_rank,diffPage);
			}


			if( useSe )
			{
				AudioPlayer.Picture();
			}
		}
	}
	public override void Begin()
	{
		base.Begin();
		GameObject.Find("CursorLImage").GetComponent<RawImage>().enabled = false;
	}
	/// <summary>
	/// Clearing m_isDownloading makes SetDownLoadEnd ignore a result that arrives after the item
	/// closes.
	/// </summary>
	public override void End( int next )
	{
		ResetDisplay();
		m_isDownloading = false;

		m_buttons.Clear();
		m_arrowRankL.enabled = false;
		m_arrowRankR.enabled = false;

		SetAlpha (false);
	}

	/// <summary>
	/// Shows or hides the window, both cursors, the text banner, the indicator and the
	/// LeaderboardButton text together; does nothing when no SceneGame was found.
	/// </summary>
	void SetAlpha( bool isEnable )
	{
		if( m_sceneGame )
		{
			var image = GameObject.Find("LeaderboardWindow").GetComponent<RawImage>();
			image.enabled = isEnable;
			TextureSize.AdjustXY(image, TextureSize.eType.MenuItem_LeaderboardWindow );
			
			m_cursorRank.enabled = isEnable;
			TextureSize.AdjustXY(m_cursorRank, TextureSize.eType.MenuItem_LeaderboardRank );
			
			m_cursorGenre.enabled = isEnable;
			TextureSize.AdjustXY(m_cursorGenre, TextureSize.eType.MenuItem_LeaderboardGenre );
			
			image = GameObject.Find ("LeaderboardText").GetComponent<RawImage> ();
			image.enabled = isEnable;
			TextureSize.AdjustXY(image, TextureSize.eType.MenuItem_LeaderboardText );

			var indi = GameObject.Find("IndicatorImage").GetComponent<RawImage>();
			indi.enabled = isEnable;
			TextureSize.AdjustXY(indi, TextureSize.eType.MenuIndicator );

			var button  = GameObject.Find("LeaderboardButton").GetComponentInChildren<Text>();
			button.enabled = isEnable;

		}
	}
	bool SetGenre( int genre )
	{
		m_genre = genre;
		// One cursor x per tab, 527 apart; genre must be 0 to 2.
		Vector2[] pos = {
			new Vector2( -527, 243 ),
			new Vector2(    0, 243 ),
			new Vector2(  527, 243 ),
		};
		m_cursorGenre.GetComponent<RectTransform>().anchoredPosition = pos[genre];

		return true;
	}
	bool SetRank(  int rank )
	{
		m_rank = rank;

		SetRankCursorPos(m_rank);

		return true;
	}
	private void SetRankCursorPos( int rank )
	{
		// One y per row, 40 apart from 143 down to -417; rank must be 0 to 14.
		Vector2[] pos = {
			new Vector2( 0, 143 ),
			new Vector2( 0, 103 ),
			new Vector2( 0,  63 ),
			new Vector2( 0,  23 ),
			new Vector2( 0, -17 ),
			new Vector2( 0, -57 ),
			new Vector2( 0, -97 ),
			new Vector2( 0, -137 ),
			new Vector2( 0, -177 ),
			new Vector2( 0, -217 ),
			new Vector2( 0, -257 ),
			new Vector2( 0, -297 ),
			new Vector2( 0, -337 ),
			new Vector2( 0, -377 ),
			new Vector2( 0, -417 ),
		};
		m_cursorRank.GetComponent<RectTransform>().anchoredPosition = pos[rank];
		
	}
	bool SetTempPage( int page )
	{
		m_tempPage = page;
		return true;
	}
	/// <summary>
	/// Commits the requested page after data arrives (the default), or rolls the request back to
	/// the committed page after no data or a tab change.
	/// </summary>
	void UpdatePage(bool isSuccess = true)
	{
		if (isSuccess) {
			m_page = m_tempPage;
		} else {
			m_tempPage = m_page;
		}
	}
	/// <summary>
	/// Hides the row cursor until results arrive and runs every network check, including patch and
	/// age. It then requests the tab's page and sets m_isDownloading only when a request went out.
	/// </summary>
	void Download( int genre , int rank , int diffPage )
	{
		Debug.Log("download: genre:"+genre+" rank:"+rank+" diffPage:"+diffPage);
		m_cursorRank.enabled = false;
		bool isError;
		isError = IsNetworkError (true, true);
		if (isError) {
			return ;
		}

		int boardId = 0;
		// Each tab is requested with board id 0.
		eGenre eg = (eGenre)genre;
		if( eg == eGenre.TOTAL )
		{
			m_sceneGame.DownloadLeaderboardTotalRanking(boardId,diffPage);
		}
		if( eg == eGenre.MY )
		{
			m_sceneGame.DownloadLeaderboardMyRanking(boardId,diffPage);
		}
		if( eg == eGenre.FRIEND )
		{
			m_sceneGame.DownloadLeaderboardFriendRanking(boardId,diffPage);
		}

		m_isDownloading = true;
	}

	/// <summary>
	/// Completion callback from SceneGame; negative ids are errors. On success it recolours the
	/// paging arrows from the direction moved and the row count. It then either shows a no-data
	/// dialog and rolls back the page, or fills all 15 rows and commits the page.
	/// </summary>
	void SetDownLoadEnd(ControllerBase.ErrorId errorId)
	{
		if( m_isDownloading )
		{
			m_isDownloading = false;
			Debug.Log("in SetDownLoadEnd : "+errorId );
			if( errorId < 0 )
			{
				SetConfirmError( errorId );
				return; 
			}

			//成功時
			SetArrowColorL (true);
			SetArrowColorR (true);

			int dlcount = 0;
			int g = m_genre;
			List<ScoreParam> scoreParams = new List<ScoreParam>();
			scoreParams = m_sceneGame.GetRankingList(g);
			dlcount = scoreParams.Count;

			bool isNodataReturn = false;
			bool isResetReturn = false;

			ScoreParam[] players = new ScoreParam[RANK_IN_PAGE_MAX]; 
			for( int i = 0; i < players.Length ; i++){
				players[i] = new ScoreParam ();
			}

			// Direction of the request: negative for left, positive for right, zero for the first
			// fetch or a tab change.
			int diff = m_tempPage - m_page;

			//差分判定
			if (diff < 0) {
				bool isActiveArrow = true;
				if (dlcount > 0) {
					int newtop_rank = scoreParams [0].Rank;
					if (newtop_rank.Equals (1)) {
						Debug.Log ("L include rank 1");
						isActiveArrow = false;
					}
					var button = m_buttons [0].GetComponentsInChildren<Text> ();
					// When the first rank on screen equals the new first rank, the left request
					// returned the same page. It is treated as no data, keeping the old rows and
					// showing the cursor again.
					if (button [0].text.CompareTo (scoreParams [0].Rank.ToString ()) == 0) {
						Debug.Log ("L same rank");
						isActiveArrow = false;
						isNodataReturn = true;
						m_cursorRank.enabled = true;
					}
				} else {
					Debug.Log ("L current 0");
					isActiveArrow = false;
					isNodataReturn = true;
				}
				if (!isActiveArrow) {
					SetArrowColorL (isActiveArrow);
				}
			} else if (diff > 0) {
				bool isActiveArrowR = true;
				// A short page marks the end of the board, so right closes; an empty page also
				// clears the rows.
				if (dlcount < RANK_IN_PAGE_MAX) {
					Debug.Log ("R not fill RANK_IN_PAGE_MAX");
					isActiveArrowR = false;
				}
				if (dlcount <= 0) {
					Debug.Log ("R current 0");
					isActiveArrowR = false;
					isNodataReturn = true;
					isResetReturn = true;
				}
				if(!isActiveArrowR ){
					SetArrowColorR (isActiveArrowR);
				}
			} else {

				bool isActiveArrowL = true;
				bool isActiveArrowR = true;
				if (dlcount <= 0) {
					Debug.Log ("LR current 0");
					isActiveArrowL = isActiveArrowR = false;
					isNodataReturn = true;
					isResetReturn  = true;
				}else if(scoreParams[0].Rank.Equals(1)){
					Debug.Log ("LR include rank 1");
					isActiveArrowL = false;
				}
				if (dlcount < RANK_IN_PAGE_MAX) {
					Debug.Log ("LR not fill RANK_IN_PAGE_MAX");
					isActiveArrowR = false;
				}
				if (!isActiveArrowL) {
					SetArrowColorL (isActiveArrowL);
				}
				if(!isActiveArrowR){
					SetArrowColorR (isActiveArrowR);
				}
			}


			if(isResetReturn){
				ResetDisplay ();
			}

			// Opens the no-data dialog and restores m_tempPage to m_page, so the next diffPage is
			// measured from the page still on screen.
			if (isNodataReturn) {
				m_sceneGame.GetConfirmError().Open(ConfirmError.eType.LEADERBOARD_NODATA, null);
				UpdatePage (false);
				return;
			}
			m_cursorRank.enabled = true;


	
			//自アカウントの検査
			int myAccountIndex = -1;
			UserProfile up = new UserProfile();
			if( ProfileManager.GetCurrent(ref up) )
			{
				string myAccountName =up.m_name;
				Debug.Log(" myAccountName is "+myAccountName+" id : " +up.m_id);
				for (int i = 0; i < scoreParams.Count; i++)
				{	
					Debug.Log ("scoreParams["+i+"].UserName : "+scoreParams[i].UserName);
					if (scoreParams[i].UserName.CompareTo(myAccountName) == 0) {
						myAccountIndex = i;
						Debug.Log("myAccountName is found "+myAccountIndex);
						break;
					}
				}
			}


			ResetDisplay();

			// The centred layout needs the MY or FRIEND tab, a full page and the player at row 7.
			// For example, 15 entries with the player at index 7 put entries 0 to 6 above and 8 to
			// 14 below.
			bool isDisplayCenter = (g == (int)eGenre.MY || g == (int)eGenre.FRIEND) && scoreParams.Count == RANK_IN_PAGE_MAX && myAccountIndex == RANK_CENTER_INDEX;

			Debug.Log("Leaderboard  isDisplayCenter : "+isDisplayCenter +"  myIndex : "+myAccountIndex + " count : "+scoreParams.Count);

			if (isDisplayCenter) {

				players [RANK_CENTER_INDEX] = scoreParams [myAccountIndex];
				SetRank (RANK_CENTER_INDEX);
				int slotAbove = RANK_CENTER_INDEX - 1;
				for (int i = myAccountIndex - 1; i >= 0; i--) {
					players [slotAbove] = scoreParams [i];
					slotAbove --;
				}
				int slotBelow = RANK_CENTER_INDEX + 1;
				for (int i = myAccountIndex + 1; i < myAccountIndex + 1 + RANK_CENTER_INDEX; i++) {
					if (i < scoreParams.Count) {
						players [slotBelow] = scoreParams [i];
					}
					slotBelow++;
				}
				SetRankCursorPos (myAccountIndex);

			} else {
				// Otherwise the rows copy the list in order; the cursor goes to the player's row
				// on the MY tab, and to row 0 on the others.
				for (int i = 0; i < scoreParams.Count; i++) {
					players [i] = scoreParams [i];
				}
				int rank = 0;
				if (g == (int)eGenre.MY) {
					if (myAccountIndex >= 0) {
						rank = myAccountIndex;
					}
				}
				SetRank (rank);
			}

			// Slots not filled from the list keep a new ScoreParam; UpdateDisplay hides any row
			// whose rank is zero or below.
			for (int i = 0; i < players.Length; i++) {

				var play = players [i];
				UpdateDisplay (i, play.Rank,play.UserName,play.ScorePoint);
			}

			UpdatePage ();

		}//ここまで通信後
		
	}

	void ResetDisplay()
	{
		for(int i = 0;i < RANK_IN_PAGE_MAX ;i ++){
			var texts = GameObject.Find("LeaderboardButton"+i).GetComponentsInChildren<Text>();

			texts[(int)eText.RANK ].enabled = false;
			texts[(int)eText.RANK ].text    = string.Empty;

			texts[(int)eText.NAME ].enabled = false;
			texts[(int)eText.NAME ].text    = string.Empty;

			texts[(int)eText.SCORE].enabled = false;
			texts[(int)eText.SCORE].text    = string.Empty;
		}
	}

	/// <summary>
	/// Row i sits at y = 144 - 40*i, so row 3 is at 24. A rank of zero or below hides the row's
	/// three texts without clearing them.
	/// </summary>
	void UpdateDisplay(int i , int rank ,string name ,int score )
	{
		const int X_RANK = -563;
		const int X_NAME = 0;
		const int X_SCORE = 555;

		const int Y_START =144;
		const int Y_INTERVAL = 40;
		int dy = Y_START - Y_INTERVAL * i;

		var texts = m_buttons[i].GetComponentsInChildren<Text>();
		if(rank<=0){
			texts[(int)eText.RANK ].enabled = false;
			texts[(int)eText.NAME ].enabled = false;
			texts[(int)eText.SCORE].enabled = false;
			return ;
		}

		texts[(int)eText.RANK ].enabled = true;
		texts[(int)eText.RANK ].text    = rank.ToString();
		texts[(int)eText.RANK ].GetComponent<RectTransform>().anchoredPosition =new Vector2( X_RANK, dy );
		
		texts[(int)eText.NAME ].enabled = true;
		texts[(int)eText.NAME ].text    = name.ToString();
		texts[(int)eText.NAME ].GetComponent<RectTransform>().anchoredPosition =new Vector2( X_NAME, dy );
		
		texts[(int)eText.SCORE].enabled = true;
		texts[(int)eText.SCORE].text    = score.ToString();
		texts[(int)eText.SCORE].GetComponent<RectTransform>().anchoredPosition =new Vector2( X_SCORE, dy );
	}
	/// <summary>
	/// Arrow colour is also the paging state: yellow means that direction is open and grey means
	/// closed, as read by isAbleLeftPage and isAbleRightPage.
	/// </summary>
	void SetArrowColorL( bool enable )
	{
		m_arrowRankL.color   = Color.grey;
		if( enable )
		{
			m_arrowRankL.color   = Color.yellow;
		}
	}
	void SetArrowColorR( bool enable )
	{
		m_arrowRankR.color   = Color.grey;
		if( enable )
		{
			m_arrowRankR.color   = Color.yellow;
		}
	}
	bool isAbleLeftPage()
	{
		return m_arrowRankL.color == Color.yellow ? true : false;
	}
	bool isAbleRightPage()
	{
		return m_arrowRankR.color == Color.yellow ? true : false;
	}

}
