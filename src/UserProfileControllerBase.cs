/*
 * Base for platform user-profile controllers: it keeps a list of user profiles in which a profile
 * is marked current through m_isCurrent, and it runs one multi-frame process at a time. Initialize
 * and StartGame only record a mode and an update delegate through StartProcess. The owner's
 * per-frame Update then calls that delegate, which a subclass implements, on each call until
 * EndProcess sets the mode back to IDLE and clears the delegate. IsWorking reports whether such a
 * process is pending. SetCurrent replaces the whole list with one current profile, while
 * SetCurrentFromUsers marks a matching entry inside the existing list. The pause and sign-in
 * callbacks are only stored here for subclasses to use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class UserProfileControllerBase
{
    public delegate void funcPauseOn(bool isConntected);
    public delegate void funcSignedInOn(int id);
    /// <summary>
    /// These callbacks are registered through SetPauseOn and SetSignedInOn. This class never
    /// invokes them, and they stay null until set.
    /// </summary>
    protected funcPauseOn m_funcPauseOn;
    protected funcSignedInOn m_funcSignedInOn;
    protected UpdateFunc m_funcUpdate;

    /// <summary>
    /// ユーザープロファイル情報
    /// </summary>
    protected List<UserProfile> m_users = new List<UserProfile>();
    /// <summary>
    /// Starts idle with no update delegate, so Update does nothing until Initialize or StartGame is
    /// called.
    /// </summary>
    public UserProfileControllerBase()
    {
        m_processMode = eProcessMode.IDLE;
        m_funcUpdate = null;
    }
    public void SetPauseOn(funcPauseOn func)
    {
        m_funcPauseOn = func;
    }
    public void SetSignedInOn(funcSignedInOn func)
    {
        m_funcSignedInOn = func;
    }

    /// <summary>
    /// 各動作状態
    /// </summary>
    public enum eProcessMode
    {
        IDLE,           // 待機中
        INITIALIZE,     // 初期化
        STARTGAME,      // ゲーム直前にユーザー情報更新
    }
    /// <summary>
    /// 現在の動作状態
    /// </summary>
    protected eProcessMode m_processMode
    {
        get;
        set;
    }

    /// <summary>
    /// ユーザー情報取得
    /// </summary>
    /// <returns></returns>
    public List<UserProfile> GetUsers()
    {
        // Returns the live list rather than a copy, so callers see later changes and any change
        // they make affects this controller.
        return m_users;
    }

    /// <summary>
    /// 処理中かどうか
    /// </summary>
    /// <returns></returns>
    public bool IsWorking()
    {
        if (m_processMode == eProcessMode.IDLE) { return false; }
        return true;
    }

    /// <summary>
    /// 現在アクティブユーザーが存在するか
    /// </summary>
    /// <returns></returns>
    public bool IsCurrentUser()
    {
        foreach (UserProfile prof in m_users)
        {
            if (prof.m_isCurrent)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 現在アクティブユーザーの情報を取得する
    /// </summary>
    /// <param name="profile"></param>
    /// <returns></returns>
    public bool GetCurrentUser(ref UserProfile profile)
    {
        // Returns the first profile flagged current. When none is found, profile is left untouched
        // and the method returns false.
        foreach (UserProfile prof in m_users)
        {
            if (prof.m_isCurrent)
            {
                profile = prof;
                return true;
            }
        }
        Debug.Log("CurrentUser not found  m_users : " + m_users.Count);
        return false;
    }

    /// <summary>
    /// 現在ユーザー情報をユーザーリストから設定する
    /// </summary>
    /// <param name="index"></param>
    /// <param name="id"></param>
    /// <param name="netId"></param>
    /// <param name="name"></param>
    /// <param name="pad"></param>
    public void SetCurrentFromUsers(int index, uint id, string netId, string name, uint pad)
    {
        Debug.Log("in Set Current From Users " + index + " " + id + " " + netId + " " + name + " " + pad + "   m_users : " + m_users.Count);
        // Every flag is cleared first, so when no entry has the given id the list ends with no
        // current user.
        foreach (UserProfile user in m_users)
        {
            user.ResetCurrent();
        }
        foreach (UserProfile user in m_users)
        {
            Debug.Log("index:"+index+"=="+user.m_index+ " id:" + id + "==" + user.m_id);
            // Entries are matched by id only. Every entry with that id is marked current and
            // overwritten with the passed fields, so duplicate ids would all become current.
            if (user.m_id == id)
            {
                user.m_isCurrent = true;
                user.m_index = index;
                user.m_id = id;
                user.m_netId = netId;
                user.m_name = name;
                user.m_pad = pad;
            }
        }
    }

    /// <summary>
    /// 現在ユーザー情報を直接設定する
    /// </summary>
    /// <param name="index"></param>
    /// <param name="id"></param>
    /// <param name="netId"></param>
    /// <param name="name"></param>
    /// <param name="pad"></param>
    public void SetCurrent(int index, uint id, string netId, string name, uint pad)
    {
        Debug.Log("in Set Current " + index + " " + pad + " " + id + " " + netId + " " + name + "   m_users : " + m_users.Count);
        UserProfile prof = new UserProfile();
        prof.Set(index, id, netId, name, pad, false);
        prof.m_isCurrent = true;

        // Replaces the whole list, so any previously stored profiles are dropped and the new
        // profile is the only entry.
        m_users.Clear();
        m_users.Add(prof);
    }

    /// <summary>
    /// ユーザー・コントローラーを切り替える処理
    /// </summary>
    public virtual void ProcessChangeUserOrController()
    {
    }

    /// <summary>
    /// アカウント画面を開く
    /// </summary>
    /// <param name="isBack"></param>
    public virtual void OpenAccountSelector(bool isBack)
    {
    }

    /// <summary>
    /// 初期化開始
    /// </summary>
    public void Initialize()
    {
        StartProcess(eProcessMode.INITIALIZE, UpdateInitialize);
    }
    /// <summary>
    /// 初期化中の更新処理
    /// </summary>
    protected abstract void UpdateInitialize();

    /// <summary>
    /// ゲーム直前処理
    /// </summary>
    public void StartGame()
    {
        StartProcess(eProcessMode.STARTGAME, UpdateStartGame);
    }
    /// <summary>
    /// ゲーム直前更新処理
    /// </summary>
    protected abstract void UpdateStartGame();

    /// <summary>
    /// プロセスのスタート
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="func"></param>
    protected void StartProcess(eProcessMode mode, UpdateFunc func)
    {
        // This only records the state; nothing runs until the next Update call.
        m_processMode = mode;
        m_funcUpdate = func;
    }

    /// <summary>
    /// プロセスの終了
    /// </summary>
    protected void EndProcess()
    {
        m_processMode = eProcessMode.IDLE;
        m_funcUpdate = null;
    }

    public void Update()
    {
        // Both checks are needed because EndProcess clears the delegate together with the mode,
        // and a null delegate is skipped rather than called.
        if (m_processMode != eProcessMode.IDLE)
        {
            if (m_funcUpdate != null)
            {
                m_funcUpdate();
            }
        }
    }

    /// <summary>
    /// コントローラーの設定
    /// </summary>
    public virtual void SetController()
    {
    }

    /// <summary>
    /// ユーザー数の取得
    /// </summary>
    /// <returns></returns>
    public abstract int GetCountUsers();

    // 更新処理用
    public delegate void UpdateFunc();
}
