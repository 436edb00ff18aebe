#if (!UNITY_PS4 && !UNITY_XBOXONE)
#define AVAILABLE_STEAM
#endif
using UnityEngine;
#if AVAILABLE_STEAM
using Steamworks;
#endif

// 実績管理コントローラー(PC版)
public class AchievementController : AchievementControllerBase
{
    // 実績ロックの解除
    enum UnlockPhase
    {
        INIT,   // 初期化
        WAIT,   // Steam Callback待ち
        ERROR,  // エラー
    };

    UnlockPhase m_UnlockPhase;
#if AVAILABLE_STEAM
    Callback<UserAchievementStored_t> m_AchievementStored; // Callback<T>使用に変更
    Callback<UserStatsStored_t> m_UserStatsStored;
#endif
    bool m_bAchievementStored;

    public AchievementController()
    {
        m_UnlockPhase = UnlockPhase.INIT;
        m_bAchievementStored = false;
    }

    string GetAchievementLabel(uint id)
    {
        return "Achievement_" + id;
    }

    protected override void UpdateInitialize()
    {
        Debug.Log("AchievementController.UpdateInitialize()\n");
#if AVAILABLE_STEAM

        if (CommonSceneNetwork.IsSignedIn())
        {
            m_AchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
            m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
        }

#endif
        ErrorCode = ErrorId.OK;
        EndProcess();
    }

    protected override void UpdateUnlock()
    {
        // Steamが初期化されていたら
#if AVAILABLE_STEAM
        if (CommonSceneNetwork.IsSignedIn())
        {
            switch (m_UnlockPhase)
            {
                case UnlockPhase.INIT:
                    Debug.Log("AchievementController.UpdateUnlock(): ID=" + UnlockId + "\n");

                    m_bAchievementStored = false;
                    string label = GetAchievementLabel((uint)UnlockId);
                    // 実績の進捗を標準実績達成にセットする
                    if (SteamUserStats.SetAchievement(label) == true)
                    {
                        Debug.Log("SetAchievement(" + UnlockId + ":" + label + ") succeed.\n");
                        if (SteamUserStats.StoreStats() == true)
                        {
                            Debug.Log("StoreStats succeed\n");
                            m_UnlockPhase = UnlockPhase.WAIT;
                        }
                        else
                        {
                            Debug.Log("StoreStats failure\n");
                            m_UnlockPhase = UnlockPhase.ERROR;
                        }
                    }
                    else
                    {
                        Debug.Log("SetAchievement(" + UnlockId + ":" + label + ") failure.\n");
                        m_UnlockPhase = UnlockPhase.ERROR;
                    }
                    break;
                case UnlockPhase.WAIT:
                    if (m_bAchievementStored == true)
                    {
                        EndUnlock();
                    }
                    break;
                case UnlockPhase.ERROR:
                    EndUnlock();
                    break;
            }
        }
        else
        {
            Debug.Log("SteamManager is not Initialized.  failed to unlock : " + UnlockId);
            EndUnlock();
        }
#endif
    }

    protected override void EndUnlock()
    {
        Debug.Log("AchievementController.EndUnlock()\n");
        base.EndUnlock();
        m_bAchievementStored = false;
        m_UnlockPhase = UnlockPhase.INIT;
        EndProcess();
    }

    public override void ResetAllStats()
    {
#if AVAILABLE_STEAM
        SteamUserStats.ResetAllStats(true);
#endif
        Debug.Log("ResetAllStats\n");
    }

#if AVAILABLE_STEAM
    private void OnAchievementStored(UserAchievementStored_t pCallback)
    {
        Debug.Log("OnAchievementStored: " + pCallback.m_rgchAchievementName + "\n");
    }
    private void OnUserStatsStored(UserStatsStored_t pCallback)
    {
        Debug.Log("OnUserStatsStored: " + pCallback.m_eResult + "\n");
        m_bAchievementStored = true;
    }
#endif
}
