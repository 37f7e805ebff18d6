/*
 * Extends Unity's UNET NetworkManager to run a LAN match. It starts a host or a client, keeps
 * per-connection tables on the server, and reports events back to the registered LAN_Lobby_uNET.
 * The three ten-slot arrays are indexed by connection ID, so they hold entries only for IDs 0 to
 * 9. When a client connects, the server counts it, updates the lobby's player text, and after 1.5
 * seconds sends the client its ID through DataTransferer. A null InGameControl means the match is
 * still in the lobby; when it is set, disconnects and player counts go to the in-game side.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking ;
using UnityEngine.SceneManagement;

public class LAN_MultiplayerInGameController_uNET : NetworkManager
{
	public LAN_Lobby_uNET LobbyManager;
	public InGameController InGameControl; //Just be a flag to trigger action
	public NetworkTransporting_uNET DataTransferer;

	public NetworkClient MyClient;

	//Players
	public NetworkConnection  [] AllConnection = new NetworkConnection[10];
	public string[] 			 AllPlayersName = new string[10];
	public int 				TotalPlayer;
	public bool []					IsPlayerConnected = new bool[10];
	public string MyName = "Zorvan";
	public int MyIndex = -1; //Index Start From 0

	/// <summary>
	/// True once every delayed ID send started by OnServerConnect has run.
	/// </summary>
	public bool IsAllCientSigned;
	int UnsignedClients;

	private void Start ()
	{
		if (PlayerPrefs.HasKey("LocalNickName"))
		{
			// Same PlayerPrefs key that the lobby's JoinServer writes.
			MyName = PlayerPrefs.GetString("LocalNickName");
		}
	}

	public void GetLANLobby (LAN_Lobby_uNET Lobby)
	{
		LobbyManager = Lobby;
	}

	/// <summary>
	/// Start The Server
	/// </summary>
	public void StartTheServer (int Port, int MaxPlayer)
	{
		// A port of -1 keeps whatever port is already set on the manager.
		if (Port != -1)
		{
			this.networkPort = Port;
		}

		this.maxConnections = MaxPlayer;
		// NetworkManager.StartHost invokes the OnStartHost override below, which resets the tables
		// and opens the lobby.
		this.StartHost();
	}

	/// <summary>
	/// Callback.
	/// 
	/// </summary>
	public override void OnStartHost()  
	{
		AllConnection = new NetworkConnection[10];
		IsPlayerConnected = new bool[10];
		
		for (int i = 0; i < IsPlayerConnected.Length; i ++)
		{
			IsPlayerConnected[i] = false;
			// AllPlayersName is not reallocated like the other two arrays, only filled with
			// placeholder names.
			AllPlayersName[i] = "AAA";
		}
		
		TotalPlayer = 0;
		// Null marks the lobby state for the disconnect and connect handlers.
		InGameControl = null;
		LobbyManager.OnServerStarted();
		LobbyManager.TotalPlayer.text = MultiLan.AllStr[141] + " " + TotalPlayer;
	}

	public void DisConnect ()
	{
		Debug.Log ("GPP");
		Network.Disconnect(600);
		StartCoroutine(DelayAndLeave());
	}

	IEnumerator DelayAndLeave ()
	{
		yield return new WaitForSeconds(1);

		// Host is checked first because a host also runs a local client.
		if (NetworkServer.active)
		{
			base.StopHost();
			Debug.Log ("Stopping Host");
		}
		else if (NetworkClient.active)
		{
			base.StopClient();
		}

		// Returns to the MainMenu scene only when leaving a running match.
		if (InGameControl != null)
		{
			SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
		}
	}

	public override void OnServerDisconnect (NetworkConnection conn)
	{
		// Clears the slot so that a later connect with the same ID is counted again in
		// OnServerConnect.
		IsPlayerConnected[conn.connectionId] = false;
		TotalPlayer--;

		LobbyManager.TotalPlayer.text = MultiLan.AllStr[141] + " " + TotalPlayer;
		Debug.Log ("A client is disconnected, ID is " + conn.connectionId + ", Left TotalPlayer: " + TotalPlayer);
		
		if (InGameControl != null )
		{
			DataTransferer.SendPlayerCount(TotalPlayer);
			DataTransferer.SendSomeoneHasDisconnect(conn.connectionId);
		}
	}

	public override void OnClientDisconnect(NetworkConnection conn)  //Client-side only.
	{
		Debug.Log ("We have disconnected from server, the connection ID is " + conn.connectionId);
		// In the lobby, OnLobbyBack resets the panels and also calls DisConnect.
		if (InGameControl == null)
		{
			LobbyManager.OnLobbyBack();
		}
		
		if (InGameControl != null )
		{
			InGameControl.OnDisconnectFromServer ("Lost connection to server.");
		}
	}

	public void ConnectToServer (string IpAddress, int Port)
	{
		this.networkAddress = IpAddress;

		if (Port != -1)
		{
			this.networkPort = Port;
		}

		this.StartClient();
	}

	public override void OnStartClient(NetworkClient client)
	{
	}

	public override void OnServerConnect(NetworkConnection conn)
	{
		base.OnServerConnect(conn);
		Debug.Log ("New Client ID: " + conn.connectionId);
		AllConnection[conn.connectionId] = conn;
		
		// Guards against counting the same connection ID twice.
		if (!IsPlayerConnected[conn.connectionId])
		{
			IsPlayerConnected[conn.connectionId] = true;
			TotalPlayer++;
			Debug.Log ("Current Total Player : " + TotalPlayer);
			LobbyManager.TotalPlayer.text = MultiLan.AllStr[141] + " " + TotalPlayer;
			if (InGameControl != null)
			{
				DataTransferer.SendPlayerCount(TotalPlayer);
			}
			
			// Stays false until every delayed ID send finishes, each 1.5 seconds after its connect.
			IsAllCientSigned = false;
			UnsignedClients++;
			StartCoroutine(SendClientID_Delay(conn.connectionId));
		}
	}

	IEnumerator SendClientID_Delay (int ID)
	{
		yield return new WaitForSeconds(1.5f);
		DataTransferer.SendIDToClient(ID);
		// Two clients connecting 0.5 s apart raise UnsignedClients to 2; the first send drops it
		// to 1 (false), the second to 0 (true).
		IsAllCientSigned = --UnsignedClients == 0;
	}

	public override void OnClientConnect(NetworkConnection conn)
	{
		// client is the base manager's client that StartClient or StartHost created.
		DataTransferer.Init(client, this);
		MyClient = client;

		LobbyManager.OnJoinServer();
		Debug.Log ("XXMy Client ID is " + client.connection.connectionId);
		InGameControl = null;
	}

	public void AAAStartServerButton ()
	{
		// Same port and player limit that the lobby's StartHost uses.
		StartTheServer (25001, 8);
	}

	public void AAAStartClientButton ()
	{
		// Connects to this machine through the loopback address.
		ConnectToServer ("127.0.0.1", 25001);
	}
}
