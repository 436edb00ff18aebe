/*
 * Runs a paged in-game menu whose pages come from CSV rows. Each page's rows fill a fixed set of
 * buttons, each hosting an Item, and the page's graphics are loaded from Resources onto named
 * RawImages. Navigation goes through SetNextPage. A non-negative page pushes the current page and
 * selection onto a history stack, and a negative one pops entries or unpauses the scene at the
 * root. Start must run first because it finds the cursors and panels and reads the CSV. SetStart
 * then opens or closes the menu, and Update ticks only the selected item while open.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class MenuManager
{
	/// <summary>
	/// Bounds the page scans in the static helpers to pages 0 through 99, so rows on higher page
	/// numbers never contribute defaults.
	/// </summary>
	private const int PAGE_MAX = 100;
	public const int ROOT_PAGE = 0;

	/// <summary>
	/// Shared by all instances and by the static helpers; Start calls ReadFile on it, the helpers
	/// do not.
	/// </summary>
	private static CSVReader csv = new CSVReader();

    /// <summary>
    /// One history entry holds the page being left and the item index selected there, so going back
    /// restores both.
    /// </summary>
    private struct History
    {
        public int page;
        public int selected;
        
        public History(int p, int s)
        {
            page = p;
            selected = s;
        }
    };
    
    /// <summary>
    /// For each Title-menu row with a non-empty select_default, parses that column as an int and
    /// stores it under the row's select_type, skipping types UserSettingsManager does not
    /// recognize. If several rows share a type, the last row scanned wins because later SetParam
    /// calls overwrite earlier ones.
    /// </summary>
    public static void SetDefaultValue()
    {
		// A single list is reused for every page and handed to GetCurrentPageLines by ref on each
		// iteration.
		List<string[]> lineList = new List<string[]> ();

		for (int page = 0; page < PAGE_MAX; page++) {
			
			csv.GetCurrentPageLines (CSVReader.eMenuType.Title, page, ref lineList);

			for (int i = 0; i < lineList.Count; i++) {

				// Rows without a default are skipped before GetInt is asked to parse the column.
				if (ItemType.Get (lineList [i], ItemType.eType.select_default).CompareTo (string.Empty) == 0) {
					continue;
				}

				int   setValue = ItemType.GetInt (lineList [i], ItemType.eType.select_default);
				string type    = ItemType.Get    (lineList [i], ItemType.eType.select_type);

				if (UserSettingsManager.IsUserSettings (type)) {
					UserSettingsManager.SetParam (type, setValue);
				}
			}
		}
	}

	/// <summary>
	/// Returns the default of the first Title-menu row, in page then row order, whose select_type
	/// equals str and whose default is non-empty. Returns 0 when nothing matches, so a real default
	/// of 0 cannot be told apart from a miss.
	/// </summary>
	public static int GetDefaultValue(string str)
	{
		List<string[]> lineList = new List<string[]> ();

		for (int page = 0; page < PAGE_MAX; page++) {
			
			csv.GetCurrentPageLines (CSVReader.eMenuType.Title, page, ref lineList);

			for (int i = 0; i < lineList.Count; i++) {

				if (ItemType.Get (lineList [i], ItemType.eType.select_default).CompareTo (string.Empty) == 0) {
					continue;
				}

				string type = ItemType.Get (lineList [i], ItemType.eType.select_type);
				if (type.CompareTo (str) == 0) {
					return (ItemType.GetInt (lineList [i], ItemType.eType.select_default));
				}
			}
		}

		return (0);
	}

	private SceneGame         m_sceneGame = null;
	private GameObject        m_panelPage = null;
	private GameObject        m_panelSelect = null;
	private int               m_currentPage = 0;
	private Button[]          m_buttonList = null;
	/// <summary>
	/// Counts the page's rows whose screen_type is "select"; it decides how many right-side images
	/// show and which rows get the right cursor.
	/// </summary>
	private int               m_maxSelectItem = 0;
	/// <summary>
	/// Number of rows shown on the current page, capped at the number of buttons.
	/// </summary>
	private int               m_maxItems = 0;
	/// <summary>
	/// Index into m_buttonList of the highlighted item; SetSelected is the only writer.
	/// </summary>
	private int               m_selected = 0;
	private GameObject        m_cursorL = null;
	private GameObject        m_cursorR = null;

	private CSVReader.eMenuType m_menuType;

	/// <summary>
	/// True while the menu is open. Update only ticks the item then, and SetNextPage passes it on
	/// so labels stay hidden when a page is built while closed.
	/// </summary>
	private bool              m_isInprogress = false;
    private Stack<History>    m_pageHistory = new Stack<History>();

	/// <summary>
	/// The cursors are found before SetNextPage because SetSelected moves them, and ReadFile comes
	/// before it so the root page has rows. The first page is built without OnSelect/OnDeselect
	/// calls, and then the explain image is hidden and the menu marked closed.
	/// </summary>
	public void Start(SceneGame scene)
	{
		m_cursorL = GameObject.Find("CursorLImage");
		TextureSize.AdjustXY(m_cursorL.GetComponent<RawImage>(),TextureSize.eType.MenuCursor_Left);
		m_cursorR = GameObject.Find("CursorRImage");
		TextureSize.AdjustXY(m_cursorR.GetComponent<RawImage>(),TextureSize.eType.MenuCursor_Right);

		m_sceneGame = scene;
		CollectAllPanels();
		csv.ReadFile();
		SetNextPage(ROOT_PAGE, false);
		m_buttonList[m_selected].GetComponentInChildren<Item>().SetDisplayExplainImage(false);
		m_isInprogress = false;
	}

	//---------------------------------------------------
	//updates the menu.
	//---------------------------------------------------
	public void Update()
	{
		if( m_isInprogress )
		{
			m_buttonList[m_selected].GetComponentInChildren<Item>().UpdateItem();
		}
	}

	//---------------------------------------------------
	//collects all panels from the parent panel.
	//---------------------------------------------------
	private void CollectAllPanels()
	{
		m_panelPage = GameObject.Find("PanelPage");
		m_panelSelect = GameObject.Find("PanelSelect");
	}

	//---------------------------------------------------
	//collects all items.
	//----    -----------------------------------------------
	private void CollectItems( int selected )
	{
		// The panel is activated first because GetComponentsInChildren without includeInactive
		// skips inactive objects.
		m_panelPage.SetActive( true );
		int buttonCount = m_panelPage.GetComponentsInChildren<Button>().Length;
		m_buttonList = m_panelPage.GetComponentsInChildren<Button>();
		int count;
		for( count = 0; count < buttonCount; count++ )
		{
			// Every button is disabled and blanked first, so buttons past this page's rows stay
			// empty and inactive.
			m_buttonList[count].enabled = false;
			m_buttonList[count].GetComponentInChildren<Text>().text = string.Empty;
		}
		
		List<string[]> lines = new List<string[]>();
		csv.GetCurrentPageLines (m_menuType, m_currentPage, ref lines);
		// With 9 rows and 8 buttons, m_maxItems becomes 8 and the ninth row is ignored below.
		m_maxItems = lines.Count;
		if (m_maxItems > m_buttonList.Length) {
			m_maxItems = m_buttonList.Length;
		}
		m_maxSelectItem = 0;

		bool isScreenAdjusting = false;
		// Counts over all rows, not just the capped ones. For example, rows
		// "select","select","action" give m_maxSelectItem 2. Any "screen" row marks the page for
		// the _JP explain-image variant.
		foreach (string[] line in lines) {
			string type = line[(int)ItemType.eType.screen_type];
			if ( type.CompareTo( "select" ) == 0)
			{
				m_maxSelectItem++;
			}
			if ( type.CompareTo( "screen" ) == 0)
			{
				isScreenAdjusting = true;
			}
		}

		// Runs after m_maxSelectItem is counted because SetSelected uses it to decide whether the
		// right cursor shows.
		SetSelected( selected );
		for ( count = 0; count < m_maxItems; count++ )
		{
			m_buttonList[count].enabled = true;
			m_buttonList[count].GetComponentInChildren<Text>().text = string.Empty;
			m_buttonList[count].GetComponentInChildren<Item>().Add(lines[ count ], count, this);
		}

		// InitItem is called on every button, including ones that got no row on this page.
		foreach ( Button button in m_buttonList ) {
			button.GetComponentInChildren<Item>().InitItem();
		}

		// Sized to the number of eType names so any ItemType.eType index used below fits in the
		// array.
		string[] graphics = new string[Enum.GetNames(typeof(ItemType.eType)).Length];
		csv.GetCurrentPageGraphics (m_menuType, m_currentPage, ref graphics);
		{
			// All overlay images are hidden so nothing from the previous page lingers; only those
			// the new page names are re-enabled.
			RawImage ri;
			ri = GameObject.Find("PanelPause").GetComponentInChildren<RawImage>();
			ri.enabled = false;
			ri = GameObject.Find("OptionImage").GetComponentInChildren<RawImage>();
			ri.enabled = false;
			ri = GameObject.Find("ItemsImage").GetComponentInChildren<RawImage>();
			ri.enabled = false;
			ri = GameObject.Find ("ItemsImageBack").GetComponentInChildren<RawImage> ();
			ri.enabled = false;
			ri = GameObject.Find("ItemsImageBackR").GetComponentInChildren<RawImage>();
			ri.enabled = false;
			ri = GameObject.Find("IndicatorImage").GetComponentInChildren<RawImage>();
			ri.enabled = false;
		}

		// These are the sizes kept when the row count falls outside 2 to 8.
		TextureSize.eType texSizeL = TextureSize.eType.MenuItem_Left_6line;
		TextureSize.eType texSizeB = TextureSize.eType.MenuItem_LeftBack_2;

		if (graphics != null) {

			//Title Text
			{
				int index = (int)ItemType.eType.root_image_pause;
				if (graphics [index] != null) {
					if (graphics [index].CompareTo (string.Empty) != 0) {
						string texPath01 = FilePath.ConvertTextures (Title.GetName (), graphics [index]);
						Texture2D texPause01 = Resources.Load (texPath01) as Texture2D;

						RawImage ri = GameObject.Find ("PanelPause").GetComponent<RawImage> ();
						ri.texture = texPause01;
						ri.enabled = true;
						TextureSize.AdjustXY(ri,TextureSize.eType.FullHD);
					}
				}
			}

			//Text
			{
				int index = (int)ItemType.eType.item_ex_image;
				if (graphics [index] != null) {
					if (graphics [index].CompareTo (string.Empty) != 0) {
						var fileName = graphics [index];
						// On PS4 with a JP destination and a "screen" row, the name gets a suffix;
						// for example "x" becomes "x_JP".
						if (Platform.IsPS4 () && Destination.IsJP ()) {
							if (isScreenAdjusting) {
								fileName += "_JP";
							}
						}
						string texPath01 = FilePath.ConvertTextures (Title.GetName (), fileName);
						Texture2D texPause01 = Resources.Load (texPath01) as Texture2D;

						RawImage ri = GameObject.Find ("OptionImage").GetComponent<RawImage> ();
						ri.texture = texPause01;
						ri.enabled = true;
						TextureSize.AdjustXY(ri, TextureSize.eType.MenuTitle);
					}
				}
			}

			//Item Paper
			{
				int index = (int)ItemType.eType.item_image;
				if (graphics [index] != null) {
					if (graphics [index].CompareTo (string.Empty) != 0) {
						string fileName;

						// Picks the left and back sizes from the row count. For example, 4 rows
						// give Left_4line and LeftBack_4.
						switch (m_maxItems) {
						case 2:
							texSizeL = TextureSize.eType.MenuItem_Left_2line;
							texSizeB = TextureSize.eType.MenuItem_LeftBack_2;
							break;
						case 3:
							texSizeL = TextureSize.eType.MenuItem_Left_3line;
							texSizeB = TextureSize.eType.MenuItem_LeftBack_3;
							break;
						case 4:
							texSizeL = TextureSize.eType.MenuItem_Left_4line;
							texSizeB = TextureSize.eType.MenuItem_LeftBack_4;
							break;
						case 5:
							texSizeL = TextureSize.eType.MenuItem_Left_5line;
							texSizeB = TextureSize.eType.MenuItem_LeftBack_5;
							break;
						case 6:
							texSizeL = TextureSize.eType.MenuItem_Left_6line;
							texSizeB = TextureSize.eType.MenuItem_LeftBack_6;
							break;
						case 7:
							texSizeL = TextureSize.eType.MenuItem_Left_7line;
							texSizeB = TextureSize.eType.MenuItem_LeftBack_7;
							break;
						case 8:
							texSizeL = TextureSize.eType.MenuItem_Left_8line;
							texSizeB = TextureSize.eType.MenuItem_LeftBack_8;
							break;
						}

						fileName = graphics[index];
						//UPDATED IMAGE START
						if (fileName.Equals ("game_paus_item_001")) {
							var isCurrent = ProfileManager.IsCurrent ();
							var isEnableSaving = SaveLoad.bEnableSaving;
							Debug.Log("CollectItems  isCurrent:"+isCurrent+" isEnableSaving:"+isEnableSaving);
							if (!isCurrent || !isEnableSaving) {
								fileName = "game_paus_item_001_guest";
							}
						}
						//UPDATED IMAGE END

						string texPath01 = FilePath.ConvertTextures (Title.GetName (), fileName);
						Texture2D itemPause = (Texture2D)Resources.Load (texPath01);
						RawImage ri = GameObject.Find ("ItemsImage").GetComponent<RawImage> ();
						ri.texture = itemPause;
						ri.enabled = true;
						TextureSize.AdjustXY(ri, texSizeL);

						if( m_maxItems > 0 )
						{
							// The back texture is named by row count; 5 rows load "menu5" from
							// TitleCommon, and it is applied only if the load returns a texture.
							string fileName01 = "menu" + m_maxItems;
							texPath01 = FilePath.ConvertTextures ( "TitleCommon" , fileName01 );
							itemPause = ( Texture2D )Resources.Load ( texPath01 );

							if (itemPause)
							{
								ri = GameObject.Find("ItemsImageBack").GetComponent<RawImage>();
								ri.texture = itemPause;
								ri.enabled = true;
								TextureSize.AdjustXY(ri, texSizeB);
							}
						}
					}
				}

				//IndicatorImage
				RawImage riIndicator = GameObject.Find ("IndicatorImage").GetComponentInChildren<RawImage>();
				// The indicator texture is loaded on every call, but it is re-enabled only when
				// the isNotDisplayIndicators setting is 0; otherwise it stays hidden from the
				// reset above.
				int index2 = (int)ItemType.eType.indicator_image;
				if (Platform.IsPS4 () && Destination.IsJP ()) {
					index2 = (int)ItemType.eType.indicator_JP_image;
				}

				riIndicator.texture = (Resources.Load (FilePath.ConvertTextures (Title.GetName (), graphics [index2])) as Texture2D);

				bool IsIndicator = UserSettingsManager.GetParam (UserSettings.eCommon.isNotDisplayIndicators) == 0;
				if (IsIndicator) {
					riIndicator.enabled = true;
				}

				TextureSize.AdjustXY(riIndicator, TextureSize.eType.MenuIndicator);

			}


			//ItemPaper for select
			{
				RawImage[] ris;
				// Enables the first m_maxSelectItem images in the order GetComponentsInChildren
				// returns them, so the select count must not exceed the number of images under the
				// panel.
				ris = m_panelSelect.GetComponentsInChildren<RawImage>();
				foreach (RawImage r in ris) {
					r.enabled = false;
				}
				for (count = 0; count < m_maxSelectItem; count++) {
					ris[count].enabled = true;
				}

				// Counts 1 to 5 choose a RightBack size, so 2 gives RightBack2. Other counts leave
				// texSizeL as the item-paper block set it.
				switch (m_maxSelectItem)
				{
				case 1:
					texSizeL = TextureSize.eType.MenuItem_RightBack1;
					break;
				case 2:
					texSizeL = TextureSize.eType.MenuItem_RightBack2;
					break;
				case 3:
					texSizeL = TextureSize.eType.MenuItem_RightBack3;
					break;
				case 4:
					texSizeL = TextureSize.eType.MenuItem_RightBack4;
					break;
				case 5:
					texSizeL = TextureSize.eType.MenuItem_RightBack5;
					break;
				}

				if( m_maxSelectItem > 0 )
				{
					RawImage ri = GameObject.Find ("ItemsImageBackR").GetComponent<RawImage> ();
					// For example, 3 select rows load "menu3_R" from TitleCommon.
					string fileName01 = "menu" + m_maxSelectItem + "_R";
					string texPath01 = FilePath.ConvertTextures ( "TitleCommon" , fileName01 );
					Texture2D itemPause = ( Texture2D )Resources.Load ( texPath01 );
					
					if ( itemPause )
					{
						ri.texture = itemPause;
						ri.enabled = true;
						TextureSize.AdjustXY(ri, texSizeL);
					}
				}
			}
		}
	}

	//---------------------------------------------------
	//resets list.
	//---------------------------------------------------
	private void ResetList() 
	{
		// Puts the cursor back on the first row and hides the select images before CollectItems
		// rebuilds the page.
		m_maxItems = 0;
		SetSelected( 0 );
		RawImage[] ris = m_panelSelect.GetComponentsInChildren<RawImage>();
		foreach ( RawImage r in ris ) {
			r.enabled = false;
		}
	}


	//---------------------------------------------------
	//sets the next page.
	//---------------------------------------------------
	public void SetNextPage( int page, bool isNormalSequence = true )
	{
		if( m_buttonList != null )
		{
			// Each item of the outgoing page gets EndItem before the page changes.
			foreach ( Button button in m_buttonList ) {
				if ( button.GetComponentInChildren<Item>() != null )
				{
					button.GetComponentInChildren<Item>().EndItem();
				}
			}
		}

        int selected = 0;

        // Going forward records where the user was, and the new page opens on index 0.
        if (page >= 0)
        {
            m_pageHistory.Push(new History(m_currentPage, m_selected));
            m_currentPage = page;
        }
        else
        {
            // Backing out at the root unpauses the scene through SetPause and returns without
            // rebuilding the page.
            if (m_currentPage == ROOT_PAGE)
            {
                m_sceneGame.SetPause(false, true);
                return;
            }
            else
            {
                m_currentPage = ROOT_PAGE;

                // Pops -page entries and keeps the last one popped. From three levels deep, page
                // -2 restores the page and selection saved two levels up. An empty stack leaves
                // the root page with selection 0.
                int backNum = -page;
                for (int i = 0; i < backNum; i++)
                {
                    if (m_pageHistory.Count > 0)
                    {
                        History h = m_pageHistory.Pop();
                        m_currentPage = h.page;
                        selected = h.selected;
                    }
                }
            }
        }

        ResetList();
        CollectItems(selected);

		// Only a normal sequence sends OnSelect to the highlighted item and OnDeselect to every
		// other one.
		if (isNormalSequence) {
			for (int count = 0; count < m_buttonList.Length; count++) {
				if (count == m_selected) {
					m_buttonList [count].GetComponentInChildren<Item> ().OnSelect ();
				} else {
					m_buttonList [count].GetComponentInChildren<Item> ().OnDeselect ();
				}
			}
		}

		SetDisplayText (m_isInprogress);
	}

	//---------------------------------------------------
	//selects prev item.
	//---------------------------------------------------
	public bool SetPrevItem()
	{
		int prev = m_selected;
		prev--;
		// Wraps from the first item to the last; with 5 items, 0 becomes 4.
		if ( prev < 0 )
		{
			prev = m_maxItems - 1;
		}
		return ChangeSelected( prev );
	}

	//---------------------------------------------------
	//selects next item.
	//---------------------------------------------------
	public bool SetNextItem()
	{
		int next = m_selected;
		// Wraps from the last item to the first; with 5 items, 4 becomes 0.
		next = (next + 1) % m_maxItems;

		return ChangeSelected( next );
	}

	//---------------------------------------------------
	//changes conditions of selected.
	//---------------------------------------------------
	private bool ChangeSelected( int next )
	{
		// Returns false and plays no sound when the index is unchanged, for example on a one-item
		// page.
		if ( next != m_selected )
		{
			AudioPlayer.Move();

			// The old item is deselected before m_selected changes, because both calls index
			// through m_selected.
			m_buttonList[m_selected].GetComponentInChildren<Item>().OnDeselect();
			SetSelected( next );
			m_buttonList[m_selected].GetComponentInChildren<Item>().OnSelect();
			return true;
		}
		return false;
	}

	//---------------------------------------------------
	//sets location of cursor.
	//---------------------------------------------------
	//duty to shift the location of the cursor to select a new image
	private void SetSelected( int select )
	{
		m_selected = select;
		// Eight fixed slots, 64 units apart from y 219 down to -229, one per possible row. The
		// left cursor sits at x -388 and the right at x 389, so select must be 0 to 7.
		Vector3[]	p_1 = new Vector3[8] { new Vector3(-388f, 219f, 0), new Vector3(-388f, 155f, 0), new Vector3(-388f, 91f, 0), new Vector3(-388f, 27f, 0), new Vector3(-388f, -37f, 0), new Vector3(-388f, -101f, 0), new Vector3(-388f, -165f, 0), new Vector3(-388f, -229f, 0) };
		Vector3[]	p_2 = new Vector3[8] { new Vector3(389f, 219f, 0), new Vector3(389f, 155f, 0), new Vector3(389f, 91f, 0), new Vector3(389f, 27f, 0), new Vector3(389f, -37f, 0), new Vector3(389f, -101f, 0), new Vector3(389f, -165f, 0), new Vector3(389f, -229f, 0) };

		m_cursorL.GetComponent<RawImage> ().enabled = true;
		Vector3 targetPos = new Vector3 (p_1[m_selected].x, p_1[m_selected].y, p_1[m_selected].z);
		m_cursorL.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (targetPos.x, targetPos.y);

		// The right cursor appears only on the first m_maxSelectItem rows. It is reactivated here,
		// while the other path only hides its image.
		if (m_selected < m_maxSelectItem) {
			m_cursorR.SetActive (true);
			m_cursorR.GetComponent<RawImage> ().enabled = true;
			targetPos = new Vector3 (p_2[m_selected].x, p_2[m_selected].y, p_2[m_selected].z);
			m_cursorR.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (targetPos.x, targetPos.y);
		} else {
			m_cursorR.GetComponent<RawImage> ().enabled = false;
		}
	}

	//---------------------------------------------------
	//gets image for select.
	//---------------------------------------------------
	public RawImage GetImageSelect(int index)
	{
		RawImage[] ris;
		ris = m_panelSelect.GetComponentsInChildren<RawImage>();
		// Enables the requested select image if it is hidden and returns it; index must be within
		// the panel's images.
		if (ris [index].enabled == false)
		{
			ris [index].enabled = true;
		}
		return ris [index];
	}

	//---------------------------------------------------
	//determines animation.
	//---------------------------------------------------
	public bool IsInAnimation()
	{
		bool isAnimation = false;

		// Guards against a built but empty button list. A list that was never built is not
		// checked.
		if (m_buttonList.Length > 0) {
			Item item = m_buttonList [m_selected].GetComponentInChildren<Item> ();
			if (item != null)
			{
				isAnimation = item.IsInAnimation ();
			}
		}

		return isAnimation;
	}

	//---------------------------------------------------
	//sets starts menu.
	//---------------------------------------------------
	public void SetStart(bool isStart, CSVReader.eMenuType menuType)
	{
		// Stored before SetNextPage so the root page reads rows for the requested menu type.
		m_menuType = menuType;

		// Opening builds the root page and then clears the history, discarding the entry
		// SetNextPage just pushed so Back from the root unpauses. Closing ends every item. A call
		// that does not change the open state only updates text visibility.
		if (m_isInprogress == false && isStart == true) {
			SetNextPage (ROOT_PAGE, true);
			m_pageHistory.Clear ();
		} else if (m_isInprogress == true && isStart == false) {
			if (m_buttonList != null) {
				foreach (Button button in m_buttonList) {
					if (button.GetComponentInChildren<Item> () != null) {
						button.GetComponentInChildren<Item> ().EndItem ();
					}
				}
			}
		}
		m_isInprogress = isStart;
		SetDisplayText (isStart);
	}

	//---------------------------------------------------
	//changes number of lives.
	//---------------------------------------------------
	public void SetLivesChanged(bool isOther)
	{
		// Forwards the change to every button's Item, used or not.
		foreach (Button button in m_buttonList) {
			button.GetComponentInChildren<Item> ().SetLivesChanged(isOther);
		}
	}


	//---------------------------------------------------
	//updates all text.
	//---------------------------------------------------
	public void SetUpdateText()
	{
		foreach ( Button button in m_buttonList ) {
			button.GetComponentInChildren<Item>().UpdateText();
		}
	}


	//---------------------------------------------------
	//sets display text.
	//---------------------------------------------------
	private void SetDisplayText( bool isDisplay )
	{
		// Does nothing before any page has been built; otherwise it toggles all labels and the
		// selected item's explain image together.
		if ( m_buttonList != null ) {
			foreach (Button button in m_buttonList) {
				button.GetComponentInChildren<Text>().enabled = isDisplay;
			}
			m_buttonList [m_selected].GetComponentInChildren<Item> ().SetDisplayExplainImage (isDisplay);
		}
	}
}
