/*
 * Runs Steam leaderboard work as step-by-step state machines: uploading a score, downloading a
 * ranking list, and opening a user's profile in the overlay. Each Update method advances its own
 * phase enum one step per call. Upload and download first look up a board handle by label, then
 * issue the upload or download. Register methods start Steam calls, Cancel methods abort them, and
 * Steam callbacks report results. All of them write the single m_Working field, which the wait
 * phases read. Downloaded entries go into whichever list CurRankingList points at, and friend
 * rankings are then cut to a window around the signed-in user.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Steamworks;

namespace Leaderboard
{
public class Controller : ControllerBase
{
	//------------------------
	// define
	private enum UploadPointPhase
	{
		INIT,
		WAIT_FIND,
		BEGIN_UPLOAD,
		WAIT_UPLOAD,
		SUCCEED,
		ERROR,
		CANCELED
	}

	private enum DownloadListPhase
	{
		INIT,
		WAIT_FIND,
		BEGIN_DOWNLOAD,
		WAIT_DOWNLOAD,
		SUCCEED,
		ERROR,
		CANCELED
	}
	
	private enum OpenProfilePhase
	{
		INIT,
		WAIT,
		SUCCEED,
		ERROR,
	}

	/// <summary>
	/// Result of the Steam call in flight. Register methods set it to WORKING; callbacks or Cancel
	/// methods set a final value. One field serves the find, upload, download and overlay steps
	/// alike.
	/// </summary>
	private enum WorkingStat
	{
		WORKING = 0,
		SUCCEED = 1,
		FAILURE = -1,
		CANCELED = -2,
	}

	//-------------------------
	// variable
	private UploadPointPhase m_UplaodPointPhase = UploadPointPhase.INIT;
	private DownloadListPhase m_DownloadListPhase = DownloadListPhase.INIT;
	private OpenProfilePhase m_OpenProfilePhase;

	/// <summary>
	/// Filled only by a successful OnFindLeaderBoard, and passed to both the upload and the
	/// download calls.
	/// </summary>
	private SteamLeaderboard_t m_LeaderBoardHandle;

	/// <summary>
	/// Each CallResult is bound to one call handle by Set. Its handler runs when
	/// SteamAPI.RunCallbacks pumps results.
	/// </summary>
	private CallResult<LeaderboardFindResult_t> m_LeaderboardFindResult;
	private CallResult<LeaderboardScoreUploaded_t> m_LeaderboardScoreUploaded;
	private CallResult<LeaderboardScoresDownloaded_t> m_LeaderboardScoresDownloaded;
	/// <summary>
	/// Fires on every overlay show or hide, not just those started by this class.
	/// </summary>
	private Callback<GameOverlayActivated_t> m_OpenUserProfileGui;

	/// <summary>
	/// Points at one of the lists below, chosen in RegisterDownloadRankingList.
	/// OnDownloadRankingList fills whichever list it points at. It is null until the first
	/// download.
	/// </summary>
	private List<ScoreParam> CurRankingList
	{
		get;
		set;
	}

	public List<ScoreParam> TotalRankingList
	{
		get;
		private set;
	}

	public List<ScoreParam> MyRankingList
	{
		get;
		private set;
	}

	/// <summary>
	/// Holds the whole friends download. FriendRankingList gets the window cut from it by
	/// StoreFriendRankingList.
	/// </summary>
	private List<ScoreParam> FriendRankingListAll
	{
		get;
		set;
	}

	public List<ScoreParam> FriendRankingList
	{
		get;
		private set;
	}

	private WorkingStat m_Working = WorkingStat.WORKING;
	/// <summary>
	/// Indexed by BoardId, so ids 0 to 2 are valid.
	/// </summary>
	private string[] m_aBoardLabel = { "Score", "Score2" ,"DBG"};

	//-------------------------
	// method
	public Controller()
	{
		CurRankingList = null;
		TotalRankingList = new List<ScoreParam>();
		MyRankingList = new List<ScoreParam>();
		FriendRankingListAll = new List<ScoreParam>();
		FriendRankingList = new List<ScoreParam>();

		// Steam APIのコールバック登録
		m_LeaderboardFindResult = CallResult<LeaderboardFindResult_t>.Create(OnFindLeaderBoard);
		m_LeaderboardScoreUploaded = CallResult<LeaderboardScoreUploaded_t>.Create(OnUploadLeaderBoard);
		m_LeaderboardScoresDownloaded = CallResult<LeaderboardScoresDownloaded_t>.Create(OnDownloadRankingList);
		m_OpenUserProfileGui = Callback<GameOverlayActivated_t>.Create(OnOpenUserProfileGui);
	}

	// SteamIDを取得する
	private ulong GetOnlineId()
	{
		// UInt64.Parse throws if the current net id is not a decimal number.
		return UInt64.Parse(ProfileManager.GetCurrentNetId());
	}


	//------------------
	// 初期化

	protected override void InitInitialize()
	{
		// SteamUserStats.RequestCurrentStats() はCommonScene側で一回だけコールする。
	}

	// 初期化
	protected override void UpdateInitialize()
	{
		Debug.Log("LeaderboardController.UpdateInitialize()\n");
		Debug.Log("UpdateInitialize succeed\n");
		EndProcess();
	}

	//------------------
	// 得点登録

	protected override void InitUploadPoint()
	{
		m_UplaodPointPhase = UploadPointPhase.INIT;
	}

	protected override void UpdateUploadPoint()
	{
		// When signed out, the process ends at once and the phase is left as it is.
		// InitUploadPoint resets it.
		if (CommonSceneNetwork.IsSignedIn())
		{
			switch (m_UplaodPointPhase)
			{
			case UploadPointPhase.INIT:
				// When bEnable is false, the flow reports success without any Steam call.
				if (bEnable)
				{
					// Leaderboard Handleゲット検索を登録
					if (RegisterFindLeaderBoard())
					{
						m_UplaodPointPhase = UploadPointPhase.WAIT_FIND;
					}
					else
					{
						m_UplaodPointPhase = UploadPointPhase.ERROR;
					}
				}
				else
				{
					// 得点登録最初から不要
					m_UplaodPointPhase = UploadPointPhase.SUCCEED;
				}
				break;
				
			case UploadPointPhase.WAIT_FIND:
				// Timeout is checked before the cancel request. A timeout sets FAILURE through
				// CancelFindLeaderBoard(true), so the next call moves to ERROR with API_TIMEOUT
				// kept as the error code.
				switch (m_Working)
				{
				case WorkingStat.SUCCEED:
					m_UplaodPointPhase = UploadPointPhase.BEGIN_UPLOAD;
					break;
				case WorkingStat.FAILURE:
					m_UplaodPointPhase = UploadPointPhase.ERROR;
					break;
				case WorkingStat.CANCELED:
					m_UplaodPointPhase = UploadPointPhase.CANCELED;
					break;
				default:
					// Unetwork互換のタイムアウト
					if (Timer.IsTimeout(TimeoutMSec))
					{
						ErrorCode = ControllerBase.ErrorId.API_TIMEOUT;
						CancelFindLeaderBoard(true);
					}
					// Managedのキャンセル処理
					else if (IsNeedCancel())
					{
						CancelFindLeaderBoard(false);
					}
					break;
				}
				break;

			case UploadPointPhase.BEGIN_UPLOAD:
				// Reached only once a find has succeeded, so m_LeaderBoardHandle is set.
				if (RegisterUploadPoint(UploadPoint))
				{
					m_UplaodPointPhase = UploadPointPhase.WAIT_UPLOAD;
				}
				else
				{
					m_UplaodPointPhase = UploadPointPhase.ERROR;
				}
				break;

			case UploadPointPhase.WAIT_UPLOAD:
				switch (m_Working)
				{
				case WorkingStat.SUCCEED:
					m_UplaodPointPhase = UploadPointPhase.SUCCEED;
					break;
				case WorkingStat.FAILURE:
					m_UplaodPointPhase = UploadPointPhase.ERROR;
					break;
				case WorkingStat.CANCELED:
					m_UplaodPointPhase = UploadPointPhase.CANCELED;
					break;
				default:
					// Unetwork互換のタイムアウト
					if (Timer.IsTimeout(TimeoutMSec))
					{
						ErrorCode = ControllerBase.ErrorId.API_TIMEOUT;
						CancelUploadPoint(true);
					}
					// Managedのキャンセル処理
					else if (IsNeedCancel())
					{
						CancelUploadPoint(false);
					}
					break;
				}
				break;

			// Each terminal phase takes one more update call to reach. EndUpload then returns the
			// phase to INIT for the next upload.
			case UploadPointPhase.SUCCEED:
				Debug.Log("UpdateUploadPoint succeed\n");
				EndUpload();
				break;

			case UploadPointPhase.ERROR:
				Debug.Log("UpdateUploadPoint failure\n");
				EndUpload();
				break;

			case UploadPointPhase.CANCELED:
				Debug.Log("UpdateUploadPoint canceled\n");
				EndUpload();
				break;

			default:
				break;
			}
		}
		else
		{
			EndProcess();
		}
	}
	
	//------------------
	// ランキングリスト取得

	protected override void InitDownloadList()
	{
		m_DownloadListPhase = DownloadListPhase.INIT;
	}

	protected override void UpdateDownloadList()
	{
		if (CommonSceneNetwork.IsSignedIn())
		{
			switch (m_DownloadListPhase)
			{
			case DownloadListPhase.INIT:
				if (bEnable)
				{
					// Leaderboard Handleゲット検索を登録
					if (RegisterFindLeaderBoard())
					{
						m_DownloadListPhase = DownloadListPhase.WAIT_FIND;
					}
					else
					{
						m_DownloadListPhase = DownloadListPhase.ERROR;
					}
				}
				else
				{
					// ランキングリスト取得最初から不要
					m_DownloadListPhase = DownloadListPhase.SUCCEED;
				}
				break;
				
			case DownloadListPhase.WAIT_FIND:
				switch (m_Working)
				{
				case WorkingStat.SUCCEED:
					m_DownloadListPhase = DownloadListPhase.BEGIN_DOWNLOAD;
					break;
				case WorkingStat.FAILURE:
					m_DownloadListPhase = DownloadListPhase.ERROR;
					break;
				case WorkingStat.CANCELED:
					m_DownloadListPhase = DownloadListPhase.CANCELED;
					break;
				default:
					// Unetwork互換のタイムアウト
					if (Timer.IsTimeout(TimeoutMSec))
					{
						ErrorCode = ControllerBase.ErrorId.API_TIMEOUT;
						CancelFindLeaderBoard(true);
					}
					// Managedのキャンセル処理
					else if (IsNeedCancel())
					{
						CancelFindLeaderBoard(false);
					}
					break;
				}
				break;
				
			case DownloadListPhase.BEGIN_DOWNLOAD:
				if (RegisterDownloadRankingList())
				{
					m_DownloadListPhase = DownloadListPhase.WAIT_DOWNLOAD;
				}
				else
				{
					m_DownloadListPhase = DownloadListPhase.ERROR;
				}
				break;
				
			case DownloadListPhase.WAIT_DOWNLOAD:
				switch (m_Working)
				{
				case WorkingStat.SUCCEED:
					m_DownloadListPhase = DownloadListPhase.SUCCEED;
					break;
				case WorkingStat.FAILURE:
					m_DownloadListPhase = DownloadListPhase.ERROR;
					break;
				case WorkingStat.CANCELED:
					m_DownloadListPhase = DownloadListPhase.CANCELED;
					break;
				default:
					// Unetwork互換のタイムアウト
					if (Timer.IsTimeout(TimeoutMSec))
					{
						ErrorCode = ControllerBase.ErrorId.API_TIMEOUT;
						CancelDownloadRankingList(true);
					}
					// Managedのキャンセル処理
					else if (IsNeedCancel())
					{
						CancelDownloadRankingList(false);
					}
					break;
				}
				break;
				
			case DownloadListPhase.SUCCEED:
				Debug.Log("Download RankingList succeed\n");
				EndDownloadList();
				break;
				
			case DownloadListPhase.ERROR:
				Debug.Log("Download RankingList failure\n");
				EndDownloadList();
				break;
			
			case DownloadListPhase.CANCELED:
				Debug.Log("Download RankingList canceled\n");
				EndDownloadList();
				break;
				
			default:
				break;
			}
		}
		else
		{
			EndProcess();
		}
	}
	
	/// <summary>
	/// Setting MyRank to 0 makes the next MY_RANK download ask for entries around the user again.
	/// Clearing FriendRankingListAll makes the next FRIEND_RANK download query Steam again.
	/// </summary>
	public override void ResetLeaderBoardList()
	{
		CurRankingList = null;
		TotalRankingList.Clear();
		MyRankingList.Clear();
		FriendRankingListAll.Clear();
		FriendRankingList.Clear();
		MyRank = 0;
	}
	
	//------------------
	// プロフィールGUI表示

	protected override void InitOpenUserProfileGui()
	{
		m_OpenProfilePhase = OpenProfilePhase.INIT;
	}
	
	// プロフィールGUI表示
	protected override void UpdateOpenProfileGui()
	{
		// This flow has no timeout and no cancel check. WAIT stays as long as m_Working is
		// WORKING, which lasts until the overlay closes. CANCELED is treated as ERROR.
		switch (m_OpenProfilePhase)
		{
		case OpenProfilePhase.INIT:
			// オーバーレイが有効なら、プロフィールGUIの表示を登録する。
			if (SteamUtils.IsOverlayEnabled())
			{
				RegisterOpenUserProfileGui();

				m_OpenProfilePhase = OpenProfilePhase.WAIT;
			}
			else
			{
				// オーバーレイが無効なら、最初から不要なので終了する。
				m_OpenProfilePhase = OpenProfilePhase.SUCCEED;
			}
			break;
			
		case OpenProfilePhase.WAIT:
			switch (m_Working)
			{
			case WorkingStat.SUCCEED:
				m_OpenProfilePhase = OpenProfilePhase.SUCCEED;
				break;
			case WorkingStat.FAILURE:
				m_OpenProfilePhase = OpenProfilePhase.ERROR;
				break;
			case WorkingStat.CANCELED:
				m_OpenProfilePhase = OpenProfilePhase.ERROR;
				break;
			}
			break;
			
		case OpenProfilePhase.SUCCEED:
			Debug.Log("UpdateOpenProfileGui succeed\n");
			EndOpenUserProfile();
			break;
			
		case OpenProfilePhase.ERROR:
			Debug.Log("UpdateOpenProfileGui failure\n");
			EndOpenUserProfile();
			break;
		}
	}


	//------------------
	// Leaderboard Handle ゲット検索登録

	private bool RegisterFindLeaderBoard()
	{
		// Ids at or beyond the label count are rejected with INVALID_BOARD_ID before any Steam
		// call.
		if (BoardId >= m_aBoardLabel.Length)
		{
			Debug.Log("RegisterFindLeaderBoard failure: Boaed Id(" + BoardId + ") too large\n");
			ErrorCode = ControllerBase.ErrorId.INVALID_BOARD_ID;
			return false;
		}
		string LabelName = m_aBoardLabel[BoardId];

		SteamAPICall_t result = SteamUserStats.FindLeaderboard(LabelName);

		// An invalid handle means the request was never issued, so no callback will follow.
		if (result == SteamAPICall_t.Invalid)
		{
			Debug.Log("begin FindLeaderboard failure\n");
			ErrorCode = ControllerBase.ErrorId.REGISTER_API_FAILURE;
			return false;
		}
		else
		{
			Debug.Log("begin FindLeaderboard succeed: BoardId=" + BoardId + " BoardLabel=" + LabelName + " handle=" + result.ToString() + "\n");
			m_LeaderboardFindResult.Set(result);
			// Reset after Set, so a result left over from an earlier step is not read by
			// WAIT_FIND. Timer.Start opens the timeout window that the wait phase checks.
			m_Working = WorkingStat.WORKING;

			// Unetwork互換のタイムアウト
			Timer.Start();
			return true;
		}
	}
	
	private void CancelFindLeaderBoard(bool bIsTimeout)
	{
		Debug.Log("CancelFindLeaderBoard");
		// After Cancel the handler no longer runs, so the status set below is final.
		m_LeaderboardFindResult.Cancel();
		m_CancelMode = CancelMode.WORKING_CANCEL;
		if (bIsTimeout)
		{
			m_Working = WorkingStat.FAILURE;
		}
		else
		{
			m_Working = WorkingStat.CANCELED;
		}
	}
	
	private void OnFindLeaderBoard(LeaderboardFindResult_t param, bool bIOFailure)
	{
		// The found check comes before the IO check, so a result that is both not found and an IO
		// failure reports INVALID_BOARD_ID.
		if (param.m_bLeaderboardFound == 0)
		{
			m_Working = WorkingStat.FAILURE;
			ErrorCode = ControllerBase.ErrorId.INVALID_BOARD_ID;
			Debug.Log("OnFindLeaderBoard not found\n");
		}
		else if (bIOFailure)
		{
			m_Working = WorkingStat.FAILURE;
			ErrorCode = ControllerBase.ErrorId.API_FAILURE;
			Debug.Log("OnFindLeaderBoard failure\n");
		}
		else
		{
			m_Working = WorkingStat.SUCCEED;
			Debug.Log("OnFindLeaderBoard succeed\n");
			m_LeaderBoardHandle = param.m_hSteamLeaderboard;
		}
	}

	//------------------
	// 得点登録

	private bool RegisterUploadPoint(int scorePoint)
	{
		int[] scoreDetails = new int[0] { };

		// No detail values are sent (empty array, count 0). With KeepBest, Steam keeps the stored
		// score if it is better than the new one.
		SteamAPICall_t result = SteamUserStats.UploadLeaderboardScore(m_LeaderBoardHandle, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, scorePoint, scoreDetails, 0);
		if (result == SteamAPICall_t.Invalid)
		{
			Debug.Log("RegisterUploadPoint(" + scorePoint + ") failure\n");
			ErrorCode = ControllerBase.ErrorId.REGISTER_API_FAILURE;
			return false;
		}
		else
		{
			m_Working = WorkingStat.WORKING;
			Debug.Log("RegisterUploadPoint(" + scorePoint + ") succeed\n");
			m_LeaderboardScoreUploaded.Set(result);

			// Unetowork互換のタイムアウト
			Timer.Start();
			return true;
		}
	}

	private void CancelUploadPoint(bool bIsTimeout)
	{
		Debug.Log("CancelUploadPoint");
		m_LeaderboardScoreUploaded.Cancel();
		m_CancelMode = CancelMode.WORKING_CANCEL;
		if (bIsTimeout)
		{
			m_Working = WorkingStat.FAILURE;
		}
		else
		{
			m_Working = WorkingStat.CANCELED;
		}
	}

	private void OnUploadLeaderBoard(LeaderboardScoreUploaded_t param, bool bIOFailure)
	{
		// Success needs m_bSuccess to be exactly 1 and no IO failure.
		if ((param.m_bSuccess != 1) || bIOFailure)
		{
			m_Working = WorkingStat.FAILURE;
			ErrorCode = ControllerBase.ErrorId.API_FAILURE;
			Debug.Log("OnUploadLeaderBoard failure\n");
		}
		else
		{
			m_Working = WorkingStat.SUCCEED;
			Debug.Log("OnUploadLeaderBoard succeed: " + param.m_nGlobalRankPrevious + "->" + param.m_nGlobalRankNew + "\n");
		}
	}

	// 得点登録終了
	private void EndUpload()
	{
		// m_Working is left as it is here. The next Register call sets it back to WORKING.
		m_UplaodPointPhase = UploadPointPhase.INIT;
		EndProcess();
		m_CancelMode = CancelMode.NONE;

		// Unetwork互換のタイムアウト
		Timer.Reset();
	}

	//------------------
	// ランキングリスト取得

	private bool RegisterDownloadRankingList()
	{
		// If DownloadListMode matches no case, this default request type and a 0..0 range are
		// sent.
		ELeaderboardDataRequest dataRequest = 0;
		int rankStart = 0;
		int rankEnd = 0;
		
		switch (DownloadListMode)
		{
		case ControllerBase.DownloadMode.TOTAL_RANK:
			CurRankingList = TotalRankingList;
			dataRequest = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal;
			rankStart = DownloadRank;
			// Inclusive range. For example, DownloadRank 1 and DownloadNum 10 request ranks 1 to
			// 10.
			rankEnd = rankStart + DownloadNum - 1;
			break;
			
		case ControllerBase.DownloadMode.MY_RANK:
			CurRankingList = MyRankingList;
			if (MyRank == 0)
			{
				// Special:以前の自分の順位を求める
				dataRequest = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser;
				// The range is relative to the user. For example, UpperHalfNum 4 and DownloadNum
				// 10 give -4..5: four entries above, the user, and five below, ten in total.
				rankStart = -UpperHalfNum;
				rankEnd = DownloadNum - 1 - UpperHalfNum;
			}
			else
			{
				dataRequest = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal;
				rankStart = DownloadMyRank;
				rankEnd = rankStart + DownloadNum - 1;
			}
			break;
			
		case ControllerBase.DownloadMode.FRIEND_RANK:
			CurRankingList = FriendRankingListAll;
			// Friends already downloaded are re-cut locally with no Steam call. SUCCEED is set
			// directly, so the next WAIT_DOWNLOAD call finishes.
			if (FriendRankingListAll.Count > 0)
			{
				// リストサイズを制限して再格納
				StoreFriendRankingList();
				m_Working = WorkingStat.SUCCEED;

				// Unetowork互換のタイムアウト
				Timer.Start();
				return true;
			}
			else
			{
				// FriendRankingListAllに全部格納してから、DownloadFriendRankで抽出して、FriendRankingListに格納する。
				dataRequest = ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends;
				// Steam ignores the range for friend requests, so these zeros do not limit the
				// result.
				rankStart = 0;
				rankEnd = 0;
			}
			break;

		default:
			break;
		}

		SteamAPICall_t result = SteamUserStats.DownloadLeaderboardEntries(m_LeaderBoardHandle, dataRequest, rankStart, rankEnd);
		if (result == SteamAPICall_t.Invalid)
		{
			Debug.Log("RegisterDownloadRankingList() failure\n");
			ErrorCode = ControllerBase.ErrorId.REGISTER_API_FAILURE;
			return false;
		}
		else
		{
			m_Working = WorkingStat.WORKING;
			Debug.Log("RegisterDownloadRankingList() succeed: start=" + rankStart + " end=" + rankEnd + "\n");
			m_LeaderboardScoresDownloaded.Set(result);

			// Unetowork互換のタイムアウト
			Timer.Start();
			return true;			
		}
	}

	private void CancelDownloadRankingList(bool bIsTimeout)
	{
		Debug.Log("CancelDownloadRankingList");
		m_LeaderboardScoresDownloaded.Cancel();
		m_CancelMode = CancelMode.WORKING_CANCEL;
		if (bIsTimeout)
		{
			m_Working = WorkingStat.FAILURE;
		}
		else
		{
			m_Working = WorkingStat.CANCELED;
		}
	}

	private void OnDownloadRankingList(LeaderboardScoresDownloaded_t param, bool bIOFailure)
	{
		if (bIOFailure)
		{
			m_Working = WorkingStat.FAILURE;
			ErrorCode = ControllerBase.ErrorId.API_FAILURE;
			Debug.Log("OnDownloadRankingList failure\n");
		}
		else
		{
			m_Working = WorkingStat.SUCCEED;

			// 降順にソートされている
			Debug.Log("OnDownloadRankingList succeed: " + param.m_cEntryCount + "\n");
			// The target list is replaced, not appended to.
			CurRankingList.Clear();
			for (int localIndex = 0; localIndex < param.m_cEntryCount; localIndex++)
			{
				LeaderboardEntry_t dataGotten;
				int[] scoreDetails = new int[0] {};
				SteamUserStats.GetDownloadedLeaderboardEntry(param.m_hSteamLeaderboardEntries, localIndex, out dataGotten, scoreDetails, 0);

				// ランキングリストに追加
				ScoreParam score = new ScoreParam();
				score.Rank = dataGotten.m_nGlobalRank;
				// The score is capped at ScoreMax before narrowing to int. For example, with
				// ScoreMax 9999 a stored 12000 becomes 9999.
				score.ScorePoint = (int)Math.Min(ScoreMax, (ulong)dataGotten.m_nScore);
				score.SteamIDUser = dataGotten.m_steamIDUser;
				score.UserName = SteamFriends.GetFriendPersonaName(dataGotten.m_steamIDUser);
				CurRankingList.Add(score);
			}

			// Special:自分自身の順位を格納する
			if ((DownloadListMode == ControllerBase.DownloadMode.MY_RANK) && (MyRank == 0))
			{
				foreach (ScoreParam score in CurRankingList)
				{
					if (score.SteamIDUser == SteamUser.GetSteamID())
					{
						MyRank = score.Rank;
						break;
					}
				}
				if (CurRankingList.Count > 0)
				{
					DownloadMyRank = CurRankingList[0].Rank;
				}
			}

			// Special:フレンド対象ランキングを格納する
			else if (DownloadListMode == ControllerBase.DownloadMode.FRIEND_RANK)
			{
				StoreFriendRankingList();
			}
		}
	}

	// ランキングリスト取得終了
	private void EndDownloadList()
	{
		Debug.Log("EndDownloadList\n");
		m_DownloadListPhase = DownloadListPhase.INIT;
		// Unlike EndUpload, this resets m_Working to WORKING.
		m_Working = WorkingStat.WORKING;

		m_CancelMode = CancelMode.NONE;

		// Unetwork互換のタイムアウト
		Timer.Reset();
		EndProcess();
	}

	// フレンド対象ランキングを格納する
	private void StoreFriendRankingList()
	{
		// フレンド対象Downloadの最初に、DownloadFriendRankを決定する。
		if ((DownloadFriendRank == 0) && (FriendRankingList.Count == 0))
		{
			// フレンドIDの昇順に並んでいる前提でDownloadFriendRankを探索
			ulong myOnlineId = GetOnlineId();
			for (int index = 0; index < FriendRankingListAll.Count; index++)
			{
				ScoreParam score = FriendRankingListAll[index];
				if (score.SteamIDUser.m_SteamID == myOnlineId)
				{
					// For example, own index 6 and UpperHalfNum 4 give 2. Own index 1 gives 0,
					// because of the clamp.
					DownloadFriendRank = Math.Max(0, index - UpperHalfNum);
					break;
				}
			}
		}
		
		// 実際に抽出する範囲を求める
		int rankStart = Math.Max(0, DownloadFriendRank);
		// The end index is exclusive and clamped to the list size. For example, start 2,
		// DownloadNum 10 and 8 entries give indices 2 to 7.
		int rankEnd = Math.Min(rankStart + DownloadNum, FriendRankingListAll.Count);

		// FriendRankingListに格納する
		// SteamIDでソートされている前提
		FriendRankingList.Clear();
		for (int i = rankStart; i < rankEnd; i++)
		{
			ScoreParam score = FriendRankingListAll[i];
			FriendRankingList.Add(score);
		}
	}


	//------------------
	// プロフィールGUI表示

	private void RegisterOpenUserProfileGui()
	{
		// Online ID表示
		string IdType = "steamid";
		CSteamID steamIdUser = OpenProfileParam.SteamIDUser;
		m_Working = WorkingStat.WORKING;
		// The "steamid" dialog type opens the overlay on that user's Steam profile.
		SteamFriends.ActivateGameOverlayToUser(IdType, steamIdUser);
	}


	private void OnOpenUserProfileGui(GameOverlayActivated_t param)
	{
		// Overlayがアクティブか否か。
		if (param.m_bActive == 0)
		{
			Debug.Log("OnOpenUserProfileGui closed");
			m_Working = WorkingStat.SUCCEED;
		}
		else
		{
			Debug.Log("OnOpenUserProfileGui opened");
		}
	}

	// プロフィールGUI表示終了
	private void EndOpenUserProfile()
	{
		m_OpenProfilePhase = OpenProfilePhase.INIT;
		EndProcess();
	}
};


/// <summary>
/// Adds the Steam user id to each ranking entry. The download code compares it with the signed-in
/// user to find that user's own rank.
/// </summary>
public class ScoreParam : ScoreParamBase
{
	//--------------
	// 変数
	
	public Steamworks.CSteamID SteamIDUser { get; set;}

	//--------------
	// メソッド
	public ScoreParam()
	{
	}

};


} // namespace Leaderboard
