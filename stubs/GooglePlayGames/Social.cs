// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms.ILocalUser, the sign-in half only:
// Social.localUser is the Google Play Games player (see PlayGamesPlatform).
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static SocialPlatforms.ILocalUser localUser { get { return GooglePlayGames.PlayGamesPlatform.Instance.localUser; } }
	}
}
