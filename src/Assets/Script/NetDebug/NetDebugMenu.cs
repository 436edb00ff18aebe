/*
 * Drives a debug screen for network services. Start builds the achievement, leaderboard, stats,
 * presence and app-status components and sets the values a user can edit. Each Update pumps the
 * network system and controllers, refreshes the labels and advances any running operation.
 * Handlers either call a controller directly or start a longer operation through StartProcess,
 * which stores a mode and a polling callback. Update calls that callback every frame until it sees
 * the controller idle and calls EndProcess. Only one polled operation is tracked at a time,
 * because a new StartProcess overwrites the stored mode and callback.
 */
using UnityEngine;


/**
 * ネットデバッグメニュー
 */
public class NetDebugMenu : MonoBehaviour {
    /// <summary> デバッグメニュー状態 </summary>
    protected enum ProcessMode
    {
        IDLE,                       // 待機
        INITIALIZE_ACHIEVEMENT,		// 実績サービス：初期化
		INITIALIZE_LEADERBOARD,		// リーダーボードサービス：初期化

		UPLOAD_RANKING_POINT,		// リーダーボードサービス：ポイント送信

		DOWNLOAD_TOTAL_RANKING_LIST,	// リーダーボードサービス：総合ランキングのリスト取得
		DOWNLOAD_MY_RANKING_LIST,		// リーダーボードサービス：自分のランキングのリスト取得
		DOWNLOAD_FRIEND_RANKING_LIST,	// リーダーボードサービス：フレンドのランキングのリスト取得

		INITIALIZE_PRESENCE,		// プレゼンスコントローラ初期化処理

        UPLOAD_PRESENCE,            // プレゼンスコントローラプレゼンス設定処理
	}
	
    // 実績ID最大値
    protected const int ACHIEVEMENT_ID_MAX = 21;
    
    /// <summary> 処理関数定義型 </summary>
    protected delegate void UpdateFunc();

    /// <summary>
    /// Update writes every one of these labels each frame, so all of them must be assigned before
    /// the first frame runs.
    /// </summary>
    public UnityEngine.UI.Text m_WorkingStatusTextLabel;        // ワーキングステータス文字列

    public UnityEngine.UI.Text m_AchievementIdLabel;            // 実績ID
    public UnityEngine.UI.Text m_UplaodRankingPointLabel;       // ランキング送信ポイント
    public UnityEngine.UI.Text m_DownloadTotalRankingPageLabel;  // 総合ランキングダウンロードページ
    public UnityEngine.UI.Text m_DownloadMyRankingPageLabel;    // 自分のランキングダウンロードページ
    public UnityEngine.UI.Text m_DownloadFriendRankingPageLabel;// フレンドのランキングダウンロードページ
    public UnityEngine.UI.Text m_GameProgressValueLabel;        // ゲーム進捗率
    public UnityEngine.UI.Text m_StatsScoreValueLabel;          // スコア
    public UnityEngine.UI.Text m_UploadPresenceIdLabel;         // プレゼンスID

    /// <summary>
    /// IDLE means no polled operation is running; IsWorking reports this, and Update skips the
    /// callback while IDLE.
    /// </summary>
    protected ProcessMode m_ProcessMode = ProcessMode.IDLE;    // 処理モード
    /// <summary>
    /// StartProcess and EndProcess always set or clear this together with m_ProcessMode.
    /// </summary>
    protected UpdateFunc UpdateProcess;                         // 関数ポインタ

	/// <summary>
	/// Frame counter that wraps at 120 and drives the dot animation after the working status.
	/// </summary>
	private int count;


    /// <summary> ネットシステム </summary>
    internal NetSystem  m_NetSystem;


    /// <summary> 実績コントローラ </summary>
    internal AchievementController  m_AchievementController;

    /// <summary> 実績ID </summary>
    private int m_AchievementId;
    
    /// <summary> ランキングボードコントローラ </summary>
    internal Leaderboard.Controller  m_LeaderboardController;

