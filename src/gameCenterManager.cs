/*
 * Handles Game Center achievements on iPhone only and destroys itself on any other platform. When
 * the device is online and the user is not yet signed in, it authenticates the local user. On
 * success it caches the IDs of achievements already completed, so later reports for those are
 * skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class gameCenterManager : MonoBehaviour
{
	/// <summary>
	/// Filled asynchronously after authentication, so reports made before the load finishes are not
	/// filtered.
	/// </summary>
	private List<string> completedAchievementsList;
	public gameCenterManager()
	{
		completedAchievementsList = new List<string>();
	}
	
	public virtual void Start()
	{
		Debug.Log("Starting game center handling.");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
			Debug.Log("Running on iOS device. Initializing.");
			if (!Social.localUser.authenticated && Application.internetReachability != NetworkReachability.NotReachable)
			{
				// Turns on the iOS banner shown when an achievement completes.
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Debug.Log("Network available, processing to authentication.");
				Social.localUser.Authenticate(new Action<bool>(this.ProcessAuthentication));
			}
		}
		else
		{
			Debug.Log("Not on iOS device. Self-destroying.");
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
	
	public virtual void ProcessAuthentication(bool success)
	{
		if (success)
		{
			Debug.Log("User Authenticated.");
			Social.LoadAchievements(achievementsList => {
				foreach (IAchievement achievement in achievementsList)
				{
					if (achievement.completed)
						completedAchievementsList.Add(achievement.id);
				}
			});
		}
		else
			Debug.LogError("Failed to authenticate.");
	}
	
	public virtual void ReportAchievementProgress(string achievementId, float ratio)
	{
		// A ratio near zero is ignored. Other ratios are scaled to a percentage, so 0.25 reports
		// 25.
		if (this.completedAchievementsList.Contains(achievementId) || Mathf.Approximately(ratio, 0.0f))
			return;
		Social.ReportProgress(achievementId, (double) (ratio * 100f), result => {
			if (result)
				Debug.Log("Successfully reported achievement " + achievementId + " with progress " + ratio * 100f);
			else
				Debug.Log("Failed to report achievement");
		});
	}
}
