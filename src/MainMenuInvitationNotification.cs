using UnityEngine;
using UnityEngine.UI;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

public class MainMenuInvitationNotification : MonoBehaviour 
{
	public Image InvitationNotice;

	void Start()
	{		
		InvitationNotice.enabled = false;

		InvokeRepeating("CheckInvitation", 1, 1.2f);
	}

	public void OpenInvitationBox()
	{
	}
	
	public void CheckInvitation()
	{
		// Polled every 1.2 seconds after a one-second delay; the badge shows while any invitation is
		// pending and hides as soon as the list comes back empty.
		PlayGamesPlatform.Instance.RealTime.GetAllInvitations((invites) =>
		                                                               {
			Debug.Log("Got " + invites.Length + " invites");

			if(invites.Length > 0)
			{
				InvitationNotice.enabled = true;
			}
			else 
			{
				InvitationNotice.enabled = false;
			}
		});
	}
}
