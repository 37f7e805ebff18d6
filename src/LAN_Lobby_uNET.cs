/*
 * Drives the LAN lobby menu. It cycles the game mode and map choices, and shows or hides the main,
 * join and lobby panel groups. Hosting and joining go through the network manager that Start finds
 * by tag, in two steps: StartHost or JoinServer registers this lobby with the manager and starts
 * networking, and the manager later calls back OnServerStarted or OnJoinServer to open the lobby
 * panel. UIStatus records which panel is showing (0 main, 1 join, 2 lobby) so OnBackButtonPressed
 * undoes the right one. StoreIP is static, so the last address typed survives across instances of
 * this menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class LAN_Lobby_uNET : MonoBehaviour 
{
	private static string StoreIP = "192.168.XX.X";

	public string[] ModeList;
	public Text ModeDisplayedText;
	private int ModeIndex;
	private int MapIndex;

	//=====GUI BUTTON Setting====
	public GameObject MultiPlayers_Menu;
	public GameObject MultiPlayer_Root;          //For BackToTheRootMenu
	public int UIStatus;

	//The Lobby
	public LAN_MultiplayerInGameController_uNET uNET_NetworkMannager; 

	public GameObject StarGameButtomGroup;       //For BackToTheRootMenu

	[Header ("Join Server")]
	public GameObject JoinGroup;
	public InputField GetIp;
	public InputField NickName;

	[Header ("-----Lobby-----")]
	public GameObject LobbyGroup;
	public Text ShowIP;
	public Text TotalPlayer;

	//Map Select
	public string[] MapNames;
	public Text MapNameDesplayed;

	public void Start ()
	{
		uNET_NetworkMannager = GameObject.FindGameObjectWithTag("uNET_LANManager").GetComponent<LAN_MultiplayerInGameController_uNET>(); //Search Tag to find Netowork mannager, we currently only have one LAN mannager.
	
		// Set Mode name
		ModeList[0] = MultiLan.AllStr[304];
		ModeList[1] = MultiLan.AllStr[305];


		// MapIndex starts at 0, so the first entry of MapNames shows, although OnChangeMap reads
		// its names from the loading screen lists instead.
		MapNameDesplayed.text = MapNames[MapIndex];
		GetIp.text = StoreIP;
	}

	public void OnChangeMode()
	{
		ModeIndex++;

		// With two modes, index 1 steps to 2 and wraps back to 0.
		if (ModeIndex >= ModeList.Length)
		{
			ModeIndex = 0;
		}
		
		ModeDisplayedText.text = ModeList[ModeIndex];
		
		// Set to -1 so the increment in OnChangeMap lands on 0, the first map of the new mode.
		MapIndex = -1;  //Get Maps to next mode;
		OnChangeMap();
	}

	public void OnChangeMap()
	{
		// With three deathmatch maps, MapIndex 2 steps to 3 and wraps to 0.
		MapIndex++;
		// Stays displayed if ModeIndex is neither 0 nor 1; MapIndex then keeps counting up without
		// wrapping.
		string MapName = "Error";       

		switch(ModeIndex)
		{
		case 0:
			if (MapIndex >= LoadScneneUtility.loadingScreen_Static.DeathMatch_MapNames.Length)
			{
				MapIndex = 0;
			}

			MapName = LoadScneneUtility.loadingScreen_Static.DeathMatch_MapNames[MapIndex];
			break;

		case 1:
			if (MapIndex >= LoadScneneUtility.loadingScreen_Static.TeamDeathMatch_MapNames.Length)
			{
				MapIndex = 0;
			}
			
			MapName = LoadScneneUtility.loadingScreen_Static.TeamDeathMatch_MapNames[MapIndex];
			break;
		}

		MapNameDesplayed.text = MapName;
	}

	private void OnEnable () 
	{
		// Restores the nickname that JoinServer saved.
		if (PlayerPrefs.HasKey("LocalNickName"))
		{
			NickName.text = PlayerPrefs.GetString("LocalNickName");
		}
	}
	
	public void OnBackToMP ()
	{
		MultiPlayers_Menu.SetActive(true);
		StarGameButtomGroup.SetActive(false);		
		
		// ObjWithBackFun is reached through the type, so this assignment affects every user of
		// ToolBar_Back.
		ToolBar_Back.ObjWithBackFun = MultiPlayer_Root;

		Debug.Log ("aertaertSDWASDW");
	}

	public void OnJoinBack ()
	{
		UIStatus = 0;
		JoinGroup.SetActive(false);
		StarGameButtomGroup.SetActive(true);
		
		ToolBar_Back.ObjWithBackFun = this.gameObject;    //Back to tool bar...
	}

	public void OnLobbyBack ()
	{
		UIStatus = 0;
		// DisConnect stops the host or client after a one-second delay, so the panels switch
		// before networking has ended.
		uNET_NetworkMannager.DisConnect();
		StarGameButtomGroup.SetActive(true);
		JoinGroup.SetActive(false);
		LobbyGroup.SetActive(false);
		
		ToolBar_Back.ObjWithBackFun = this.gameObject;    //Back to tool bar...
	}

	public void OnBackButtonPressed ()
	{
		// UIStatus values other than 0, 1 and 2 do nothing.
		switch (UIStatus)
		{
		case 0:                      //main menu
			OnBackToMP();
			break;
		case 1:                      //join
			OnJoinBack();           
			break;
		case 2:                      //lobby
			OnLobbyBack();
			break;
		}
	}

	public void SwitchGUIStatus (int Status)
	{
		switch (Status)
		{
		case 0:          //Back to main
			StarGameButtomGroup.SetActive(true);
			JoinGroup.SetActive(false);
			LobbyGroup.SetActive(false);	
			
			UIStatus = 0;
			break;
		case 1:          //To Join
			JoinGroup.SetActive(true);
			StarGameButtomGroup.SetActive(false);
			LobbyGroup.SetActive(false);
			
			UIStatus = 1;
			ToolBar_Back.ObjWithBackFun = this.gameObject;
			break;
		case 2:          //Lobby
			LobbyGroup.SetActive(true);
			JoinGroup.SetActive(false);
			StarGameButtomGroup.SetActive(false);
			
			// Copied before the lobby opens, so the manager holds the typed nickname rather than
			// the stored one.
			uNET_NetworkMannager.MyName = NickName.text;
			UIStatus = 2;
			ToolBar_Back.ObjWithBackFun = this.gameObject;
			break;
		// Status 3, like any unlisted value, leaves the panels and UIStatus unchanged.
		case 3:		
			break;
		}
	}

	public void JoinServer ()
	{
		// Saved before connecting, so OnEnable refills the nickname next time even if the
		// connection fails.
		PlayerPrefs.SetString("LocalNickName" , NickName.text);

		// Must run before connecting, because the manager's OnClientConnect calls back
		// LobbyManager.OnJoinServer.
		uNET_NetworkMannager.GetLANLobby(this);
		uNET_NetworkMannager.ConnectToServer (GetIp.text, 25001);  //Start the client, port is 25001

		StoreIP = GetIp.text;
	}

	public void OnJoinServer ()
	{
		uNET_NetworkMannager.MyName = NickName.text;

		SwitchGUIStatus (2);
		UIStatus = 2;
	}

	public void StartHost ()
	{
		StarGameButtomGroup.SetActive(false);
		
		// Must run before starting, because OnStartHost calls OnServerStarted and writes
		// TotalPlayer on the registered lobby.
		uNET_NetworkMannager.GetLANLobby(this);
		uNET_NetworkMannager.StartTheServer (25001, 8); //Start the server, Max player 8, Port 25001, include client self.
	}

	public void OnServerStarted ()
	{
		Debug.Log ("Openning Lobby");
		SwitchGUIStatus(2);  //Lobby

		Debug.Log ("Testtt " + Network.player.ipAddress);
		ShowIP.text = MultiLan.AllStr[146] + " " + Network.player.ipAddress; //"Your IP: "
	}

	public void StartTheGame ()
	{
		int GameMode = 0;
		
		// The game mode numbers skip 1: ModeIndex 1 sends 2, and any other index sends 0. MapIndex
		// is sent as the position in that mode's map list chosen by OnChangeMap.
		switch (ModeIndex)
		{
		case 0:
			GameMode = 0;                    // 0 is for Deathmatch 
			break;
			
		case 1:
			GameMode = 2;                    // 2 is for TDM 
			break;
		}
		
		uNET_NetworkMannager.DataTransferer.SendLoadSceneMessage(GameMode, MapIndex);  //GameMode & Map Index
	}
}
