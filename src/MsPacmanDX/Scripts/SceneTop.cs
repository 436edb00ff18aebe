/*
 * Runs the title scene as a frame-driven state machine. Awake picks the first phase and prepares
 * the logo, the save system and the network objects. Start loads the rights and indicator images
 * and hides the account widgets. Each frame, Update first pumps SaveLoad and suspend/resume
 * handling, then dispatches on m_phase, which only moves forward through SAVINGMESSAGE, PUSHA,
 * PUSHA2 and TOPSCREEN. The top screen waits behind a chain of busy checks, shows the indicator
 * and account name, and after Submit and the decide sound asks SequenceManager for the game scene.
 * All wait points share m_errorTime, which only logs when it passes TIME_OUT.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Collections.Generic;

public class SceneTop : MonoBehaviour
{
	// ゲーム開始時初期化
	// Awake がインスタンス生成時。
	void Awake()
    {
		// TIME_OUT counts Update frames, so its five-second meaning rests on the rate set here.
		FPS.SetFrameRate();     // フレームレートを 60 に保つ

		// Both input helpers are initialised here because Update calls HistoryInput.Update and
		// PadInput on every frame from the first one.
		ConvertInput.Init();    // ConvertInput クラスの 初期化
		HistoryInput.Init();    // HistoryInput クラスの 初期化
		
		// Clear the stall counter and message shared by every wait point in this scene.
		m_errorTime = 0;
		m_errorMsg = string.Empty;
        // m_isDisplaySavingMessage is static, so it survives a reload of this scene. Only the
        // first load in the process starts at SAVINGMESSAGE; later loads go straight to PUSHA.
        m_phase = ePhase.PUSHA;
		if(m_isDisplaySavingMessage == false)
		{
			m_phase = ePhase.SAVINGMESSAGE;
		}
		// ロード 状態の初期化
		m_loadStatus = eLoadStatus.NONE;  // 未だなにもしていない

		// With m_isDecided false, the profile setup branch in UpdatePushA runs on the first frame
		// that gets past its dialog wait.
		m_isDecided = false;                        // 初期状態には、だれもいない
		m_isDisplayAccount = false;                 // 初期状態には、だれもいない
		// Only UpdatePushA sets this flag and only DisplayAccountName clears it. While it is set,
		// the PUSHA2 load is held back and the resume account-change dialog is suppressed.
		m_isOpenAccountSelector = false;            // アカウントセレクターは開いていない

		
		// 確認ウィンドウコンポーネントの取得
		m_confirmError = GetComponent<ConfirmError>();

		// top_n_menu_001.png ロゴ表示  GameObject "TopImage"
		string pathTopImage = FilePath.ConvertTextures(Title.GetName(), "top_n_menu_001");
		// The "as" cast gives null if the resource is missing or is not a Texture2D.
		Texture2D textureTopImage = Resources.Load(pathTopImage) as Texture2D;

		// GameObject "TopImage" の RawImage コンポーネント (UnityEngine.UI.RawImage)
		RawImage topImage = GameObject.Find("TopImage").GetComponentInChildren<RawImage>();
		topImage.texture = textureTopImage;             // GameObject "TopImage" に上で指定したテクスチャを入れる
		topImage.enabled = true;                        // 表示
		// FullHD sizes the logo to the whole UI size before SetXY caps it at 960x540.
		TextureSize.AdjustXY(topImage, TextureSize.eType.FullHD);

		// Update shows and hides this icon while SaveLoad is busy.
		m_loadingIcon = GameObject.Find ("PanelLoading").GetComponent<LoadingIcon> ();

		// セーブデータの作成
		SaveLoad.Create();

		// The save system is shut down again right after creation. UpdatePushA runs Terminate and
		// then Initialize before it loads the suspend file.
		SaveLoad.Terminate();

		// ネットワークの諸々を作成
		CommonSceneNetwork.CreateAll();
    }
	// ゲーム開始時初期化
	// Unity のドキュメントでは、 Awake はインスタンスが生成された時点。
	// Start は、 最初に update 関数が呼ばれる直前。
	// Start の位置づけとして、インスタンスが利用可能な状態になった後。
	void Start()
	{
		// ユーザ規約。日本だけ変更 rights --> rights_JP
		string rightsName = "rights";
		// 日本語文章を使うか
		if( (Platform.IsPS4() && Destination.IsJP()) || ((Platform.IsXB1() || Platform.IsX64()) && Language.IsJ(false) ) )
		{
			// The Japanese rights text is chosen for PS4 with a JP destination, or for Xbox
			// One/x64 when Language.IsJ(false) is true.
			rightsName = "rights_JP";
		}
		
		// リソースの相対パス
		string pathRightsImage = FilePath.ConvertTextures( Title.GetName(), rightsName);
		// リソースファイルのロード
		Texture2D textureRightsImage = Resources.Load(pathRightsImage) as Texture2D;

		
		// コンポーネントを取得し
		RawImage rightsImage = GameObject.Find("RightsImage").GetComponentInChildren<RawImage>();


		// Image に参照した Texture を入る。 
		rightsImage.texture = textureRightsImage;
            
		rightsImage.enabled = true;     // Image に入る。
		// TopRights gives a 1818x51 box at a 1920x1080 UI size and 1212x34 at 1280x720.
		TextureSize.AdjustXY(rightsImage, TextureSize.eType.TopRights);

		// インジゲーターのテクスチャを非表示状態に設定。
		m_imageIndicator = GameObject.Find ("IndicatorImage").GetComponentInChildren<RawImage> ();
		// UpdateTopScreen treats this disabled state as "not loaded yet": it loads top_n_indi_001
		// into the image and enables it once.
		m_imageIndicator.enabled = false;

		string indiName = "top_n_indi_000";
		if (Platform.IsPS4() && Destination.IsJP() ) {
			// The JP variant is chosen on PS4 with a JP destination only; the language setting is
			// not checked here.
			indiName = "top_n_indi_000_JP";
		}

        // インジケータ Image に参照した Texture を入る。
        pathRightsImage = FilePath.ConvertTextures(Title.GetName(), indiName);
		textureRightsImage = Resources.Load(pathRightsImage) as Texture2D;

        // The rightsImage variable is reused for the PushAImage object; the rights image keeps the
        // texture already assigned to it.
        rightsImage = GameObject.Find("PushAImage").GetComponentInChildren<RawImage>();
        rightsImage.texture = textureRightsImage;
		rightsImage.enabled = true;
        TextureSize.AdjustXY( rightsImage, TextureSize.eType.MenuIndicatorPushA );

		////// ここから、ボタン押すと切り替わるシーンの準備
		// インジケータ Image を非表示に設定。
		rightsImage.enabled = false;        //  Push Button 最初のシーンでは表示されない。

		// アカウントの Image を非表示に設定。
		GameObject.Find("AccountImage").GetComponent<RawImage>().enabled = false;

		// アカウントのテキストを非表示に設定。
		GameObject.Find ("AccountText").GetComponent<Text> ().enabled = false;

		// シーン内の AudioSource を m_listAudioSource に入れ。
		m_listAudioSource = FindObjectsOfType<AudioSource>();

		// UpdateTopScreen stops this BGM when Submit is pressed.
		AudioPlayer.BGMPlay();      // サウンドの再生。
	}

	/// <summary>
	/// Tracks the suspend-file load. UpdatePushA sets WAIT before calling SaveLoad.Load,
	/// SetSuspendData sets SUCCESS or FAIL, and UpdateTopScreen resets it to NONE once the result
	/// is past.
	/// </summary>
	private enum eLoadStatus
	{
		NONE,		// なし
		WAIT,		// 待ち中
		SUCCESS,	// 成功
		FAIL	    // 失敗
	};

	// サインインイベント用
	private void DisplayAccountName(int id)
	{
		// Only acts on sign-in events that follow the selector opened by UpdatePushA. The Account
		// button in UpdateTopScreen opens a selector without setting this flag, so events from
		// that selector are ignored here.
		if( m_isOpenAccountSelector )
        {
            int count = ProfileManager.GetCountUsers();
            Debug.Log("from AccountSelector : " + count + " " + ProfileManager.IsCurrent() + " " + id);

            // With zero users, or no current profile and a negative id, the player is warned
            // first. SetPhase2 is passed as the dialog callback so the phase still advances after
            // the warning is closed.
            if ( (count <= 0) || ( ProfileManager.IsCurrent() == false && id < 0 ) )
			{
                m_confirmError.Open(ConfirmError.eType.START_WITHOUTSIGNIN, SetPhase2);
            }
            else
            {
                // コンテニューしないで、直接起動
                SetPhase2();
            }
            // Clearing the flag lets the PUSHA2 branch of UpdatePushA start the suspend-file load
            // on a later frame.
            m_isOpenAccountSelector = false;
        }
	}

	//アカウントが変更されたらアカウントのサインアウトイベントが来る
	public void PauseOn( bool isConnected )
	{
		// Registered with ProfileManager.SetPauseOn in UpdatePushA. A reconnect (true) does
		// nothing.
		if( isConnected == false )
		{
			GetConfirmError().Open(ConfirmError.eType.UNCONNECTED_CONTROLLER, null);
		}
	}

	/// <summary>
	/// Completion callback for SaveLoad.Load of the suspend file. FAIL is stored first, so any
	/// nonzero result also ends the WAIT state that UpdateTopScreen blocks on.
	/// </summary>
	void SetSuspendData(byte[] data, int result)
	{
        Debug.Log("SceneTop" + " " + " in SetSuspendData" + "\t" + "result is " + result + " error:" + SaveLoad.GetErrorCode());
		m_loadStatus = eLoadStatus.FAIL;
		if(result == 0)
		{
			m_loadStatus = eLoadStatus.SUCCESS;

			// A readable suspend file only produces a notice here; the load result itself is not
			// used further in this scene.
			m_confirmError.Open(ConfirmError.eType.SUSPENDFILE_EXISTS, null );
        }
		else
		{
			// Other load errors set FAIL with no dialog. Only FILE_BROKEN leads to the delete
			// flow.
			if ( SaveLoad.GetErrorCode ( ) == SaveLoadControllerBase.eErrorCode.FILE_BROKEN )
			{
				// The delete starts only when the first broken-data dialog closes, because it runs
				// inside that dialog's callback.
				m_confirmError.Open( ConfirmError.eType.BROKEN_SAVEDATA1, delegate () {

					// ファイルを消去
					SaveLoad.Delete( SaveLoad.GetSuspendFileName( ), delegate(int resultDelete) {
						// The second dialog appears only when the delete reports 0; a failed
						// delete shows nothing.
						if( resultDelete == 0 ) {
							m_confirmError.Open( ConfirmError.eType.BROKEN_SAVEDATA2, null ); //結果ダイアログ表示
						}
						return;
					} );

					return;
                } );
			}
		}
	}
	// 確認ウィンドウを取得する
	public ConfirmError GetConfirmError()
	{
		return m_confirmError;
	}

	// フェーズ2へ移行する
	private void SetPhase2()
	{
		// Clearing m_isDecided stops the per-frame account check in UpdatePushA. It also makes
		// UpdateTopScreen wait for a fresh Submit press instead of leaving at once.
		m_isDecided = false;
		GameObject.Find("PushAImage").GetComponent<RawImage>().enabled = false;
		// The PUSHA image is hidden and the phase set to PUSHA2. If the selector is already
		// closed, the PUSHA2 check at the end of UpdatePushA can then move to TOPSCREEN on the
		// same frame.
		m_phase = ePhase.PUSHA2;
	}

	/// <summary>
	/// The counter is incremented before the check, so a stalled wait logs once per 301 frames and
	/// then starts again from 0; nothing is cancelled.
	/// </summary>
	private const int TIME_OUT = 300;		// 確認ウィンドウタイムアウト(5秒)
	private ePhase m_phase;		// シーン上の位置づけ。

	// シーンが遷移してやってくるといらない、シングルトンで良い気がする。
	private static bool m_isDisplaySavingMessage;		// 一度だけ表示するのか
	
	// ロード 状態の識別子。
	private eLoadStatus m_loadStatus;

	/// <summary>
	/// UpdatePushA handles both PUSHA and PUSHA2. SetPhase2 sets PUSHA2, and UpdatePushA moves the
	/// phase to TOPSCREEN once no selector is open.
	/// </summary>
	private enum ePhase		// シーン上の位置づけ。
	{
        SAVINGMESSAGE,		// セーブ中メッセージ表示
        PUSHA,		// PUSH ボタン表示
        PUSHA2,     // PUSH おしたことになっている状態
        TOPSCREEN	// ゲームスタート画面
	};

	private ConfirmError m_confirmError;		// エラー表示	。
    // ConfirmError.cs に定義

    // Push Button の表示されるシーンの設定。Start でしか値が入らない。
    private RawImage m_imageIndicator;	// インジケータの Image をいれておく

	private LoadingIcon m_loadingIcon;				// ローディングアイコン

	/// <summary>
	/// In PUSHA this flag marks that profile setup has run. In TOPSCREEN it marks a Submit press,
	/// after which the scene changes once the decide sound ends.
	/// </summary>
	private bool m_isDecided;						// 次の行き先が決まったか	
	/// <summary>
	/// Reset in the PUSHA2 step so the account name is drawn once per entry to TOPSCREEN.
	/// </summary>
	private bool m_isDisplayAccount;				// 名前表示したか

	private bool m_isOpenAccountSelector;			// アカウントセレクタが開かれているか。

	/// <summary>
	/// Not reset when one wait ends and another begins, so a count carries over between different
	/// wait points.
	/// </summary>
	private int m_errorTime;						// エラーカウント。
	private string m_errorMsg;

	/// <summary>
	/// Filled once in Start and muted on suspend. The resume path unmutes through a fresh search
	/// instead of this array.
	/// </summary>
	private AudioSource[] m_listAudioSource;		// 音データ

    /// <summary>
    /// Opens the saving dialog only once per process and returns false while it stays open. A false
    /// return makes Update skip the network update and HistoryInput.Reset.
    /// </summary>
    private bool UpdateSavingMessage()
    {
        if( m_isDisplaySavingMessage == false )
        {
            GetConfirmError().Open(ConfirmError.eType.SAVING_MESSAGE, null);
            m_isDisplaySavingMessage = true;
        }

        if( m_confirmError.IsWorking() == true )    //Confirmウィンドウ表示中か。
        {
            // ConfirmError 未だ、ビジー中
            m_errorTime++;
            if( m_errorTime > TIME_OUT )
            {
                m_errorMsg = "ConfirmError Saving ";
                Debug.Log( m_errorMsg );
                m_errorTime = 0;
            }

            return false;
        }

        // Once the dialog closes, the next frame runs UpdatePushA.
        m_phase = SceneTop.ePhase.PUSHA;

        return true;
    }

    /// <summary>
    /// First profile setup and account selection, then the start of the suspend-file load. Returns
    /// false only while a dialog is open.
    /// </summary>
    private bool UpdatePushA()
    {
        // 最初の、Confirm 、IsWorking はビジー
        if( m_confirmError.IsWorking() == true )
        {
            // ConfirmError 未だ、ビジー中
            m_errorTime++;
            if( m_errorTime > TIME_OUT )
            {
                m_errorMsg = "ConfirmError PushA ";
                Debug.Log( m_errorMsg );
                m_errorTime = 0;
            }
            return false;
        }

        if( m_isDecided == false )      // Start で初期化されて、最初は、 m_isDecided ＝ false。
        {
            bool isPushA = PadInput.IsInput("Submit", true);
			// ボタン入力を待たずに進める
			isPushA = true;

			// isPushA is forced true above, so this runs on the first frame past the dialog wait,
			// and m_isDecided keeps it from running again.
			if ( isPushA )      // PUSH あり
            {
                m_isDecided = true;     // ここで、true になって。

				string[] stringNames = UnityEngine.Input.GetJoystickNames ();
				Debug.Log ("joystics length: " + stringNames.Length);
				for (int i = 0; i < stringNames.Length; i++)
				{
					Debug.Log ("joystics no: " + i + " " + stringNames [i]);
				}

                // PauseOn and DisplayAccountName are registered here, so controller and sign-in
                // events reach this scene only after this point.
                ProfileManager.Initialize();
                // パッド登録した中から、プレイヤーアカウント登録。
                ProfileManager.SetPauseOn(new UserProfileControllerBase.funcPauseOn(PauseOn));
                ProfileManager.SetSignedInOn(DisplayAccountName);       // サインインイベント登録

                ProfileManager.Update();    // パッドの登録情報を読み込み。

                // ユーザ名の取得
                List<UserProfile> users = ProfileManager.GetUsers();
                Debug.Log("profilemanager getusers : " + users.Count);

                foreach (UserProfile user in users)
                {
                    Debug.Log("user : id " + user.m_id + " " + user.m_index + " " + user.m_isPlaying + " " + user.m_name + " " + user.m_netId + " " + user.m_pad
                        + "   isCurrent:" + user.m_isCurrent);

                    int index = user.m_index;

                    // Presence initialisation is started for each user's index reported by
                    // ProfileManager.
                    CommonSceneNetwork.GetPresenceController().StartInitialize(index);
                }

                ProfileManager.StartGame();
                ProfileManager.Update();
            }
        }

        // Runs every frame until SetPhase2 clears m_isDecided, so a selector is reopened if
        // DisplayAccountName closes it without advancing the phase.
        if( m_isDecided == true )		// 何か入力したか？
        {
            if ( m_isOpenAccountSelector )
            {
                m_errorTime++;
                if( m_errorTime > TIME_OUT )
                {
                    m_errorMsg = "AccountSelect " ;
                    Debug.Log( m_errorMsg );
                    m_errorTime = 0;
                }
            }
            else
            {
                int userCount = ProfileManager.GetCountUsers();
                Debug.Log("userCount: " + userCount + " isCurrent:" + ProfileManager.IsCurrent());
                // Exactly one user who is also current skips the selector. For example, two users,
                // or one user with no current profile, opens it.
                if (userCount == 1 && ProfileManager.IsCurrent() == true)
                {
                    SetPhase2();
                }
                else
                {
                    ProfileManager.OpenAccountSelector(false);
                    // From here DisplayAccountName decides when the phase advances.
                    m_isOpenAccountSelector = true;
                    Debug.Log( "Open AccountSelector" );
                }
            }
        }

        if( m_phase == ePhase.PUSHA2 )
        {
            if ( m_isOpenAccountSelector == false )
            {
                // The save system is restarted before the load, matching the Terminate right after
                // Create in Awake.
                SaveLoad.Terminate();
                SaveLoad.Initialize();

                // Suspend データのロードを読み込む
                m_loadStatus = eLoadStatus.WAIT;                // 明示的に待ち中を作る。

                // SetSuspendData may run on a later frame; until then UpdateTopScreen waits on the
                // WAIT status.
                SaveLoad.Load(SaveLoad.GetSuspendFileName(), SetSuspendData);

                Debug.Log("suspend file Load Started");

                m_isDisplayAccount = false;     // 初期化

                m_phase = ePhase.TOPSCREEN;     // シーンの位置を topscreen に移動
            }
        }
        return true;
    }

    /// <summary>
    /// Passes through a chain of gates, each leaving early: profile manager busy, achievements
    /// busy, scene change reserved, suspend load in WAIT, dialog open. Only the dialog gate returns
    /// false. Past the gates it shows the indicator and name once, then either waits for the decide
    /// sound or reads Submit and Account.
    /// </summary>
    private bool UpdateTopScreen()
	{
		// ユーザプロファイルコントローラ更新
		ProfileManager.Update();

		// ユーザプロファイルコントローラ作成中は抜ける
		if(ProfileManager.IsWorking())		// 作成中ならプログラム処理スルーパス
		{
			m_errorTime++;
			if( m_errorTime > TIME_OUT )
			{
				m_errorMsg = "ProfileManager " ;
				Debug.Log( m_errorMsg );
				m_errorTime = 0;
			}
			return true;
		}

		// プレゼンスコントローラ更新
		CommonSceneNetwork.GetPresenceController().Update();

		// アチーブメントコントローラ更新
		CommonSceneNetwork.GetAchievementController().Update();
		
		// アチーブメントコントローラ作成中は抜ける
		if( CommonSceneNetwork.GetAchievementController().IsWorking( ))		// アチーブメント作成中ならプログラム処理スルーパス
		{
			m_errorTime++;
			if( m_errorTime > TIME_OUT )
			{
				m_errorMsg = "AchievementController " + CommonSceneNetwork.GetAchievementController().ErrorCode;
				Debug.Log( m_errorMsg );
				m_errorTime = 0;
			}
			return true;
		}

		// シーン切り替え管理クラス更新
		bool isSequenceManagerWorking =	SequenceManager.Update();
		// SequenceManager.Update also carries out a reserved scene change. It returns true while a
		// change is reserved, so after SetScene(GAME) this method stops at this gate.
		if(isSequenceManagerWorking)		// シーン切り替え中は何もしない
		{
			m_errorTime++;
			if( m_errorTime > TIME_OUT )
			{
				m_errorMsg = "SequenceManager " ;
				Debug.Log( m_errorMsg );
				m_errorTime = 0;
			}
			return true;
		}
		
		// ロード中なら抜ける
		if(m_loadStatus == eLoadStatus.WAIT)		// サスペンド情報確認中
		{
			m_errorTime++;
			if( m_errorTime > TIME_OUT )
			{
				m_errorMsg = "LoadStatus WAIT " ;
				Debug.Log( m_errorMsg );
				m_errorTime = 0;
			}
			return true;
		}
		
		if(m_loadStatus == eLoadStatus.SUCCESS)
		{
		}
		else if(m_loadStatus == eLoadStatus.FAIL)
		{
		}

		// The result has already been acted on in SetSuspendData, so clearing it here keeps the
		// WAIT gate from returning. Any dialog it opened is caught by the next gate.
		m_loadStatus = eLoadStatus.NONE;

		if(m_confirmError.IsWorking() == true)		//何か情報表示してるので、それが終わるまで待つ
		{
			m_errorTime++;
			if( m_errorTime > TIME_OUT )
			{
				m_errorMsg = "ConfirmError TopScreen" ;
				Debug.Log( m_errorMsg );
				m_errorTime = 0;
			}
			return false;
		}

		// インジケータ Image を表示
		if(m_imageIndicator.enabled == false)
		{
			// リソースの相対パス
			string indiName = "top_n_indi_001";
			if (Platform.IsPS4() && Destination.IsJP() ) {
				indiName = "top_n_indi_001_JP";
			}
			string pathIndicatorImage = FilePath.ConvertTextures( Title.GetName(), indiName);
			// リソースファイルのロード
			Texture2D textureIndicatorImage = Resources.Load(pathIndicatorImage) as Texture2D;
			
			m_imageIndicator.texture = textureIndicatorImage;
			m_imageIndicator.enabled = true;		// インジケタ画面を表示
			// This runs only on the first frame past the gates, because the enabled flag is set
			// here.
			TextureSize.AdjustXY( m_imageIndicator, TextureSize.eType.MenuIndicator );
		}

		//今の状態を実行したらアカウント名を表示
		if(m_isDisplayAccount == false)
		{
		    m_isDisplayAccount = true;
		    string accountName = "Guest";
			UserProfile current = new UserProfile();
			// Without a current profile the name stays "Guest" and preCurrentId is left as it was.
			if( ProfileManager.GetCurrent( ref current ) )
			{
				Debug.Log( "current.m_name : " + current.m_name + " id : " + current.m_id );
				accountName = current.m_name;

				SuspendAndResume.preCurrentId = current.m_id;
            }
			Debug.Log( "Account name original : " + accountName );
            // A current profile with a null name skips the text update, so the account text stays
            // hidden.
            if(accountName != null)
            {
                Debug.Log("Account name length : " + accountName.Length);
                int MAX_NAMELEN = 16;
                // A name longer than 16 characters is cut to 16 and "~" is added. A 20-character
                // name is shown as 17 characters; exactly 16 is shown unchanged.
                if(accountName.Length > MAX_NAMELEN)
                {
                    accountName = accountName.Substring(0, MAX_NAMELEN);
                    accountName += "~";
                }
                Text textAccountName = GameObject.Find("AccountText").GetComponent<Text>();
                textAccountName.text = accountName;
                textAccountName.enabled = true;
                Debug.Log("Account name display : " + accountName );
            }
		}
		
		// Set by the Submit branch below. The scene change waits for the decide sound to finish
		// playing.
		if( m_isDecided == true )
		{
		    // SE 再生終わったら
		    if( AudioPlayer.IsDecidePlaying() == false )
		    {
                bool isAgeRestricted = CommonSceneNetwork.GetNetSystem().IsAgeRestricted();

                Debug.Log("isAgeRestricted in SceneTop : " + isAgeRestricted);

			    //プレゼンスとリーダーボードは年齢制限が高い場合呼ばないようにする
			    CommonSceneNetwork.GetPresenceController().bEnable = !isAgeRestricted;
			    // Both controllers are disabled when the system reports age restriction, before
			    // the game scene is requested.
			    CommonSceneNetwork.GetLeaderboardController().bEnable = !isAgeRestricted;

                SequenceManager.SetScene( eScene.GAME );
            }

            // Returning here skips input reads, so a second Submit cannot be taken while the scene
            // change is pending.
            return true;
		}

		bool isPush = PadInput.IsInput("Submit", true);		// PUSH Start
		bool isAccountPush = PadInput.IsInput("Account", false);		// アカウントセレクターボタン。

		// Submit takes priority; Account is checked only when Submit was not pressed on this
		// frame.
		if(isPush == true)	// PUSH ボタンを押して、 
		{
			ProfileManager.StartGame();
			ProfileManager.Update();

			AudioPlayer.BGMStop();		// BGM 終了
			AudioPlayer.Decide();		// 決定音
			m_isDecided = true;			// 次に行くドアが決まった。
		}
		else if(isAccountPush == true)	// アカウントセレクターを表示させるボタンを押して、
		{
			// Unlike UpdatePushA this does not set m_isOpenAccountSelector, so the sign-in
			// callback ignores the result and the phase stays TOPSCREEN.
			ProfileManager.OpenAccountSelector( true );		// ここで表示。
		}

		return true;       
	}

	/// <summary>
	/// Pumps SaveLoad first and does nothing else while it is busy. Suspend/resume is handled next,
	/// then the phase step. The network update and input reset run only when both the input history
	/// and the phase step allow it.
	/// </summary>
	void Update()
	{
		SaveLoad.Update();

        if( SaveLoad.IsWorking() == true )
        {
			// ローディングアイコン表示
			m_loadingIcon.Begin();
            m_errorTime++;

            if (m_errorTime > TIME_OUT)
            {
                m_errorMsg = "SaveLoad ";
                Debug.Log(m_errorMsg);
                m_errorTime = 0;
            }

			// Returning here also skips suspend/resume checks and phase updates until SaveLoad is
			// idle.
			return;
        }
		else
		{
			m_loadingIcon.End ();
		}

		// Suspend / Resume が必要か確認
		SuspendAndResume.eState state = SuspendAndResume.eState.NONE;
        bool isSR = SuspendAndResume.IsSusupendOrResume(ref state);
        // サスペンドの状態のチェック
        if( isSR == true )
		{
			// On suspend the sources found in Start are muted and the app is marked ready. The
			// early return skips the phase step for this frame.
			if(state == SuspendAndResume.eState.SUSPEND)		// スリープ直前
			{
                if (m_listAudioSource != null)
                {
                    foreach (AudioSource audioSource in m_listAudioSource)
                    {
                        audioSource.mute = true;		// ミュート
                    }
                }
                AppStatus.ReadyToSuspend();		
				AppStatus.Update();
				Debug.Log( "suspend" ) ;
				return;
			}
			else if(state == SuspendAndResume.eState.RESUME)	// スリープからの復活時
			{
				UserProfile MyUserProfile = new UserProfile();
				if( ProfileManager.GetCurrent( ref MyUserProfile ) )
				{
					// Parental control is requested only when ProfileManager has a current
					// profile.
					CommonSceneNetwork.GetNetSystem().RequestParentalControl(MyUserProfile.m_name);
				}

				Debug.Log( "resume" );

                bool isSameAccount = SuspendAndResume.ProcessResume(); // 復帰時はまだユーザ一覧が取れないためフラグ処理化

				// The account-changed dialog is not shown while the selector opened by UpdatePushA
				// is still open.
				if ( isSameAccount == false && m_isOpenAccountSelector == false )		// サスペンド時と resume 時にログインユーザがちがう
				{
					ConfirmError confirmError = GetComponent<ConfirmError>();
					if(confirmError != null)
					{
                        confirmError.Open(ConfirmError.eType.CHANGED_ACCOUNT, null);
					}
				}

				// A fresh search is used, so sources created after Start are unmuted too.
				AudioSource[] listAudioSource = FindObjectsOfType<AudioSource>();
				foreach (AudioSource audioSource in listAudioSource)
                {
					audioSource.mute = false;		// ミュート解除
                }
            }
        }
		AppStatus.Update();

		//ゲーム画面が描画されるスクリーンのサイズを更新する
		ItemScreen.UpdateScreenFullResolution();

		// シーンアップデート。
		bool reset = HistoryInput.Update( Time.deltaTime );

		//何を実行するか選択する
		bool bContinue = true;
		if( m_phase == ePhase.SAVINGMESSAGE )
		{
            bContinue = UpdateSavingMessage();
        } 
		else if( (m_phase == SceneTop.ePhase.PUSHA || m_phase == SceneTop.ePhase.PUSHA2) )
		{
			bContinue = UpdatePushA();
		}
		else if( m_phase == ePhase.TOPSCREEN )
		{
			bContinue = UpdateTopScreen();
		}

		// 処理を抜ける
		if(!reset || !bContinue)
		{
			// Either a false phase result (a dialog still open) or a false reset from HistoryInput
			// skips the network update and input reset for this frame.
			return;
		}

		//ネットワークの更新
		CommonSceneNetwork.GetNetSystem().Update();

		HistoryInput.Reset();
	}

    // アカウント変更の確認ウィンドウを開く
    public void OpenChangeConfirmError()
    {
        // Like the resume check, this is suppressed while the selector opened by UpdatePushA is
        // open.
        if (m_isOpenAccountSelector == false)
        {
            GetConfirmError().Open(ConfirmError.eType.CHANGED_ACCOUNT, null);
        }
    }
}
