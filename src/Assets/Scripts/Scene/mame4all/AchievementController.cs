/*
 * Queues achievement unlock requests and runs one initialize or unlock job at a time from a
 * per-frame Update. Unlock only records an id. When no job is active, Update starts the first
 * queued id. A derived class supplies UpdateInitialize and UpdateUnlock, which run every frame
 * until they call EndProcess. EndUnlock moves the finished id from the request list to the posted
 * list, so that id is not queued again until ResetPostUnlockIdList clears the posted list.
 */
using System.Collections.Generic;

using UnityEngine;

public abstract class AchievementControllerBase : IAchievementController
{
    //
    // Classes
    //
    public enum ErrorId
    {
          OK  =  0
        , FAILURE = -1
    }

    public enum ProcessMode
    {
          IDLE
        , INITIALIZE
        , UNLOCK
    }

    //
    // Delegates
    //
    public delegate void UpdateFunc();

    /// <summary>
    /// Step function that Update calls each frame while a job runs; StartProcess sets it and
    /// EndProcess clears it.
    /// </summary>
    protected UpdateFunc UpdateProcess;

    protected ProcessMode CurrentProcess { get; set; }
    public ErrorId ErrorCode { get; protected set; }
    /// <summary>
    /// Id of the unlock in progress, or -1 when there is none; Unlock compares new ids against it
    /// to skip duplicates.
    /// </summary>
    protected int UnlockId { get; set; }

    /// <summary>
    /// Ids waiting to start, in request order. Update always takes index 0, and the id stays in
    /// this list until EndUnlock removes it.
    /// </summary>
    protected List<int> m_RequestUnlockIdList;
    /// <summary>
    /// Ids whose unlock has finished; Unlock ignores any id found here.
    /// </summary>
    protected List<int> m_PostUnlockIdList;

    public bool bEnable { get; set; }

    protected abstract void UpdateInitialize();
    protected abstract void UpdateUnlock();

    public AchievementControllerBase()
    {
        UpdateProcess = null;

        CurrentProcess = ProcessMode.IDLE;
        ErrorCode = ErrorId.OK;
        UnlockId = -1;

        m_RequestUnlockIdList = new List<int>();
        m_PostUnlockIdList = new List<int>();

        bEnable = true;
    }

    //-------------------------------------
    // Interface for the derived class
    //-------------------------------------

    // true does not mean that OK or error already
    // it may be processing or not started
    public bool IsWorking()
    {
        return (CurrentProcess != ProcessMode.IDLE);
    }

    public void Update()
    {
        // A running job takes priority, so a queued id starts only when the controller is not
        // running one.
        if(    CurrentProcess != ProcessMode.IDLE
            && UpdateProcess != null )
        {
            UpdateProcess();
        }
        else if(m_RequestUnlockIdList.Count > 0){
            int id = m_RequestUnlockIdList[0];
            StartUnlock(id);
        }
    }

    public void StartInitialize()
    {
        StartProcess(ProcessMode.INITIALIZE, UpdateInitialize);
        Debug.Log("AchievementControllerBase.StartInitialize()\n");
    }

    public void Unlock(int id)
    {
        // Negative ids are ignored, because -1 is the marker for no unlock in progress.
        if (id < 0)
        {
            return;
        }

        // Duplicates are dropped: an id that is running, already queued or already finished is not
        // queued again.
        if (UnlockId == id || IsRequestedUnlockId(id) || IsPostUnlockId(id))
        {
            return;
        }

        m_RequestUnlockIdList.Add(id);
    }

    public virtual void ResetAllStats()
    {
    }

    //-------------------------------------
    // Utility
    //-------------------------------------

    protected void StartProcess(ProcessMode mode, UpdateFunc func)
    {
        // ErrorCode is reset for each new job, so an error from an earlier job is not reported for
        // this one.
        ErrorCode = ErrorId.OK;
        CurrentProcess = mode;
        UpdateProcess = func;
    }

    protected void EndProcess()
    {
        CurrentProcess = ProcessMode.IDLE;
        UpdateProcess = null;
    }

    protected void StartUnlock(int id)
    {
        UnlockId = id;
        StartProcess(ProcessMode.UNLOCK, UpdateUnlock);
        Debug.Log("AchievementControllerBase.StartUnlock(" + UnlockId + ")\n");
    }

    /// <summary>
    /// Derived classes call this when an unlock completes. It does not call EndProcess, so ending
    /// the job is still left to the caller.
    /// </summary>
    protected virtual void EndUnlock()
    {
        Debug.Log("AchievementControllerBase.EndUnlock()\n");
        m_PostUnlockIdList.Add(UnlockId);
        m_RequestUnlockIdList.Remove(UnlockId);
        UnlockId = -1;
    }
    
    protected bool IsRequestedUnlockId(int id)
    {
        foreach(int request in m_RequestUnlockIdList)
        {
            if (request == id)
            {
                Debug.Log("Achievement ID=" + id + " is already requested.\n");
                return true;
            }
        }
        return false;
    }
    
    protected bool IsPostUnlockId(int id)
    {
        foreach (int post in m_PostUnlockIdList)
        {
            if (post == id)
            {
                Debug.Log("Achievement ID=" + id + " is already unlocked.\n");
                return true;
            }
        }
        return false;
    }
    
    public void ResetPostUnlockIdList()
    {
        // Clearing this list lets previously unlocked ids be requested again.
        if (m_PostUnlockIdList != null) m_PostUnlockIdList.Clear();
    }
}
