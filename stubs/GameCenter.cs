// Stand-in for Game Center through Unity's Social API, a sign-in service not reached from here: sign-in
// succeeds when the network is reachable, and reported progress is kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; }
		bool completed { get; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		public static void ShowDefaultAchievementCompletionBanner(bool value)
		{
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public class LocalUser
		{
			public bool authenticated;

			public void Authenticate(Action<bool> callback)
			{
				authenticated = Application.internetReachability != NetworkReachability.NotReachable;
				callback(authenticated);
			}
		}

		class Achievement : IAchievement
		{
			public string id { get; init; }
			public double percentCompleted;
			public bool completed => percentCompleted >= 100;
		}

		public static readonly LocalUser localUser = new();
		internal static readonly Dictionary<string, double> reported = new();

		public static void LoadAchievements(Action<IAchievement[]> callback) =>
			callback(reported.Select(p => new Achievement { id = p.Key, percentCompleted = p.Value }).ToArray<IAchievement>());

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (localUser.authenticated)
				reported[achievementID] = progress;
			callback(localUser.authenticated);
		}
	}
}
