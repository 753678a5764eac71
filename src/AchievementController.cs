using UnityEngine;

/// <summary>
/// Reports achievements to the platform's achievements service.
/// </summary>
public static class AchievementController {

	public static void UnlockAchievement(string achievementId) {
		Social.ReportProgress(achievementId, 100.0, success => { });
	}
}