    /// <summary> プレゼンスコントローラ </summary>
    internal PresenceController m_PresenceController;


	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start() 
	{
        Debug.Log("NetDebugMenuBase.Start\n");

        // Both input tables are built only when still null, so a second Start keeps the existing
        // entries.
        ConvertInput.Init();
        HistoryInput.Init();

		// ネットシステム作成
		m_NetSystem = CommonSceneNetwork.GetNetSystem();
		// ProfileManager is initialized and then updated once here; this class does not call its
		// Update again.
		ProfileManager.Initialize();
		ProfileManager.Update();
		
		//----------------------------------------------
        // 実績コントローラ初期化
        //----------------------------------------------
        m_AchievementController = new AchievementController();
		
		// 実績ID初期化
		this.AchievementId = 0;
		
		
		//----------------------------------------------
        // ランキングコントローラ初期化
        //----------------------------------------------
	    m_LeaderboardController = new Leaderboard.Controller();
		
		// リーダーボードID初期化
		this.BoardId = 0;

		// ランキングポイント初期化
		this.RankingPoint = 100;

		// ページ番号初期化
		this.DownloadTotalRankingPage = 0;
		this.DownloadMyRankingPage = 0;
		this.DownloadFriendRankingPage = 0;

		//----------------------------------------------
        // ゲームシステムの統計データ初期化
        //----------------------------------------------
        StatsController.Create();

		// 統計データ初期化
		this.GameProgressValue = 1.0f;	// ゲーム進捗度初期化
		this.StatsScore = 1000;			// スコア初期化

        //----------------------------------------------
        // プレゼンスコントローラ初期化
        //----------------------------------------------
        m_PresenceController = new PresenceController();

        // プレゼンスID初期化
        this.UploadPresenceId = 0;

        //----------------------------------------------
        // アプリケーション実行ステータス管理コンポーネント生成
        //----------------------------------------------
        AppStatus.Create();
    }
	
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update() 
	{
		//----------------------------------------------
        // ライブラリ更新
        //----------------------------------------------
        m_NetSystem.Update();


		//----------------------------------------------
        // アプリケーション実行状況
        //---------------------------------------------
		// ステータス
		m_WorkingStatusTextLabel.text
			 = "WorkingStatus:" 
			 + AppStatus.GetPreWorkingStatus().ToString()
			 + "->" + AppStatus.GetWorkingStatus().ToString()
			 + " ";
		
		// count runs from 0 to 119, and count/30 gives 0 to 3; because the loop uses <=, this
		// prints 1 to 4 dots, each held for 30 frames. For example, count 45 gives 45/30 = 1 and
		// two dots.
		count = ((count+1)%120);
		for(int i=0;i<=(count/30);i++){
			m_WorkingStatusTextLabel.text += "." ;
		}
		
		//----------------------------------------------
        // ネットワーク状態
        //----------------------------------------------
		// 実績ID
		m_AchievementIdLabel.text = "ID:" + AchievementId;
		
		// ランキング
		m_UplaodRankingPointLabel.text = "Points:" + RankingPoint;
		this.m_DownloadTotalRankingPageLabel.text = "Page:" + this.DownloadTotalRankingPage;
		this.m_DownloadMyRankingPageLabel.text = "Page:" + this.DownloadMyRankingPage;
		this.m_DownloadFriendRankingPageLabel.text = "Page:" + this.DownloadFriendRankingPage;
		
		// 統計データ
		m_GameProgressValueLabel.text = "" + GameProgressValue + "%";
		m_StatsScoreValueLabel.text = "Score:" + StatsScore;

        // プレゼンスID
        m_UploadPresenceIdLabel.text = "ID:" + UploadPresenceId;
		

		//----------------------------------------------
        // ネット関係処理
        //----------------------------------------------
        m_AchievementController.Update();
	    // The controllers update before the polling callback below, so the callback sees the state
	    // from this frame.
	    m_LeaderboardController.Update();
	    m_PresenceController.Update();
		
		
		//----------------------------------------------
        // デバッグメニュー処理
        //----------------------------------------------
        if( m_ProcessMode != ProcessMode.IDLE )
        {
			
            if( UpdateProcess != null ) 
			{
				// Runs the polling method chosen by StartProcess. If that method calls EndProcess,
				// the menu is back in IDLE before the app status handling below.
				UpdateProcess();
			}
        }

        //----------------------------------------------
        // アプリケーション実行ステータス状態が変更された(suspend/resume/quit)
        //----------------------------------------------
        if (AppStatus.IsStatusChanged() && AppStatus.GetWorkingStatus() == AppStatus.WorkingStatus.SUSPENDED)
        {
            // The check reads IsStatusChanged before AppStatus.Update at the end of the frame.
            // ReadyToSuspend is called on the frame in which a change to SUSPENDED is reported.
            AppStatus.ReadyToSuspend();
        }

        //----------------------------------------------
        // アプリケーション実行ステータス更新
        //----------------------------------------------
        AppStatus.Update();
    }

