// Stand-in for the platform's social services behind UnityEngine.Social (sign-in, scores,
// achievements): each call is logged and answered at once. Sign-in is accepted unless a test says no.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>The player's answer to the sign-in prompt; only a test sets it to false.</summary>
		public static bool signInAccepted = true;
		static LocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }

		/// <summary>Succeeds only for a signed-in player.</summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Social: report score " + score + " to " + board + (user.authenticated ? "" : " refused: not signed in"));
			callback(user.authenticated);
		}

		public static void ShowAchievementsUI() { Debug.Log("Social: achievements shown"); }

		internal static void Reset()
		{
			signInAccepted = true;
			user = new LocalUser();
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = signInAccepted;
				Debug.Log("Social: sign-in " + (authenticated ? "accepted" : "declined"));
				callback(authenticated);
			}
		}
	}
}
