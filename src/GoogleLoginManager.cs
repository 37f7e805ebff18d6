using UnityEngine;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// Signs in to Google Play Games and reads the old progress from the saved game SavedGameName,
/// whose bytes are the UTF-8 text "Exp,Gold". LoadedGPGSExp and LoadedGPGSGold stay -1 until it is
/// read; an empty saved game gives 0 and 0.
/// </summary>
public class GoogleLoginManager : MonoBehaviour
{
	public static int LoadedGPGSExp = -1;
	public static int LoadedGPGSGold = -1;
	public string SavedGameName = "PlayerProgress";

	public void GPGSLogin_DownloadData ()
	{
		LoadedGPGSExp = -1;
		LoadedGPGSGold = -1;
		PlayGamesPlatform.InitializeInstance (new PlayGamesClientConfiguration.Builder ().EnableSavedGames ().Build ());
		PlayGamesPlatform.Activate ();
		Social.localUser.Authenticate (success => {
			if (!success)
			{
				Debug.LogError ("Google Play sign-in failed");
				return;
			}
			PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution (SavedGameName, DataSource.ReadCacheOrNetwork,
				ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpened);
		});
	}

	void OnSavedGameOpened (SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status != SavedGameRequestStatus.Success)
		{
			Debug.LogError ("Can't open the saved game: " + status);
			return;
		}
		PlayGamesPlatform.Instance.SavedGame.ReadBinaryData (game, OnSavedGameRead);
	}

	void OnSavedGameRead (SavedGameRequestStatus status, byte[] data)
	{
		if (status != SavedGameRequestStatus.Success)
		{
			Debug.LogError ("Can't read the saved game: " + status);
			return;
		}
		string[] ExpAndGold = Encoding.UTF8.GetString (data).Split (',');
		int Exp = 0, Gold = 0;
		if (ExpAndGold.Length == 2)
		{
			int.TryParse (ExpAndGold[0], out Exp);
			int.TryParse (ExpAndGold[1], out Gold);
		}
		LoadedGPGSExp = Exp;
		LoadedGPGSGold = Gold;
		Debug.Log ("Google Play data: Exp " + Exp + ", Gold " + Gold);
	}
}
