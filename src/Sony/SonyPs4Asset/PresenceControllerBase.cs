/*
 * Runs queued presence requests one at a time. StartInitialize and StartUploadPresence append
 * requests; Update starts the head request when idle and then calls the current step function
 * every frame. A subclass implements UpdateInitialize and UpdateUpload and must call EndProcess
 * when a step finishes. EndProcess returns to idle and removes the head, so the running request
 * stays at index 0 until it ends.
 */
using System.Collections.Generic;

public abstract class PresenceControllerBase
{
	// プロセスモード
	protected enum ProcessMode
	{
		IDLE,
		INIT,
		UPLOAD,
	};

	// プロセスの処理
	protected struct ProcessParam
	{
		public enum Process
		{
			INITIALIZE,			// 初期化
			UPLOAD,				// プレゼンス更新
		};

		public Process m_Process;
		public int m_PlayerIndex;
		public PresenceId m_PresenceId;
	};

	// プロセスの状態の型
	public delegate void UpdateFunc();
	// プロセスの状態
	protected UpdateFunc UpdateProcess;

	// プロセスのキュー
	protected List<ProcessParam> m_ProcessList;

	// プロがパティ
	// 現在のプロセス
	protected ProcessMode CurrentProcess
	{
		get;
		set;
	}
	// プレゼンスID
	protected PresenceId UploadPresenceId
	{
		get;
		set;
	}
	// プレイヤーの番号
	protected int PlayerIndex
	{
		get;
		set;
	}
	// エラーID
	public ErrorId ErrorCode
	{
		get;
		protected set;
	}
	// イネーブル
	public bool bEnable
	{
		get;
		set;
	}


	public PresenceControllerBase()
	{
		UpdateProcess = null;
		CurrentProcess = ProcessMode.IDLE;
		UploadPresenceId = PresenceId.IDLE;
		PlayerIndex = 0;
		ErrorCode = ErrorId.OK;
		bEnable = true;
		m_ProcessList = new List<ProcessParam>();
	}

	public enum ErrorId
	{
		OK = 0,
		INVALID_PRESENCE_ID = -1,		// PresenceIDが無効
		REGISTER_API_FAILURE = -2,		// 内部登録に失敗
		API_FAILURE = -3,				// API失敗
	};

	public enum PresenceId
	{
		IDLE,
		PLAYING,
		/// <summary>
		/// Not a real presence; its value equals the number of entries before it.
		/// </summary>
		PRESENCE_NUM,					// プレゼンスIDの数を示す
	};

	protected abstract void UpdateInitialize();
	protected abstract void UpdateUpload();

	protected bool IsWorking()
	{
		return CurrentProcess != ProcessMode.IDLE;
	}

	/// <summary>
	/// A request started here can run its first step in the same call, since the working check is
	/// repeated after starting.
	/// </summary>
	public void Update()
	{
		// キューにデータが積まれたら
		if (!IsWorking() && m_ProcessList.Count > 0)
		{
			// 先頭のキューを抜き出す
			ProcessParam	param = m_ProcessList[0];

			switch (param.m_Process)
			{
			// 初期化
			case ProcessParam.Process.INITIALIZE:
				StartInitializeProcess(param.m_PlayerIndex);
				break;

			// プレゼンス更新
			case ProcessParam.Process.UPLOAD:
				StartUploadPresenceProcess(param.m_PlayerIndex, param.m_PresenceId);
				break;

			default:
				break;
			}
		}

		// プロセスが動作中なら
		if (IsWorking() && UpdateProcess != null)
		{
			UpdateProcess();
		}
	}

	/// <summary>
	/// Queues an initialize and then an upload of IDLE for the same player, so the two run in that
	/// order.
	/// </summary>
	public void StartInitialize(int playerIndex)
	{
		// プロセスのキューを作る
		ProcessParam	param = new ProcessParam();
		param.m_Process = ProcessParam.Process.INITIALIZE;
		param.m_PlayerIndex = playerIndex;
		param.m_PresenceId = PresenceId.IDLE;
		m_ProcessList.Add(param);

		// プレゼンスの登録
		StartUploadPresence(playerIndex, PresenceId.IDLE);
	}

	public void StartUploadPresence(int playerIndex, PresenceId presenceId)
	{
		// プロセスのキューを作る
		ProcessParam	param = new ProcessParam();
		param.m_Process = ProcessParam.Process.UPLOAD;
		param.m_PlayerIndex = playerIndex;
		param.m_PresenceId = presenceId;
		m_ProcessList.Add(param);
	}

	protected void StartInitializeProcess(int playerIndex)
	{
		StartProcess(playerIndex, ProcessMode.INIT, UpdateInitialize);
		UnityEngine.Debug.Log("PresenceControllerBase.StartInitialize()\n");
	}

	protected void StartUploadPresenceProcess(int playerIndex, PresenceId presenceId)
	{
		UploadPresenceId = presenceId;
		StartProcess(playerIndex, ProcessMode.UPLOAD, UpdateUpload);
		UnityEngine.Debug.Log("PresenceControllerBase.StartUploadPresence()\n");
	}

	/// <summary>
	/// Resets ErrorCode to OK so each request reports only its own failure.
	/// </summary>
	protected void StartProcess(int index, ProcessMode mode, UpdateFunc func)
	{
		PlayerIndex = index;
		ErrorCode = ErrorId.OK;

		CurrentProcess = mode;
		UpdateProcess = func;
	}

	/// <summary>
	/// Removes index 0 without checking the count, so it must be called only while a started
	/// request is still at the head.
	/// </summary>
	protected void EndProcess()
	{
		CurrentProcess = ProcessMode.IDLE;
		UpdateProcess = null;

		m_ProcessList.RemoveAt(0);
	}


}
