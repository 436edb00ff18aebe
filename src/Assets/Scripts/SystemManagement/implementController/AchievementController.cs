/*
 * While enabled, listens for the achievement service's list-download and unlock events and passes
 * the returned achievements to UpdateAchievedState from the base class.
 */
using UnityEngine;
using NetAchievement;

public class AchievementController : ControllerBase {
    
    void OnEnable() {
		NetAchievement.ServiceController.OnRetrieveAchievedList += OnDownloadAchievementsComplete;
		NetAchievement.ServiceController.OnUnlockAchievement += OnUnlockComplete;
    }
    
    void OnDisable() {
		NetAchievement.ServiceController.OnRetrieveAchievedList -= OnDownloadAchievementsComplete;
		NetAchievement.ServiceController.OnUnlockAchievement -= OnUnlockComplete;
    }
    void OnDownloadAchievementsComplete(object sender, NetAchievementEventArgs e) {
        UpdateAchievedState(e.Achievements);
    }
    
    void OnUnlockComplete(object sender, NetAchievementUnlockResultEventArgs e) {
        // An unlock result with no achievements is ignored, so the stored state stays as it was.
        if (e.Achievements.Count == 0) return;
        UpdateAchievedState(e.Achievements);
    }
}
