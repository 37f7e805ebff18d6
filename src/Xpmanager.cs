using UnityEngine;

/// <summary>
/// Keeps the account's level from PlayFabManager.Exp, and after a match adds the match's XP to Exp
/// and saves it as the account's "Exp" user data. Sits in the main menu scene. The flag set by the
/// modes is handed back in Start, after MainMenuGUIControl has read it in Awake.
/// </summary>
public class Xpmanager : MonoBehaviour
{
	public static int Level = 1;
	public static bool IsCaculateAndSaveXp;
	public static int XpToAdded;
	public int ExpPerLevel = 1000;

	void Start ()
	{
		if (IsCaculateAndSaveXp)
		{
			// Exp is -1 when login was skipped: there is no account to save to.
			if (PlayFabManager.Exp >= 0)
			{
				PlayFabManager.Exp += XpToAdded;
				FindObjectOfType<PlayFabManager> ().SetUserData_SingleKey ("Exp", "" + PlayFabManager.Exp);
				Debug.Log ("Added " + XpToAdded + " Xp, Exp is now " + PlayFabManager.Exp);
			}
			IsCaculateAndSaveXp = false;
			XpToAdded = 0;
		}
	}

	void Update ()
	{
		// Exp arrives after login (and again after a Google import), so the level follows it.
		Level = LevelCaculator (PlayFabManager.Exp);
	}

	/// <summary>
	/// Level 1 from 0 Exp, one more level every ExpPerLevel.
	/// </summary>
	public int LevelCaculator (int exp)
	{
		return 1 + Mathf.Max (exp, 0) / ExpPerLevel;
	}
}
