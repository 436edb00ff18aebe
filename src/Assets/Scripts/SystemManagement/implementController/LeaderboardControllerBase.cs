/*
 * Runs leaderboard operations as a polled state machine. A Start method calls the matching Init
 * hook, stores its arguments, and records a ProcessMode together with the Update hook to run. The
 * owner must call Update repeatedly; it keeps calling the stored hook until EndProcess returns the
 * machine to IDLE. Only one operation is tracked at a time, so starting another replaces the
 * current mode and hook. The paging methods keep a separate rank cursor for each list type and
 * move it in steps of DownloadNum.
 */
using System;
using UnityEngine;

namespace Leaderboard
{

    public abstract class ControllerBase : IController
    {
        /// <summary>
        /// Cancel only moves NONE to NEED_CANCEL; no method in this class sets WORKING_CANCEL or
        /// clears the mode back to NONE.
        /// </summary>
        protected enum CancelMode {
            NONE = 0,
            NEED_CANCEL = 1,
            WORKING_CANCEL = 2,
        };

        protected enum DownloadMode {
            TOTAL_RANK = 0,
            MY_RANK = 1,
            FRIEND_RANK = 2,
        };

        /// <summary>
        /// Negative values are failures. StartProcess resets the code to OK, so it reflects only
        /// the latest operation.
        /// </summary>
        public enum ErrorId {
            OK = 0,
            INVALID_BOARD_ID = -1,
            REGISTER_API_FAILURE = -2,
            API_FAILURE = -3,
            API_TIMEOUT = -4,
            MAINTENANCE = -5,
            SERVICE_END = -6,
            BEFORE = -7,
        };

        public enum ProcessMode {
            IDLE = 0,
            INITIALIZE = 1,
            UPLOAD_POINT = 2,
            DOWNLOAD_LIST = 3,
            OPEN_PROFILE = 4,
        };

        /// <summary>
        /// Signature of the per-frame hook that Update invokes while a process runs.
        /// </summary>
        public delegate void UpdateFunc();

        protected UpdateFunc UpdateProcess;
        protected CancelMode m_CancelMode;

        /// <summary>
        /// IDLE means no operation is running; IsWorking and Update both depend on it.
        /// </summary>
        protected ProcessMode CurrentProcess { get; set; }
        public bool bEnable { get; set; }
        public ErrorId ErrorCode { get; protected set; }
        public int BoardId { get; set; }
        protected int UploadPoint { get; set; }
        protected DownloadMode DownloadListMode { get; set; }
        protected ScoreParam OpenProfileParam { get; set; }
        protected int DownloadTotalRank { get; set; }
        protected int DownloadMyRank { get; set; }
        protected int DownloadFriendRank { get; set; }
        protected int DownloadRank { get; set; }
        public int MyRank { get; set; }
        protected int DownloadNum { get; set; }
        protected int UpperHalfNum { get; set; }
        protected NetTimer Timer { get; set; }
        protected uint TimeoutMSec { get; set; }
        public ulong ScoreMax { get; set; }

        abstract public void ResetLeaderBoardList();
        abstract protected void InitInitialize();
        abstract protected void InitUploadPoint();
        abstract protected void InitDownloadList();
        abstract protected void InitOpenUserProfileGui();
        abstract protected void UpdateInitialize();
        abstract protected void UpdateUploadPoint();
        abstract protected void UpdateDownloadList();
        abstract protected void UpdateOpenProfileGui();

        public ControllerBase()
        {
            UpdateProcess = null;
            CurrentProcess = ProcessMode.IDLE;
            bEnable = true;
            ErrorCode = ErrorId.OK;
            BoardId = 0;
            UploadPoint = 0;
            DownloadListMode = DownloadMode.TOTAL_RANK;
            DownloadTotalRank = 1;
            DownloadMyRank = 1;
            DownloadFriendRank = 1;
            MyRank = 0;
            OpenProfileParam = null;
            DownloadRank = 1;
            // Defaults: 15 entries per downloaded page, UpperHalfNum 7, a 10000 ms timeout, and a
            // score cap of 2,100,000,000, which is below int.MaxValue.
            DownloadNum = 15;
            UpperHalfNum = 7;
            TimeoutMSec = 10000u;
            ScoreMax = 2100000000ul;
            Timer = new NetTimer();
        }

        public bool IsWorking(){
            return (!(CurrentProcess == ProcessMode.IDLE));
        }
        protected bool IsNeedCancel(){
            return (m_CancelMode == CancelMode.NEED_CANCEL);
        }

        public void Update(){
            // A non-IDLE mode with no stored hook does nothing, and IDLE skips the hook even when
            // one is stored.
            if (CurrentProcess != ProcessMode.IDLE && UpdateProcess != null){
                UpdateProcess();
            }
        }