    /// <summary>
    /// アプリケーション停止・復帰タイミングの取得
    /// </summary>
    public void OnApplicationPause()
    {
        Debug.Log("****************************** OnApplicationPause\n");
    }

    /// <summary>
    /// アプリケーション終了タイミングの取得
    /// </summary>
    public void OnApplicationQuit()
    {
        Debug.Log("****************************** OnApplicationQuit\n");
    }

    /// <summary>
	/// ネットワーク処理中かどうか
	/// </summary>
    public bool IsWorking()
    {
        // This is true only for operations started through StartProcess; unlocks, stats sends and
        // presence calls leave the mode unchanged.
        return (m_ProcessMode != ProcessMode.IDLE);
    }


#region Achievement

	/// <summary>
	/// 実績ID取得
	/// </summary>
    public int AchievementId
	{
		get { return this.m_AchievementId; }
		internal set { this.m_AchievementId = value; }
	}


	/// <summary>
	/// 実績ID加算
	/// </summary>
	public void AddAchievementId(int num)
	{
		// 変更
		if(num > 0){
			// Keeps the id in 0..ACHIEVEMENT_ID_MAX. For example, 20 plus 5 gives 21 and 2 minus 5
			// gives 0. A num of 0 takes the else branch and leaves the id unchanged.
			this.AchievementId = Mathf.Min(this.AchievementId+num,ACHIEVEMENT_ID_MAX);
		}
		else{
			this.AchievementId = Mathf.Max(this.AchievementId+num,0);
		}
		Debug.Log("NetDebugMenu.AddAchievementId:" + this.AchievementId + "\n");
	}
	
#endregion

#region Leaderboard

	/// <summary>
	/// ボードID取得・設定
	/// </summary>
    public int BoardId
	{
		// Start sets this to 0 and nothing else in this class changes it, so uploads and downloads
		// use board 0 unless other code sets it.
		set;
		get;
	}
	
	
	/// <summary>
	/// 送信ランキングポイント取得
	/// </summary>
    public int RankingPoint
	{
		set;
		get;
	}
	
	/// <summary>
	/// 指定ページ取得・設定
	/// </summary>
    public int DownloadTotalRankingPage
	{
		set;
		get;
	}
    public int DownloadMyRankingPage
	{
		set;
		get;
	}
    public int DownloadFriendRankingPage
	{
		set;
		get;
	}
	
	
	/// <summary>
	/// ランキング送信ポイント増減
	/// </summary>
	/// <param name="num">増加数</param>
	public void AddRankingPoint(int num)
	{
		// 変更
		if(num > 0){
			// Keeps the points in 0..99999; for example, 99950 plus 100 gives 99999.
			this.RankingPoint = Mathf.Min(this.RankingPoint+num,99999);
		}
		else{
			this.RankingPoint = Mathf.Max(this.RankingPoint+num,0);
		}
		Debug.Log("NetDebugMenu.AddRankingPoint:" + this.RankingPoint + "\n");	
	}

    /// <summary>
	/// 総合ランキングダウンロードページ増減
	/// </summary>
	/// <param name="page">増減数</param>
	public void AddDownloadTotalRankingPage(int page)
    {
		// The page counters have no clamp, so they can go below zero; the value is passed
		// unchanged to the matching download call.
		this.DownloadTotalRankingPage += page;
	}
	/// <summary>
	/// 自分のランキングダウンロードページ増減
	/// </summary>
	/// <param name="page">増減数</param>
    public void AddDownloadMyRankingPage(int page)
    {
        this.DownloadMyRankingPage += page;
    }
	/// <summary>
	/// フレンドのランキングダウンロードページ増減
	/// </summary>
	/// <param name="page">増減数</param>
    public void AddDownloadFriendRankingPage(int page)
    {
        this.DownloadFriendRankingPage += page;
    }
#endregion


#region Stats

