/*
 * Queues save, load and delete jobs and runs them one at a time. A base class owns the queue and
 * the job state, and a subclass performs each job synchronously on files under
 * Application.persistentDataPath. Each request is packed into a ReserveSaveLoad. EndProcess both
 * starts the first job and hands over after each one: it moves the next request into the current
 * fields, or returns to idle when nothing is waiting. Every job reports through its callback
 * before calling EndProcess.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;

/// <summary>
/// One queued request; only the callbacks for its own mode are set, and the rest are null.
/// </summary>
internal struct ReserveSaveLoad {
	public SaveLoadControllerBase.GetSaveBufferFunc funcGetSave;
	public SaveLoadControllerBase.SetSaveFunc funcSave;
	public SaveLoadControllerBase.SetLoadBufferFunc funcLoad;
	public SaveLoadControllerBase.SetDeleteFunc funcDelete;
	public SaveLoadControllerBase.UpdateFunc funcUpdate;
	public SaveLoadControllerBase.ProcessMode mode;
	public string fileName;
	public ReserveSaveLoad(	SaveLoadControllerBase.GetSaveBufferFunc getSave,
		SaveLoadControllerBase.SetSaveFunc save,
		SaveLoadControllerBase.SetLoadBufferFunc load,
		SaveLoadControllerBase.SetDeleteFunc deleteFunc,
		SaveLoadControllerBase.UpdateFunc update,
		SaveLoadControllerBase.ProcessMode m,
		string file ) {
		funcGetSave = getSave;
		funcSave = save;
		funcLoad = load;
		funcDelete = deleteFunc;
		funcUpdate = update;
		mode = m;
		fileName = file;
	}
}
public abstract class SaveLoadControllerBase : ISaveLoadController
{
	public delegate byte[] GetSaveBufferFunc();
	public delegate void SetSaveFunc(int result);
	public delegate void SetLoadBufferFunc(byte[] bytes, int result);
	public delegate void SetDeleteFunc(int result);

	public enum ProcessMode
	{
		IDLE, // アイドル
		SAVE, // 保存
		LOAD, // 読込
		DELETE, // 削除
	};


	public delegate void UpdateFunc();

	/// <summary>
	/// Stays non-idle between jobs while another request is waiting, since EndProcess returns to
	/// idle only when the queue was empty.
	/// </summary>
	public ProcessMode m_currentProcess { get; private set; }

	protected UpdateFunc m_updateProcess;

	protected string m_fileName;
	protected bool m_isSaveUseDialogs;
	protected bool m_isLoadUseDialogs;
	protected bool m_isDeleteUseDialogs;

	public GetSaveBufferFunc m_getSaveBuffer;
	public SetSaveFunc m_setSaveFunc;
	public SetLoadBufferFunc m_setLoadBuffer;
	public SetDeleteFunc m_setDeleteFunc;

	public eErrorCode m_errorCode { get; protected set; }

	protected abstract void UpdateSave();
	protected abstract void UpdateLoad();
	protected abstract void UpdateDelete();

	// キュー
	System.Collections.Generic.Queue<ReserveSaveLoad>	m_queue = new System.Collections.Generic.Queue<ReserveSaveLoad>();

	public enum eErrorCode
	{
		OK = 0,
		NO_FILE = -1, // ファイルが無い
		FILE_BROKEN = -2, // ファイルが壊れている
		NO_SPACE = -3, // 空き容量が足りない
		UNKNOWN = -4, // 不明なエラー
	}


	public SaveLoadControllerBase()
	{
		m_updateProcess = null;
		m_currentProcess = ProcessMode.IDLE;
		m_errorCode = eErrorCode.OK;

		m_isSaveUseDialogs = false;
		m_isLoadUseDialogs = false;
		m_isDeleteUseDialogs = false;
	}

	public virtual void Create() {
		
	}

	public virtual void Initialize()
	{
		
	}

	public virtual void Terminate()
	{
		
	}

	public virtual bool IsBusy()
	{
		return false;
	}

	public bool IsWorking(){
		return m_currentProcess != ProcessMode.IDLE;
	}

	/// <summary>
	/// Does nothing while idle; with the file-based subclass a whole job runs inside one call.
	/// </summary>
	public void Update()
	{
		if (m_currentProcess != ProcessMode.IDLE)
		{
			if (m_updateProcess != null)
			{
				m_updateProcess();
			}
		}
	}

	public void Save(string fileName, GetSaveBufferFunc getFunc, SetSaveFunc func = null )
	{
		Enqueue(getFunc, func, null, null, UpdateSave, ProcessMode.SAVE, fileName);
	}

	public void Load(string fileName, SetLoadBufferFunc func )
	{
		Enqueue(null, null, func, null, UpdateLoad, ProcessMode.LOAD, fileName);
	}

	public void Delete(string fileName, SetDeleteFunc func)
	{
		Enqueue(null, null, null, func, UpdateDelete, ProcessMode.DELETE, fileName);
	}
	
	/// <summary>
	/// Resets the error code so each job's result reflects only that job.
	/// </summary>
	protected void StartProcess(ProcessMode mode, UpdateFunc func)
	{
		m_errorCode = eErrorCode.OK;
		m_currentProcess = mode;
		m_updateProcess = func;
	}
	
	/// <summary>
	/// Dequeue returns the count before removing, so 0 means nothing was waiting and the controller
	/// goes idle.
	/// </summary>
	protected void EndProcess()
	{
		int	queueCounter = Dequeue ();

		if (queueCounter <= 0) {
			m_currentProcess = ProcessMode.IDLE;
			m_updateProcess = null;
			m_fileName = string.Empty;
		}
	}

	private void Enqueue(	SaveLoadControllerBase.GetSaveBufferFunc getSave,
							SaveLoadControllerBase.SetSaveFunc save,
							SaveLoadControllerBase.SetLoadBufferFunc load,
							SaveLoadControllerBase.SetDeleteFunc deleteFunc,
							SaveLoadControllerBase.UpdateFunc update,
							SaveLoadControllerBase.ProcessMode m,
							string file ){
		ReserveSaveLoad	reserveSaveLoad = new ReserveSaveLoad (getSave, save, load, deleteFunc, update, m, file);

		m_queue.Enqueue (reserveSaveLoad);

		// The request starts at once only when it is the sole entry and no job is running;
		// otherwise the running job's EndProcess picks it up.
		if (m_queue.Count == 1 && !IsWorking() ) {
			EndProcess ();
		}
	}

	/// <summary>
	/// When IsBusy reports true nothing is dequeued, but the returned count is still positive, so
	/// EndProcess does not go idle.
	/// </summary>
	private int Dequeue(){
		int queueCount = m_queue.Count;
		if (queueCount > 0) {
			if (!IsBusy ()) {
				ReserveSaveLoad reserveSaveLoad = m_queue.Dequeue ();
				m_fileName = reserveSaveLoad.fileName;
				m_getSaveBuffer = reserveSaveLoad.funcGetSave;
				m_setSaveFunc = reserveSaveLoad.funcSave;
				m_setLoadBuffer = reserveSaveLoad.funcLoad;
				m_setDeleteFunc = reserveSaveLoad.funcDelete;
				StartProcess (reserveSaveLoad.mode, reserveSaveLoad.funcUpdate);
			} else {
				Debug.Log ("SaveLoad Busy");
			}
		}
		return queueCount;
	}
	protected void CancelQueueAll(){
		UnityEngine.Debug.Log ("SaveLoad canceled");
		m_queue.Clear ();
	}
}

// PC版のセーブ ( Application.persistentDataPath 以下のファイル )
public class SaveLoadController : SaveLoadControllerBase
{
	/// <summary>
	/// Both constants are compared with the low 16 bits of an exception's HResult to report
	/// NO_SPACE; any other save failure is UNKNOWN.
	/// </summary>
	const int ERROR_DISK_FULL = 0x70;
	const int ENOSPC = 28;
	const int HEADER_SIZE = 17;	// SaveLoad.GetData の枠 (版 1 + MD5 16)

	string GetPath()
	{
		return System.IO.Path.Combine(Application.persistentDataPath, m_fileName);
	}

	protected override void UpdateSave()
	{
		int result = 0;
		try {
			System.IO.Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllBytes(GetPath(), m_getSaveBuffer());
		} catch (System.Exception e) {
			int code = e.HResult & 0xffff;
			m_errorCode = (code == ERROR_DISK_FULL || code == ENOSPC) ? eErrorCode.NO_SPACE : eErrorCode.UNKNOWN;
			result = (int)m_errorCode;
			Debug.Log("save failed " + m_fileName + " : " + e.Message);
		}
		// The callback gets 0 on success or the negative error code. It runs before EndProcess, so
		// a request it queues starts right after.
		if (m_setSaveFunc != null) {
			m_setSaveFunc(result);
		}
		EndProcess();
	}

	protected override void UpdateLoad()
	{
		byte[] bytes = null;
		if (!System.IO.File.Exists(GetPath())) {
			m_errorCode = eErrorCode.NO_FILE;
		} else {
			try {
				bytes = System.IO.File.ReadAllBytes(GetPath());
			} catch (System.Exception e) {
				Debug.Log("load failed " + m_fileName + " : " + e.Message);
			}
			// A missing file is NO_FILE. A read failure or a file shorter than the 17-byte header
			// is FILE_BROKEN, and the callback gets null bytes.
			if (bytes == null || bytes.Length < HEADER_SIZE) {
				bytes = null;
				m_errorCode = eErrorCode.FILE_BROKEN;
			}
		}
		if (m_setLoadBuffer != null) {
			// The code is OK, which is 0, when the file was read, since StartProcess reset it.
			m_setLoadBuffer(bytes, (int)m_errorCode);
		}
		EndProcess();
	}

	protected override void UpdateDelete()
	{
		int result = 0;
		try {
			// File.Delete does not throw for a missing file, so deleting an absent save reports
			// success.
			System.IO.File.Delete(GetPath());
		} catch (System.Exception e) {
			m_errorCode = eErrorCode.UNKNOWN;
			result = (int)m_errorCode;
			Debug.Log("delete failed " + m_fileName + " : " + e.Message);
		}
		if (m_setDeleteFunc != null) {
			m_setDeleteFunc(result);
		}
		EndProcess();
	}
}
