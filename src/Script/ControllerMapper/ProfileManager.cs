/*
 * Serves user profile and account operations as static calls that all forward to one shared
 * UserProfileController, so all profile state lives in that single controller. The three
 * current-user getters build a new UserProfile, let GetCurrent fill it by reference, and return
 * one of its fields. When GetCurrent returns false they fall back to 0 or an empty string.
 */
using System.Collections.Generic;

public class ProfileManager
{
    /// <summary>
    /// Built once when the class is first used and never reassigned, so every static method here
    /// reads and changes the same controller.
    /// </summary>
    private static UserProfileController m_userProfile = new UserProfileController();

    public static bool IsWorking()
    {
        return m_userProfile.IsWorking();
    }

    public static int GetUserMax()
    {
        // Fixed at 1 and not taken from the controller, unlike GetCountUsers.
        return 1;
    }
    //ユーザプロファイル数
    public static int GetCountUsers()
    {
        return m_userProfile.GetCountUsers();
    }
    //アカウント選択画面で選択できるユーザを取得
    public static List<UserProfile> GetUsers()
    {
        return m_userProfile.GetUsers();
    }

    //アカウントセレクタを開く ダイアログのコールバック中は不可
    public static void OpenAccountSelector( bool isBack = true)
    {
        m_userProfile.OpenAccountSelector(isBack);
    }

    public static void SetPauseOn(UserProfileControllerBase.funcPauseOn func)
    {
        m_userProfile.SetPauseOn(func);
    }

    public static void SetSignedInOn(UserProfileControllerBase.funcSignedInOn func)
    {
        m_userProfile.SetSignedInOn(func);
    }

    public static void Initialize()
    {
        m_userProfile.Initialize();
    }
    public static void Update()
    {
        m_userProfile.Update();
    }
    //ゲーム起動時に一度だけ呼ぶ
    public static void StartGame()
    {
        m_userProfile.StartGame();
    }
    //ポーズ後に呼ぶ
    public static void ProcessChangeUserOrController()
    {
        m_userProfile.ProcessChangeUserOrController();
    }

    //プロファイルは現在選ばれているユーザのものか
    public static bool IsCurrent()
    {
        return m_userProfile.IsCurrentUser();
    }

    //現在選ばれているユーザのプロファイルを取得
    public static bool GetCurrent(ref UserProfile profile)
    {
        return m_userProfile.GetCurrentUser(ref profile);
    }

    //現在選ばれているユーザのIDを取得　
    public static ulong GetCurrentId()
    {
        UserProfile profile = new UserProfile();
        // The field is read only when GetCurrent succeeds, so a failed lookup returns 0 whatever
        // the fresh profile was set to.
        if (GetCurrent(ref profile))
        {
            return profile.m_id;
        }
        return 0;
    }
    //現在選ばれているユーザのNetId取得
    public static string GetCurrentNetId()
    {
        UserProfile profile = new UserProfile();
        // On failure this returns an empty string, which callers cannot tell apart from a current
        // user whose net id is empty.
        if (GetCurrent(ref profile))
        {
            return profile.m_netId;
        }
        return string.Empty;
    }
    //現在選ばれているユーザの表示名を取得
    public static string GetCurrentName()
    {
        UserProfile profile = new UserProfile();
        if (GetCurrent(ref profile))
        {
            return profile.m_name;
        }
        return string.Empty;
    }

    public static void SetController()
    {
        m_userProfile.SetController();
    }
}