    /// <summary>
    /// ゲーム進捗度取得
    /// </summary>
    public float GameProgressValue
	{
		get;
		set;
	}
    /// <summary>
    /// ゲーム進捗度加算
    /// </summary>
    /// <param name="value">増加数</param>
    public void AddGameProgressValue(float value)
    {
        // There is no clamp here, so the value can pass 100 or fall below 0.
        GameProgressValue += value;
    }
    /// <summary>
    /// スコア取得
    /// </summary>
    public uint StatsScore
	{
		get;
		set;
	}
    /// <summary>
    /// スコア加算
    /// </summary>
    /// <param name="value">増加数</param>
    public void AddStatsScoreValue(int value)
    {
        // The sum is done in int and clamped at 0 before converting back. For example, a score of
        // 30 with value -50 gives -20, which is stored as 0.
        int tmp = (int)StatsScore + value;
        if (tmp < 0)
        {
            tmp = 0;
        }
        StatsScore = (uint)tmp;
    }
#endregion

#region Presence

    /// <summary>
    /// プレゼンスIDSD取得
    /// </summary>
    public int UploadPresenceId
    {
        get;
        set;
    }

    /// <summary>
    /// プレゼンスIDSD加算
    /// </summary>
    /// <param name="value">加算数</param>
    public void AddUploadPresenceId(int value)
    {
        UploadPresenceId += value;
    }
#endregion

	/// <summary>
	/// デバッグメニュー処理設定
	/// </summary>
    protected void StartProcess(ProcessMode mode, UpdateFunc func)
    {
        // This replaces the mode and callback of any running operation; the earlier controller
        // operation is not cancelled here.
        m_ProcessMode = mode;
        UpdateProcess = func;
    }

	/// <summary>
	/// デバッグメニュー処理解除
	/// </summary>
    protected void EndProcess()
    {
        m_ProcessMode = ProcessMode.IDLE;
        // Clearing the callback together with the mode stops Update from polling.
        UpdateProcess = null;
    }

#region イベントハンドラー
	
	// 実績サービス初期化
	public void StartInitAchivement()
	{
        Debug.Log("NetDebugMenu.StartInitAchivement\n");
        // The mode is set before the controller starts, so IsWorking is already true when
        // StartInitialize runs, and polling begins on the next Update.
        StartProcess( ProcessMode.INITIALIZE_ACHIEVEMENT, this.UpdateInitializeAchievement);
        m_AchievementController.StartInitialize();
	}
	
    protected void UpdateInitializeAchievement()
    {
        // Completion is found by polling: the first frame in which the controller reports it is
        // not working ends the operation.
        if (m_AchievementController.IsWorking() == false)
        {
            Debug.Log("Achievement Initialize completed\n");
            EndProcess();
        }
    }
	

	
	// 実績解除
	public void UnlockAchievement()
	{
        Debug.Log("NetDebugMenu.UnlockAchievement:" + this.AchievementId + "\n");

        // The unlock is sent without StartProcess, so no completion is polled for it.
        m_AchievementController.Unlock(AchievementId);
	}
	
	
	// 実績リセット
	public void ResetAchivement()
	{
        m_AchievementController.ResetAllStats();
	}

	// ボード初期化
	public void StartInitLeaderboard()
	{
        Debug.Log("NetDebugMenu.StartInitLeaderboard\n");

		StartProcess( ProcessMode.INITIALIZE_LEADERBOARD, this.UpdateInitializeLeaderboard );
		
        m_LeaderboardController.StartInitialize();
	}
	
    protected void UpdateInitializeLeaderboard()
    {
        if (m_LeaderboardController.IsWorking() == false)
        {
            EndProcess();
        }
    }
	
	// ポイント送信
	public void StartUploadRankPoint()
	{
        Debug.Log("NetDebugMenu.StartUploadRankPoint\n");

		StartProcess(ProcessMode.UPLOAD_RANKING_POINT , this.UpdateUploadRankPoint);
		
        // Sends BoardId and RankingPoint as they are at the moment of the call.
        m_LeaderboardController.StartUploadPoint(BoardId, RankingPoint);
	}
	
	protected void UpdateUploadRankPoint()
	{
		if( m_LeaderboardController.IsWorking()==false )
		{
			EndProcess();	
		}
	}
	
	// リーダーデータ受信
	
	// 総合ランキングデータ受信
	public void StartDownloadTotalRankingList()
	{
        Debug.Log("NetDebugMenu.StartDownloadTotalRankingList\n");

		// All three download handlers share UpdateDownloadList; the mode set here is how that
		// method later tells which list to log.
		StartProcess(ProcessMode.DOWNLOAD_TOTAL_RANKING_LIST , this.UpdateDownloadList);
		
        m_LeaderboardController.StartDownloadTotalRankingList(BoardId, this.DownloadTotalRankingPage);
	}