        public void StartInitialize(){
            InitInitialize();
            StartProcess(ProcessMode.INITIALIZE, UpdateInitialize);
            Debug.Log("LeaderboardControllerBase.StartInitialize()\n");
        }
        public void StartUploadPoint(int boardId, int point){
            // Init runs before the arguments are stored, so an Init override sees the previous
            // BoardId and UploadPoint while the update hook sees the new ones.
            InitUploadPoint();
            BoardId = boardId;
            UploadPoint = point;
            StartProcess(ProcessMode.UPLOAD_POINT, UpdateUploadPoint);
            Debug.Log("LeaderboardControllerBase.StartUploadPoint()\n");
        }
        public void StartDownloadList(int boardId, int rank){
            InitDownloadList();
            BoardId = boardId;
            DownloadRank = rank;
            DownloadListMode = DownloadMode.TOTAL_RANK;
            StartProcess(ProcessMode.DOWNLOAD_LIST, UpdateDownloadList);
            Debug.Log("LeaderboardControllerBase.StartDownloadList()\n");
        }
        public void StartDownloadMyList(int boardId, int rank){
            InitDownloadList();
            BoardId = boardId;
            DownloadRank = rank;
            DownloadListMode = DownloadMode.MY_RANK;
            StartProcess(ProcessMode.DOWNLOAD_LIST, UpdateDownloadList);
            Debug.Log("LeaderboardControllerBase.StartDownloadMyList()\n");
        }
        public void StartDownloadFriendList(int boardId, int rank){
            InitDownloadList();
            BoardId = boardId;
            DownloadRank = rank;
            DownloadListMode = DownloadMode.FRIEND_RANK;
            StartProcess(ProcessMode.DOWNLOAD_LIST, UpdateDownloadList);
            Debug.Log("LeaderboardControllerBase.StartDownloadFriendList()\n");
        }

        public void StartDownloadTotalRankingList(int boardId, int page){
            // page is a relative step: 0 resets the cursor to rank 1, a negative step moves back
            // but never below 1, and a positive step moves forward with no cap. With DownloadNum
            // 15 and the cursor at 31, page -1 gives 16, page -3 gives 1 and page 2 gives 61.
            if (page == 0){
                DownloadTotalRank = 1;
            }
            else if (page < 0){
                DownloadTotalRank = Mathf.Max(1, DownloadTotalRank + DownloadNum * page);
            }
            else{
                DownloadTotalRank = DownloadTotalRank + DownloadNum * page;
            }
            StartDownloadList(boardId, DownloadTotalRank);
        }
        public void StartDownloadMyRankingList(int boardId, int page){
            // Unlike the total list, page 0 sets the cursor to 0 and also clears MyRank. A
            // negative step from 0 clamps to 1, so page -1 gives 1.
            if (page == 0){
                DownloadMyRank = 0;
                MyRank = 0;
            }
            else if (page < 0){
                DownloadMyRank = Mathf.Max(1, DownloadMyRank + DownloadNum * page);
            }
            else{
                DownloadMyRank += DownloadNum * page;
            }
            StartDownloadMyList(boardId, DownloadMyRank);
        }
        public void StartDownloadFriendRankingList(int boardId, int page){
            // The friend cursor resets to 0 and its backward clamp is 0 rather than 1, so a cursor
            // of 10 with page -1 gives 0.
            if (page == 0){
                DownloadFriendRank = 0;
            }
            else if (page < 0){
                DownloadFriendRank = Math.Max(0, DownloadFriendRank + DownloadNum * page);
            }
            else{
                DownloadFriendRank = DownloadFriendRank + DownloadNum * page;
            }
            StartDownloadFriendList(boardId, DownloadFriendRank);
        }

        public void Cancel(){
            // Repeated calls while a request is pending or in progress change nothing.
            if (m_CancelMode == CancelMode.NONE){
                Debug.Log("call Cancel()");
                m_CancelMode = CancelMode.NEED_CANCEL;
            }
        }

        public void StartOpenUserProfileGui(ref ScoreParam param){
            InitOpenUserProfileGui();
            // ScoreParam is a class, so this stores the caller's object rather than a copy, and
            // later changes to it are visible to the hook.
            OpenProfileParam = param;
            Debug.Log("StartOpenUserProfileGui: " + param.UserName);
            StartProcess(ProcessMode.OPEN_PROFILE, UpdateOpenProfileGui);
        }

        protected void StartProcess(ProcessMode mode, UpdateFunc func){
            // Clearing ErrorCode here means the previous operation's failure is lost once a new
            // operation starts.
            ErrorCode = ErrorId.OK;
            CurrentProcess = mode;
            UpdateProcess = func;
        }
        /// <summary>
        /// This is the only way back to IDLE; until it is called, Update keeps invoking the hook
        /// and IsWorking stays true.
        /// </summary>
        protected void EndProcess(){
            CurrentProcess = ProcessMode.IDLE;
            UpdateProcess = null;
        }
    }
}
