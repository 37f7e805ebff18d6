/*
 * Drives the main-menu screens. It picks the login or main menu on load, plays the login-success
 * and lobby transitions with timed coroutines, and can queue the next multiplayer match.
 * OpenMultiPlayerPanel starts quick matching and, under the shown conditions, a countdown that
 * presses Go on the match panel. Closing the leveling window or deactivating the match panel sets
 * IsCancelNextMatch, which stops that press. Login runs OnLoginSuccesEvent, then its delayed
 * sequence, then GuidToLobby.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class MainMenuGUIControl : MonoBehaviour {

	public GameObject LoginWIndow;
	public GameObject MainMenuWindow;

	[Header("IsOpenMultiPlayer")]
	public MainmenuController Menu;
	public GameObject LeveingPanel;
	public Text CountDownAndLoad;
	public MultiPLayerMenu SwitchToGameMatcher;
	public MatchOptionPanel Matcher;
	private bool IsCancelNextMatch = false;

	
	/// <summary>
	/// Any state past BeforeLogin counts as logged in, and SmoothCameraTransform.status 1 reopens
	/// the multiplayer panel straight away.
	/// </summary>
	void Awake()
	{
		if(PlayFabManager.loginState == PlayFabManager.LoginState.BeforeLogin)
		{
			LoginWIndow.SetActive(true);
			MainMenuWindow.SetActive(false);
		}
		else
		{
			LoginWIndow.SetActive(false);
			MainMenuWindow.SetActive(true);
			if(SmoothCameraTransform.status ==1)
			{
				OpenMultiPlayerPanel();
			}
		}
	}

	public void OpenMultiPlayerPanel()
	{
		Menu.ButtonClicked(0);
		SwitchToGameMatcher.StartQuickMatching();
		
		if(Xpmanager.IsCaculateAndSaveXp == true && InGameController.Networking_Method == 0)
		{
			CountDownAndLoad.gameObject.SetActive(true);
			StartCoroutine(CountDown());
		}
		
	
	}

	IEnumerator CountDown()
	{
				// Random.Range with ints excludes the maximum, so the wait is 5 to 22 seconds;
				// with 5, the label reads 4, 3, 2, 1, 0 and then the loop exits.
				int TotalLeftTime = UnityEngine.Random.Range(5,23);

		while(true)
		{
			yield return new WaitForSeconds(1);
			
			TotalLeftTime--;
				CountDownAndLoad.text="Starting Next Match at " + TotalLeftTime;
			
			// Leaving the match panel counts as cancelling.
			if(Matcher.gameObject.activeInHierarchy == false)
			{
				IsCancelNextMatch = true;
			}
			
			if(TotalLeftTime == 0 || IsCancelNextMatch == true)
			{
					
					break;	
			}
				
		}
		
		// Go is pressed only if nothing cancelled and the panel is still active; the leveling
		// panel hides either way.
		if(IsCancelNextMatch== false && Matcher.gameObject.activeInHierarchy == true)
		{
			Matcher.OnGoPressed();
			LeveingPanel.SetActive(false);
		}
		else
		{
			if(Matcher.gameObject.activeInHierarchy == false)
			{
				Debug.Log("Matcher is not active");
			}
			LeveingPanel.SetActive(false);
			
		}
		

	}

	/// <summary>
	/// Setting the flag makes a running countdown exit at its next one-second tick without pressing
	/// Go.
	/// </summary>
	public void OnCloseLevelingWindow(GameObject ClosedWindow)
	{
		IsCancelNextMatch =true;
		ClosedWindow.SetActive(false);
	}



	// LogInWindow Basic
	[Header("LogInWindowTextUI")]
	public GameObject LogInStatusText;
	public GameObject LoginButton;
	public GameObject HintText;

	// ManiMenu Window Common
	[Header("LogInWindowElementUI")]
	public GameObject Window;
	public GameObject LogInButton;
	public GameObject Fader;




	// Guid to Menu Components
	[Header("GuidToLobbyObjs")]
	public GameObject SpaceWindow;
	[Header("GuidToLobbyObjs")]
	public GameObject EarthCamera;
	[Header("GuidToLobbyObjs")]
	public GameObject StartAnim;
	[Header("GuidToLobbyObjs")]
	public GameObject MenuRoom;
	[Header("GuidToLobbyObjs")]
	public GameObject Marble;

	
	public void OnLoginButtomPressed()
	{
		LoginButton.SetActive(false);
		HintText.SetActive(false);
		

		LogInStatusText.GetComponent<Text>().text=MultiLan.AllStr[99];
	}

	public void OnLoginSuccesEvent()
	{
		Debug.Log("OnLoginSuccesEvent Invoked");
		StartCoroutine(OnLoginSuccesEventDelay());
		
	}

	/// <summary>
	/// Timeline: the window closes and the fader appears, 0.5 s later a 3 s fade starts, 1.5 s
	/// after that the login button hides, then the lobby transition begins.
	/// </summary>
	IEnumerator OnLoginSuccesEventDelay()
	{
		LogInStatusText.GetComponent<Text>().text=MultiLan.AllStr[101];
		LogInButton.GetComponent<Button>().enabled = false;
		Window.GetComponent<Animation>().Play("CloseWIndowAnimation");
		LogInButton.SendMessage("FadeOut",1.0f);
		Fader.SetActive(true);
		
		yield return new WaitForSeconds(0.5f);
		
		Fader.GetComponent<ScreenFade>().FadeOut(3.0f);
		
		yield return new WaitForSeconds(1.5f);
		LogInButton.SetActive(false);
		yield return new WaitForSeconds(0.0f);
		GuidToLobby();
	}

	public void GuidToLobby()
	{
		StartCoroutine(GuidToLobbyDelay());
	}

	/// <summary>
	/// After 1.2 s, swaps the intro objects for the menu room.
	/// </summary>
	IEnumerator GuidToLobbyDelay()
	{
		LogInStatusText.GetComponent<Text>().text=MultiLan.AllStr[102];
		
		yield return new WaitForSeconds(1.2f);
		EarthCamera.SetActive(false);
		StartAnim.SetActive(false);
		MenuRoom.SetActive(true);
		SpaceWindow.SetActive(false);
		Marble.SetActive(false);
	}

	/// <summary>
	/// Goes to the lobby without the login-success animations.
	/// </summary>
	public void SkipLogin()
	{
		StartCoroutine(GuidToLobbyDelay());
		
	}

	public void Quit()
	{
		Application.Quit();
	}
}
