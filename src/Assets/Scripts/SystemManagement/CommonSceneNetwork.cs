/*
 * Holds process-wide single instances of the network system and of the achievement, leaderboard
 * and presence controllers in static fields, created on request and kept for the rest of the run.
 * CreateAll builds them in a fixed order, with the net system started before the controllers begin
 * initializing. Each Create method checks its own field or flag, so repeat calls do nothing.
 * SetPresence walks the user profiles and asks the presence controller to upload a state for each
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonSceneNetwork
{
    /// <summary>
    /// Stays null until CreateNetSystem or GetNetSystem runs; IsInitialized and IsSignedIn read it
    /// without that check.
    /// </summary>
    private static NetSystem m_netSystem;
    /// <summary>
    /// StatsController and AppStatus are created through static calls that return nothing, so these
    /// flags are the only record that creation happened.
    /// </summary>
    private static bool m_isCreateStatsController;
    private static bool m_isCreateAppStatus;
    private static AchievementController m_achievementController;
    private static Leaderboard.Controller m_leaderboardController;
    private static PresenceController m_presenceController;

    static public void CreateAll()
    {
        CreateNetSystem();
        CreateAchievementController();
        CreateLeaderboardController();
        CreateAppStatus();
        CreateStatsController();
        CreatePresenceController();
    }

    static public void CreateNetSystem()
    {
		if (m_netSystem == null) {
			m_netSystem = new NetSystem ();
			m_netSystem.Start (false);
		}
    }
    
    /// <summary>
    /// Builds the net system on first use, whereas the controller getters return null until their
    /// Create method has run.
    /// </summary>
    static public NetSystem GetNetSystem()
    {
		if (m_netSystem == null) {
			CreateNetSystem ();
		}
        return m_netSystem;
    }
    static public bool IsInitialized()
    {
        return m_netSystem.IsInitialized();
    }
    static public bool IsSignedIn()
    {
        return m_netSystem.IsSignedIn();
    }
    
    static public void CreateStatsController()
    {
        if (!m_isCreateStatsController){
            StatsController.Create();
            m_isCreateStatsController = true;
        }
        
    }
    static public void CreateAppStatus()
    {
        if (!m_isCreateAppStatus) {
            AppStatus.Create();
            m_isCreateAppStatus = true;
        }
    }

    static public void CreateAchievementController()
    {
        if (m_achievementController == null) {
            m_achievementController = new AchievementController();
            m_achievementController.StartInitialize();
        }
    }
    static public AchievementController GetAchievementController()
    {
        return m_achievementController;
    }
    static public void CreateLeaderboardController() {
        if (m_leaderboardController == null) {
            m_leaderboardController = new Leaderboard.Controller();
            m_leaderboardController.StartInitialize();
        }
    }
    static public Leaderboard.Controller GetLeaderboardController() {
        return m_leaderboardController;
    }
    
    static public void CreatePresenceController()
    {
        if (m_presenceController == null) {
            m_presenceController = new PresenceController();
        }
    }
    static public PresenceController GetPresenceController()
    {
        return m_presenceController;
    }
    static public void SetPresence(bool isPlaying)
    {
        // Only the current profile can be marked PLAYING, and only when isPlaying is true; every
        // other profile is sent as IDLE. For example, two users with the second current and
        // isPlaying true give IDLE, then PLAYING.
        List<UserProfile> users = ProfileManager.GetUsers();
        foreach(UserProfile profile in users) {
            PresenceControllerBase.PresenceId mode = PresenceControllerBase.PresenceId.IDLE;
            if (profile.m_isCurrent) {
                if (isPlaying) {
                    mode = PresenceControllerBase.PresenceId.PLAYING;
                }
            }
			// CreatePresenceController must have run first, because this getter does not create
			// the controller.
			GetPresenceController ().StartUploadPresence (profile.m_index, mode);
        }
    }
};
