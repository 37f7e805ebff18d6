// Stand-in for the Google Play Games plugin (GooglePlayGames.PlayGamesPlatform, PlayGamesClientConfiguration,
// the real-time invitations and the saved games): the local player always signs in, the saved games are files
// under EngineHost.DataDir, and the invitations waiting are only those the host adds. Answers come a frame later.
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;
		static readonly List<Invitation> invitations = new List<Invitation>();

		static PlayGamesPlatform()
		{
			EngineHost.Resetting += () => { instance = null; invitations.Clear(); };
		}

		public static bool DebugLogEnabled;

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance.Configuration = configuration; }

		public static PlayGamesPlatform Activate() { return Instance; }

		public PlayGamesClientConfiguration Configuration;
		public readonly PlayGamesLocalUser localUser = new PlayGamesLocalUser();
		public readonly IRealTimeMultiplayerClient RealTime = new RealTimeClient();
		public readonly ISavedGameClient SavedGame = new SavedGameClient();

		public void Authenticate(Action<bool> callback) { localUser.Authenticate(callback); }

		public bool IsAuthenticated() { return localUser.authenticated; }

		/// <summary>Host-facing: an invitation from that player waits until the next EngineHost.Reset.</summary>
		public static void AddInvitationForHost(string inviterName)
		{
			invitations.Add(new Invitation { InvitationId = "invitation-" + (invitations.Count + 1), Inviter = new Participant { DisplayName = inviterName } });
		}

		/// <summary>Host-facing: no invitation waits any more.</summary>
		public static void ClearInvitationsForHost() { invitations.Clear(); }

		/// <summary>Host-facing: the file that holds the saved game of that name (absent or empty: no data).</summary>
		public static string SavedGamePath(string name)
		{
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return Path.Combine(EngineHost.DataDir, "gpgs-saved-" + name + ".bin");
		}

		class RealTimeClient : IRealTimeMultiplayerClient
		{
			public void GetAllInvitations(Action<Invitation[]> callback)
			{
				Invitation[] waiting = invitations.ToArray();
				EngineHost.Later(() => callback(waiting));
			}
		}

		class SavedGameClient : ISavedGameClient
		{
			/// <summary>
			/// The data source and the conflict strategy are ignored here, and the open always
			/// succeeds for a signed-in player. The real plugin reads from the cache or the network
			/// as asked and settles conflicts by the chosen strategy.
			/// </summary>
			public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
				Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				bool signedIn = Instance.IsAuthenticated();
				EngineHost.Later(() => {
					if (signedIn)
						callback(SavedGameRequestStatus.Success, new Metadata { Filename = filename });
					else
						callback(SavedGameRequestStatus.AuthenticationError, null);
				});
			}

			public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
			{
				EngineHost.Later(() => {
					string path = SavedGamePath(metadata.Filename);
					completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
				});
			}

			/// <summary>
			/// The metadata update is ignored and the same metadata is handed back. The real plugin
			/// applies the update and returns the new metadata.
			/// </summary>
			public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
				Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				EngineHost.Later(() => {
					File.WriteAllBytes(SavedGamePath(metadata.Filename), updatedBinaryData ?? new byte[0]);
					if (callback != null) callback(SavedGameRequestStatus.Success, metadata);
				});
			}
		}

		class Metadata : ISavedGameMetadata
		{
			public string Filename { get; set; }
			/// <summary>
			/// Every opened saved game reports itself open for good in this stub. In the real
			/// plugin this follows the game's state.
			/// </summary>
			public bool IsOpen { get { return true; } }
		}
	}

	/// <summary>The signed-in player (Social.localUser once the platform is active).</summary>
	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public string userName { get { return authenticated ? "Local Player" : ""; } }
		/// <summary>
		/// Every signed-in player gets this one fixed id, where the real plugin gives the player's
		/// own Google Play Games id.
		/// </summary>
		public string id { get { return authenticated ? "g0000000001" : ""; } }

		public void Authenticate(Action<bool> callback)
		{
			EngineHost.Later(() => {
				authenticated = true;
				if (callback != null) callback(true);
			});
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

	public struct PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

		public bool EnableSavedGames { get; private set; }

		public class Builder
		{
			bool savedGames;
			public Builder EnableSavedGames() { savedGames = true; return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { EnableSavedGames = savedGames }; }
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Participant
	{
		public string DisplayName;
	}

	public class Invitation
	{
		public string InvitationId;
		public Participant Inviter;
	}

	public interface IRealTimeMultiplayerClient
	{
		void GetAllInvitations(Action<Invitation[]> callback);
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

	public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		bool IsOpen { get; }
	}

	public struct SavedGameMetadataUpdate
	{
		public class Builder
		{
			/// <summary>
			/// Both setters drop their argument, so the built update carries no description or
			/// played time. The real builder records them for the commit.
			/// </summary>
			public Builder WithUpdatedDescription(string description) { return this; }
			public Builder WithUpdatedPlayedTime(TimeSpan playedTime) { return this; }
			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(); }
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	}
}
