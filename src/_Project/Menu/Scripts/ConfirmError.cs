/*
 * Shows single-window error and notice messages chosen from a fixed table keyed by eType. Open
 * looks up the entry, loads its background and text textures and starts a 0.3 s opening phase.
 * Update then moves the state from OPENING to DISPLAY, waits for Submit or Cancel, and runs a 0.3
 * s closing phase before calling the close callback and returning to NONE. While a window is
 * showing, a new request replaces it only if its priority is strictly higher. Opening disables
 * Confirm2Manager input and closing re-enables it. An entry's next value can then send the game to
 * the top scene or the controller screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ConfirmError : MonoBehaviour
{
	/// <summary>
	/// Length in seconds of both the opening and the closing phase; input is read only in DISPLAY,
	/// so presses during the first 0.3 s are ignored.
	/// </summary>
	const float TIME_WINDOW = 0.3f;

	float m_timer;

	RawImage m_imageBg;
	RawImage m_imageText;

    /// <summary>
    /// NOERROR means no window is shown and has no table entry.
    /// </summary>
    public enum eType
    {
		GAMESETTINGS_UNABLED,		// ゲームプレイ設定のファイル壊れ（リセットの再起動促すメッセージ出す）
		UNCONNECTED_CONTROLLER,		// 未接続状態の時にゲーム開始使用とした
        START_WITHOUTSIGNIN,        // サインインしていない状態でゲーム開始しようとした
		CHANGED_ACCOUNT,					// 本編中でサインインアカウントが変わった
		SUSPENDFILE_EXISTS,			// 中断ファイルが見つかった
		LEADERBOARD_NODATA,			// ランキングにスコアが登録されていない
		LEADERBOARD_NETWORKERROR,	// ランキング通信エラー
		LEADERBOARD_NOTSIGNEDIN,		// 未サインインなのでユーザーハイスコア取得不能
		LEADERBOARD_ACCESSFAILED,	// サーバーへのアクセスに失敗
		LEADERBOARD_MAINTENANCE,		// ランキング集計メンテナンス中
		LEADERBOARD_SERVICEEND,		// ランキングサービス終了
		LEADERBOARD_BEFORE,			// ランキングサービス開始前
		DISABLE_UPLOADSCORE,			// ランキングスコア送信が無効
        BROKEN_SAVEDATA1,           // タイトルに戻った時に、セーブデータが壊れている
        BROKEN_SAVEDATA2,           // タイトルに戻った時に、セーブデータが壊れている (リセットしても何もなる前の用)
		SAVING_MESSAGE,				// セーブ中の表示
		PATCHUPDATE_NEEDED,			// パッチバージョンが古いので更新が必要です
        AGE_RESTRICTED,             // 年齢制限中のため見られません
        NOERROR
	};

    /// <summary>
    /// The action taken when the displayed window is dismissed: STAY does nothing, TOPMENU changes
    /// to eScene.TOP, and CONTROLLER calls ProfileManager.SetController.
    /// </summary>
    enum eNext
    {
        STAY,				
        TOPMENU,			
        CONTROLLER	
    };

	class ConfirmErrorSet
	{
		public eType type;
		public eNext next;
		/// <summary>
		/// Passed as the second argument of PadInput.IsInput while the window is displayed.
		/// </summary>
		public bool enableAll;
		public string pictureBg;
		public string pictureText;
		/// <summary>
		/// Defaults to 2; Open compares priorities to decide replacement. CHANGED_ACCOUNT (5)
		/// replaces LEADERBOARD_NETWORKERROR (4), but not the reverse, and two priority-2 entries
		/// never replace each other.
		/// </summary>
		public int priority;

		public ConfirmErrorSet(eType t, eNext n, bool isAll, string nameBg, string nameText, int prior = 2)
		{
			type = t;
			next = n;
			pictureBg = nameBg;
			pictureText = nameText;
			enableAll = isAll;
			priority = prior;
		}
	}

    eType m_eType = eType.NOERROR;

    /// <summary>
    /// Each eType except NOERROR gets exactly one entry; lookups in Open stop at the first match.
    /// </summary>
    private void SetErrors(ref List<ConfirmErrorSet> list)
    {
		list.Add(new ConfirmErrorSet(eType.GAMESETTINGS_UNABLED,		eNext.STAY,			false,	"game_wind_bg_001",	"game_n_indi_001"));
		list.Add(new ConfirmErrorSet(eType.UNCONNECTED_CONTROLLER,	eNext.CONTROLLER,	true,	"game_wind_bg_001",	"game_n_indi_002"));
		list.Add(new ConfirmErrorSet(eType.START_WITHOUTSIGNIN,		eNext.STAY,			false,	"game_wind_bg_001",	"game_n_indi_003"));
		list.Add(new ConfirmErrorSet(eType.CHANGED_ACCOUNT,			eNext.TOPMENU,		true,	"game_wind_bg_001",	"game_n_indi_005",	5));

		// This is the only entry with a different background; Open also gives it the suspend size
		// presets.
		list.Add(new ConfirmErrorSet(eType.SUSPENDFILE_EXISTS,		eNext.STAY,			false,	"menu4_wide", "top_n_expl_001"));

		list.Add(new ConfirmErrorSet(eType.LEADERBOARD_NODATA,		eNext.STAY,			false,	"game_wind_bg_001",	"game_rank_conf_002"));
		list.Add(new ConfirmErrorSet(eType.LEADERBOARD_NETWORKERROR,	eNext.STAY,		false,	"game_wind_bg_001",	"game_opti_conf_007",	4));
		list.Add(new ConfirmErrorSet(eType.LEADERBOARD_NOTSIGNEDIN,	eNext.STAY,			false,	"game_wind_bg_001",	"game_rank_conf_001",	3));
		list.Add(new ConfirmErrorSet(eType.LEADERBOARD_ACCESSFAILED,	eNext.STAY,		false,	"game_wind_bg_001",	"game_rank_conf_003"));
		list.Add(new ConfirmErrorSet(eType.LEADERBOARD_MAINTENANCE,	eNext.STAY,			false,	"game_wind_bg_001",	"game_rank_conf_008"));
		list.Add(new ConfirmErrorSet(eType.LEADERBOARD_SERVICEEND,	eNext.STAY,			false,	"game_wind_bg_001",	"game_rank_conf_009"));
		list.Add(new ConfirmErrorSet(eType.LEADERBOARD_BEFORE,		eNext.STAY,			false,	"game_wind_bg_001",	"game_rank_conf_007"));

		list.Add(new ConfirmErrorSet(eType.DISABLE_UPLOADSCORE,		eNext.STAY,			false,	"game_wind_bg_001",	"game_opti_conf_000"));
		list.Add(new ConfirmErrorSet(eType.BROKEN_SAVEDATA1,			eNext.STAY,			false,	"game_wind_bg_001",	"game_n_conf_001"));
		list.Add(new ConfirmErrorSet(eType.BROKEN_SAVEDATA2,			eNext.STAY,			false,	"game_wind_bg_001",	"game_n_conf_002"));

		list.Add(new ConfirmErrorSet(eType.SAVING_MESSAGE,			eNext.STAY,			true,	"game_wind_bg_001",	"top_n_conf_001"));
		list.Add(new ConfirmErrorSet(eType.PATCHUPDATE_NEEDED,		eNext.STAY,			false,	"game_wind_bg_001",	"game_opti_conf_004"));

		list.Add(new ConfirmErrorSet(eType.AGE_RESTRICTED,			eNext.STAY,			false,	"game_wind_bg_001",	"game_rank_conf_010"));
    }

	enum eState
	{
		NONE,
		OPENING,
		DISPLAY,
		CLOSING
	};

	/// <summary>
	/// Non-NONE states count as working; OPENING and CLOSING count down m_timer, and DISPLAY waits
	/// for input.
	/// </summary>
	eState m_state;

	bool m_isEnableAll;

    eNext m_next;

	SavingIcon m_savingIcon;

    List<ConfirmErrorSet> m_list;

	public delegate void FuncCloseWindow();
	/// <summary>
	/// Called when the window finishes closing, or immediately when a higher-priority window
	/// replaces it.
	/// </summary>
	FuncCloseWindow m_funcCloseWindow;

	public bool IsWorking()
	{
		return m_state != eState.NONE;
	}

	// Use this for initialization
	void Awake ()
	{
		m_imageBg = GameObject.Find("ConfirmBg").GetComponent<RawImage>();
		m_imageBg.enabled = false;
		m_imageText = GameObject.Find("ConfirmText").GetComponent<RawImage>();
		m_imageText.enabled = false;


		// The saving icon is looked up only when a PanelSaving object exists; only SAVING_MESSAGE
		// uses it.
		if (null == m_savingIcon) {
			if (null != GameObject.Find ("PanelSaving")) {
				m_savingIcon = GameObject.Find ("PanelSaving").GetComponent<SavingIcon> ();
			}
		}

        m_state = eState.NONE;

        m_list = new List<ConfirmErrorSet>();
        SetErrors(ref m_list);

		m_isEnableAll = false;

		m_funcCloseWindow = null;
	}

	// Update is called once per frame
	void Update ()
	{
		if (IsWorking()) {
			if (m_state == eState.OPENING || m_state == eState.CLOSING) {
                m_timer -= Time.deltaTime;
                // When the countdown crosses zero, m_timer is clamped to 0 and the state moves to
                // its next phase.
                if (m_timer < 0.0f) {
                    m_timer = 0.0f;
                    if (m_state == eState.OPENING) {
                        m_state = eState.DISPLAY;
						// The saving icon starts only after the opening delay, when the window
						// reaches DISPLAY.
						if (m_eType == eType.SAVING_MESSAGE) {
							m_savingIcon.SetSize(true);
							m_savingIcon.Begin();
						}
                    }
					else if(m_state == eState.CLOSING){
						// The callback runs before the state returns to NONE, so IsWorking still
						// reports true inside it.
						if (m_funcCloseWindow != null) {
							m_funcCloseWindow();
						}
						m_state = eState.NONE;
					}
				}

            }

            if (m_state == eState.DISPLAY)
			{
				// Either Submit or Cancel dismisses the window; there is no choice to make.
				bool isInput = PadInput.IsInput("Submit", m_isEnableAll) || PadInput.IsInput("Cancel", m_isEnableAll);

				if (isInput) {
					if (m_eType == eType.SAVING_MESSAGE) {
						m_savingIcon.SetSize(false);
						m_savingIcon.End ();
					}

					// m_next still holds the closing window's value here, so ProcessOpenClose can
					// close Confirm2Manager for TOPMENU entries.
					ProcessOpenClose(false);

					// 決定ボタン連打防止
					HistoryInput.Reset();

					// The scene change or controller screen is requested on the same frame closing
					// starts, not after the closing timer.
					if (m_next == eNext.TOPMENU) {
						// アチーブメント通知リセット.
						CommonSceneNetwork.GetAchievementController().ResetPostUnlockIdList();

                        SequenceManager.SetScene (eScene.TOP);
					}else if(m_next == eNext.CONTROLLER){
						// コントローラ設定画面に飛ぶ
						ProfileManager.SetController();
					}
				}
            }
		}
	}

	public void Open(eType type, FuncCloseWindow func = null)
    {
		Debug.Log("Open ConfirmError " + type + " " + func + " " + m_next + " " + IsWorking());

		// If the current or new type has no table entry, its priority stays 0.
		if (IsWorking ()) {
			int prior_now = 0;
			int prior_new = 0;

			// 優先度チェック.
			foreach (ConfirmErrorSet set in m_list) {
				if(set.type == type){
					prior_new = set.priority;
				}
				if(set.type == m_eType){
					prior_now = set.priority;
				}
			}

			if (prior_new > prior_now) {
				// 入れ替え.
				if (m_eType == eType.SAVING_MESSAGE) {
					m_savingIcon.SetSize(false);
					m_savingIcon.End ();
				}
				if (m_funcCloseWindow != null) {
					m_funcCloseWindow ();
				}

				m_state = eState.NONE;
				m_eType = eType.NOERROR;
			} else {
				return;
			}
		}

        eNext next = eNext.STAY;
		string nameBg = null;
		string nameText = null;
		// The callback and m_isEnableAll are set before the lookup, so a type without an entry,
		// such as NOERROR, changes them without opening anything.
		m_funcCloseWindow = func;
        m_isEnableAll = false;

		foreach (ConfirmErrorSet set in m_list){
			if(set.type == type){
				next = set.next;
				nameBg = set.pictureBg;
				nameText = set.pictureText;
                m_isEnableAll = set.enableAll;
                break;
			}
		}

		// The window opens only when the lookup found an entry.
		if (nameText != null) {
			m_imageBg.texture = Resources.Load(FilePath.ConvertTextures(Title.GetName(), nameBg)) as Texture2D;
            m_imageText.texture = Resources.Load(FilePath.ConvertTextures(Title.GetName(), nameText)) as Texture2D;
			if (type == eType.SUSPENDFILE_EXISTS) {
                TextureSize.AdjustXY(m_imageBg, TextureSize.eType.MenuItem_ConfirmBgSuspend);
                TextureSize.AdjustXY(m_imageText, TextureSize.eType.MenuItem_ConfirmTextSuspend);
			} else {
                TextureSize.AdjustXY(m_imageBg, TextureSize.eType.MenuItem_ConfirmBg);
                TextureSize.AdjustXY(m_imageText, TextureSize.eType.MenuItem_ConfirmText);
			}
			ProcessOpenClose(true);
			m_next = next;
			m_eType = type;
		}
    }

	/// <summary>
	/// Shows or hides both images and restarts the 0.3 s timer in OPENING or CLOSING. It also
	/// disables Confirm2Manager input while open and re-enables it on close. On a TOPMENU close it
	/// also shuts that panel.
	/// </summary>
	void ProcessOpenClose(bool isOpen)
	{
		GameObject obj = GameObject.Find("PanelConfirm2");
		// Unity objects convert to false when Find returns null, so this step is skipped when
		// there is no PanelConfirm2.
		if (obj) {
            Confirm2Manager confirm2 = obj.GetComponent<Confirm2Manager>();
            confirm2.SetEnableControl(!isOpen);
            if (!isOpen) {
                if (m_next == eNext.TOPMENU) {
                    confirm2.SetClose();
                }
            }
		}

		m_imageBg.enabled = isOpen;
		m_imageText.enabled = isOpen;
		m_timer = TIME_WINDOW;
		if(isOpen){
            m_state = eState.OPENING;
		}else{
			m_state = eState.CLOSING;
		}
	}
}
