// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the local player's sign-in, which
// answers success (unless a test sets LocalUser.SignInSucceeds = false) with a fixed local player id.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static readonly LocalUser user = new LocalUser();

		public static ILocalUser localUser
		{
			get { return user; }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public class LocalUser : ILocalUser
	{
		public static bool SignInSucceeds = true;

		public bool authenticated { get; private set; }

		public string id
		{
			get { return authenticated ? "local-player" : "0"; }
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = SignInSucceeds;
			Debug.Log("Social: sign-in " + (authenticated ? "succeeded" : "failed"));
			callback?.Invoke(authenticated);
		}

		public void SignOut()
		{
			authenticated = false;
		}
	}
}
