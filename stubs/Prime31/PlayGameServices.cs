// Stand-in for Prime31's Google Play Games plugin (PlayGameServices, GPGManager, quests).
// Signed out; a sign-in fails unless a test's own call set PlayGameServices.canSignIn. What the
// game posts (scores, achievements, events, screens shown) is recorded for the host.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum GPGQuestState { ACTIVE = 3 }
	public enum GPGQuestMilestoneState { COMPLETED_NOT_CLAIMED = 2 }

	public class GPGQuestMilestone
	{
		public GPGQuestMilestoneState stateEnum;
		public string rewardData;
	}

	public class GPGQuest
	{
		public string questId;
		public GPGQuestState stateEnum;
		public GPGQuestMilestone currentMilestone;
	}

	public static class PlayGameServices
	{
		// The host's side of the service.
		internal static bool signedIn, canSignIn;
		internal static List<GPGQuest> quests = new List<GPGQuest>();
		internal static Dictionary<string, int> events = new Dictionary<string, int>();
		internal static List<string> achievements = new List<string>(), shown = new List<string>();
		internal static List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

		internal static void Reset()
		{
			signedIn = false; canSignIn = false;
			quests.Clear(); events.Clear(); achievements.Clear(); shown.Clear(); scores.Clear();
		}

		static GPGManager Manager { get { return AbstractManager.Instance(ref GPGManager.instance); } }

		public static bool isSignedIn() { return signedIn; }

		public static void authenticate()
		{
			Manager.Answer(() =>
			{
				signedIn = canSignIn;
				if (signedIn) { if (GPGManager.authenticationSucceededEvent != null) GPGManager.authenticationSucceededEvent("player"); }
				else if (GPGManager.authenticationFailedEvent != null) GPGManager.authenticationFailedEvent("sign-in failed");
			});
		}

		public static void attemptSilentAuthentication() { authenticate(); }

		public static void signOut()
		{
			signedIn = false;
			Manager.Answer(() => { if (GPGManager.userSignedOutEvent != null) GPGManager.userSignedOutEvent(); });
		}

		public static void incrementEvent(string eventId, int steps)
		{
			int count;
			events.TryGetValue(eventId, out count);
			events[eventId] = count + steps;
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			if (!achievements.Contains(achievementId)) achievements.Add(achievementId);
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			scores.Add(new KeyValuePair<string, long>(leaderboardId, score));
		}

		public static void showLeaderboard(string leaderboardId) { shown.Add("leaderboard " + leaderboardId); }
		public static void showAchievements() { shown.Add("achievements"); }
		public static void showStateChangedPopup(string questId) { shown.Add("quest " + questId); }

		public static void loadAllQuests()
		{
			List<GPGQuest> all = new List<GPGQuest>(quests);
			Manager.Answer(() => { if (GPGManager.allQuestsLoadedEvent != null) GPGManager.allQuestsLoadedEvent(all); });
		}
	}

	public class GPGManager : AbstractManager
	{
		internal static GPGManager instance;

		public static Action<string> authenticationSucceededEvent;
		public static Action<string> authenticationFailedEvent;
		public static Action userSignedOutEvent;
		public static Action<List<GPGQuest>> allQuestsLoadedEvent;
		public static Action<GPGQuest> questCompletedEvent;
		public static Action<GPGQuestMilestone> questClaimedRewardsForQuestMilestoneEvent;
	}
}
