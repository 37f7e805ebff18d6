using UnityEngine;

/// <summary>
/// Sits with PlayFabManager on the object tagged "PlayfabManager"; adds coins to the account's gold
/// and saves it as the "Gold" user data.
/// </summary>
public class CoinsManager : MonoBehaviour
{
	public void AddCoins (int Amount)
	{
		// GoldBars is -1 when login was skipped: there is no account to save to.
		if (PlayFabManager.GoldBars < 0)
		{
			Debug.Log ("Not logged in, coins not saved");
			return;
		}
		PlayFabManager.GoldBars += Amount;
		GetComponent<PlayFabManager> ().SetUserData_SingleKey ("Gold", "" + PlayFabManager.GoldBars);
	}
}
