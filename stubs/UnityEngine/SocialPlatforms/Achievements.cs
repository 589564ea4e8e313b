// Stand-in of the Unity engine for running the scripts here: the achievement interfaces of
// UnityEngine.SocialPlatforms (nothing implements them here: no one is signed in).
using System;

namespace UnityEngine.SocialPlatforms {
	public interface IAchievement {
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		bool hidden { get; }
		DateTime lastReportedDate { get; }
		void ReportProgress(Action<bool> callback);
	}

	public interface IAchievementDescription {
		string id { get; set; }
		string title { get; }
		string achievedDescription { get; }
		string unachievedDescription { get; }
		bool hidden { get; }
		int points { get; }
	}
}