	// 自分のランキング受信
	public void StartDownloadMyRankingList()
	{
        Debug.Log("NetDebugMenu.StartDownloadMyRankingList\n");

		StartProcess(ProcessMode.DOWNLOAD_MY_RANKING_LIST , this.UpdateDownloadList);
		
        m_LeaderboardController.StartDownloadMyRankingList(BoardId, this.DownloadMyRankingPage);
	}
	
	// フレンドランキングデータ受信
	public void StartDownloadFriendRankingList()
	{
        Debug.Log("NetDebugMenu.StartDownloadFriendRankingList\n");

		StartProcess(ProcessMode.DOWNLOAD_FRIEND_RANKING_LIST , this.UpdateDownloadList);
		
        m_LeaderboardController.StartDownloadFriendRankingList(BoardId, this.DownloadFriendRankingPage);
	}
		
	protected void UpdateDownloadList()
	{
		if( m_LeaderboardController.IsWorking()==false )
		{

			// The switch must run before EndProcess below, because EndProcess resets the mode to
			// IDLE.
			switch(m_ProcessMode){

			case ProcessMode.DOWNLOAD_TOTAL_RANKING_LIST:
				Debug.Log("Download total ranking complete\n");
				// Logs the rank, name and points of each entry in the downloaded list.
				foreach(Leaderboard.ScoreParam prm in m_LeaderboardController.TotalRankingList){
					Debug.Log("(" + prm.Rank + ") name=" + prm.UserName + " points=" + prm.ScorePoint + "\n");
				}
				break;
			case ProcessMode.DOWNLOAD_MY_RANKING_LIST:
				{
					Debug.Log("Download my ranking complete\n");
					foreach(Leaderboard.ScoreParam prm in m_LeaderboardController.MyRankingList){
						Debug.Log("(" + prm.Rank + ") name=" + prm.UserName + " points=" + prm.ScorePoint + "\n");
					}
					break;
				}
			case ProcessMode.DOWNLOAD_FRIEND_RANKING_LIST:
				{
					Debug.Log("Download friend ranking complete\n");
					foreach(Leaderboard.ScoreParam prm in m_LeaderboardController.FriendRankingList){
						Debug.Log("(" + prm.Rank + ") name=" + prm.UserName + " points=" + prm.ScorePoint + "\n");
					}
					break;
				}
			}
			// Ends the operation whatever the mode, including a mode the switch did not match.
			EndProcess();
		}
	}

	// ゲーム進捗送信
	public void SendGameProgress()
	{
        // Stats are sent directly and are not tracked by the polling mechanism.
        StatsController.SendGameProgress(this.GameProgressValue);
	}
	
	// プレイ回数を送信する
	public void SendPlayCount()
	{
        StatsController.SendPlayCount();
	}
	
	// ゴースト4匹殺したフラグ送信
	public void SendEat4Ghosts()
	{
        StatsController.SendEat4Ghosts();
	}	
	
	// スコア送信
	public void SendScore()
    {
        StatsController.SendScore(this.StatsScore);
	}	
	
	// パーフェクトチャレンジフラグ送信
	public void SendPerfectChallenge()
	{
        StatsController.SendPerfectChallenge();
	}
	
	// 魔人4人殺したフラグ送信
	public void SendCrush4Enemies()
	{
        StatsController.SendCrush4Enemies();
	}	
#endregion

#region プレゼンスイベントハンドラ

    /// <summary>
    /// プレゼンス初期化
    /// </summary>
    public void StartInitPresence()
    {
        Debug.Log("NetDebugMenu.StartInitPresence\n");
        // The presence calls pass 0 as the first argument and bypass StartProcess, so IsWorking
        // stays false while they run.
        m_PresenceController.StartInitialize(0);
    }

    /// <summary>
    /// プレゼンス送信
    /// </summary>
    public void StartUploadPresence()
    {
        Debug.Log("NetDebugMenu.StartUploadPresence\n");

        // The int counter is cast straight to the enum, so the counter value becomes the enum's
        // numeric value.
        PresenceControllerBase.PresenceId presenceId = (PresenceControllerBase.PresenceId)UploadPresenceId;
        m_PresenceController.StartUploadPresence(0, presenceId);
    }
#endregion
}
