// Stand-in for Google Play Games' PlayGamesPlatform: activation and sign-out of the local player (UnityEngine.Social).
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get { return instance ?? (instance = new PlayGamesPlatform()); }
		}

		public static PlayGamesPlatform Activate()
		{
			if (DebugLogEnabled)
				Debug.Log("PlayGamesPlatform activated");
			return Instance;
		}

		public void SignOut()
		{
			((LocalUser)Social.localUser).SignOut();
		}
	}
}
