/*
 * Manages one persistent Photon connection and turns it into a match: connect to a region, join a
 * named or random room filtered by game mode, or create one on failure, then claim an in-game ID
 * and load the match scene. Each player's in-game ID lives in the "GD" player property, and two
 * Hashtables mirror it both ways so that Photon players and in-game IDs can be swapped when
 * sending data or reporting who left. Match traffic is byte arrays sent either through a
 * PhotonView RPC or through raised events with code 0, and both routes hand the bytes to the
 * static IngameConnecter when it is set. Two repeating checks run while in a room: one resolves
 * duplicate in-game IDs, and one hands the master client role to a player with clearly lower ping.
 */
using UnityEngine;
using System.Collections;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class MultiplayerController_PhotonEngine : Photon.PunBehaviour
{
    //Bridge for PhotonView component (PunRPC)
    PhotonView PhotonView_Bridge;

    /// <summary>
    /// Reassigned on every Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static MultiplayerController_PhotonEngine multiplayerController_Photon = null;

    /// <summary>
    /// Counts Awake calls across all instances; only the first one subscribes RecieveEvent to
    /// PhotonNetwork.OnEventCall, so events never reach a handler twice.
    /// </summary>
    private static int ExecutionCount = 0;

    //Error handling
    private string expectedRoomName;        //The expected expectedRoomName
    /// <summary>
    /// Stays -1 until StartAMatch runs; CreateARoom refuses to create a room while it is still -1.
    /// </summary>
    private int expectedGameMode = -1;      //The input expected Gamemode
    private int MapCountWithCurrentMode = -1;
    /// <summary>
    /// Set only when a connect request finds a live connection; OnDisconnectedFromPhoton reads it,
    /// clears it and connects again.
    /// </summary>
    private bool ReconnectWhenDisconnected;

    //ID Transfer List . Help to convert them to each other when needed
    public System.Collections.Hashtable IDTransfer_PtoG = new System.Collections.Hashtable();     //Key: PhotonPlayer, Value: IngameID
    public System.Collections.Hashtable IDTransfer_GtoP = new System.Collections.Hashtable();     //Key: IngameID, Value: PhotonPlayer

    public void Manager_ConnectToRegion()
    {
        // 0 uses the settings asset's region; 1 to 8 pick a fixed cloud region, and 9 or any other
        // value falls to usw, so a stored 3 connects to cae and a stored 42 connects to usw.
        int RegionPreferance = PlayerPrefs.GetInt("CustomRegion", 0);

        // An existing connection is dropped first so the new region or settings take effect; the
        // connect follows once the disconnect is done (OnDisconnectedFromPhoton).
        if (PhotonNetwork.connectionState == ConnectionState.Connected)
        {
            ReconnectWhenDisconnected = true;
            PhotonNetwork.Disconnect();
            return;
        }

        if (RegionPreferance == 0)
        {
            PhotonNetwork.ConnectUsingSettings(GameVersion.CurrentVersion);
        }
        else
        {
            CloudRegionCode regionCode;

            switch (RegionPreferance)
            {
                case 1:
                    regionCode = CloudRegionCode.asia;
                    break;
                case 2:
                    regionCode = CloudRegionCode.au;
                    break;
                case 3:
                    regionCode = CloudRegionCode.cae;
                    break;
                case 4:
                    regionCode = CloudRegionCode.eu;
                    break;
                case 5:
                    regionCode = CloudRegionCode.jp;
                    break;
                case 6:
                    regionCode = CloudRegionCode.sa;
                    break;
                case 7:
                    regionCode = CloudRegionCode.us;
                    break;
                case 8:
                    regionCode = CloudRegionCode.usw;
                    break;
                default:
                case 9:
                    regionCode = CloudRegionCode.usw;
                    break;
            }

            PhotonNetwork.ConnectToRegion(regionCode, GameVersion.CurrentVersion);
        }
    }

    void Awake()
    {
        // The object outlives scene loads, which matters because OnJoinedRoom loads the match
        // scene while this controller must keep receiving Photon callbacks.
        DontDestroyOnLoad(this.gameObject);

        multiplayerController_Photon = this;
        PhotonView_Bridge = GetComponent<PhotonView>();

        if (ExecutionCount == 0)
        {
            PhotonNetwork.OnEventCall += this.RecieveEvent;
            Debug.Log("OnEventCall Added " + ExecutionCount);
        }
        ExecutionCount++;
    }
    void Start()
    {
        // Both checks repeat every 10 seconds and each returns at once unless a room is joined and
        // IngameConnecter is set.
        InvokeRepeating("RegulaerIDCheck", 3f, 10f);
        InvokeRepeating("RegulerCheckPing", 5f, 10f);
    }

    #region Connection And Joining Lobby (If not done during connection)
    public override void OnJoinedLobby()
    {
        Debug.Log("We Have Joined The Lobby!");
    }
    #endregion

    #region Starting or Joining A Match & Creating A Room
    static public InGameController IngameConnecter = null;

    /// <summary>
    /// A null RoomName joins any room whose "Md" property equals GameMode, an empty string fails at
    /// once, and any other name joins that room; join failures continue in CreateARoom, which
    /// reuses the expected values saved here.
    /// </summary>
    public void StartAMatch(int GameMode, int MapCount, string RoomName)
    {
        // Cleared here so that no match callbacks go to a controller from an earlier match while
        // the new room is being set up.
        IngameConnecter = null;

        if (PhotonNetwork.connectionState == ConnectionState.Connected)
        {
            MatchOptionPanel.MatchingStatus = MultiLan.AllStr[276];
            expectedGameMode = GameMode;
            MapCountWithCurrentMode = MapCount;
            expectedRoomName = RoomName;
            Hashtable ExpectedRoomProperties = new Hashtable() { { "Md", GameMode } };

            if (RoomName == null)
            {
                // Only "Md" is used as a filter, and CreateARoom lists it in
                // CustomRoomPropertiesForLobby, which is what makes it available for this match.
                PhotonNetwork.JoinRandomRoom(ExpectedRoomProperties, 0);
                Debug.Log("Random Match");
            }

            else if (RoomName == string.Empty)
            {
                MatchOptionPanel.RoomSetUpFaild = true;
                MatchOptionPanel.MatchingStatus = MultiLan.AllStr[277];
            }
            else
            {
                // A false return means the request was never sent, so no join-failed callback will
                // come and the failure has to be reported here.
                bool JoinRequestSent = PhotonNetwork.JoinRoom(RoomName);
                Debug.Log("Room Match");
                if (!JoinRequestSent)
                {
                    MatchOptionPanel.RoomSetUpFaild = true;
                    MatchOptionPanel.MatchingStatus = MultiLan.AllStr[278];
                }
            }
        }
        else
        {
            MatchOptionPanel.MatchingStatus = MultiLan.AllStr[279];

            Debug.Log("Not Connected to lobby yet.");
            // Try to connect again if we aren't already connecting.
            if (PhotonNetwork.connectionState != ConnectionState.Connecting)
            {
                Manager_ConnectToRegion();
            }

            // Reaching the lobby may take a while, so keep trying
            StartCoroutine(WaitForLobbyConnection(GameMode, MapCount, RoomName));
        }
    }

    /// <summary>
    /// Polls every 0.5 s and gives up after the 21st check, about 10.5 s, since Count must exceed
    /// 20 before the loop breaks.
    /// </summary>
    IEnumerator WaitForLobbyConnection(int GameMode, int MapCount, string RoomName)
    {
        int Count = 0;
        while (!PhotonNetwork.insideLobby)
        {
            yield return new WaitForSeconds(0.5f);
            Count += 1;

            if (Count > 20)
            {
                break;
            }
        }

        if (PhotonNetwork.insideLobby)
        {
            //We did it!
            StartAMatch(GameMode, MapCount, RoomName);
        }
        else
        {
            MatchOptionPanel.RoomSetUpFaild = true;
            MatchOptionPanel.MatchingStatus = "Failed to connect to lobby.";
        }
    }

    void OnPhotonJoinRoomFailed()
    {
        Debug.Log("Can't join A Room witth name : " + expectedRoomName + "room!  Let's create One");
        CreateARoom();
    }

    void OnPhotonRandomJoinFailed()
    {
        Debug.Log("Can't join random room!  Let's create One");
        CreateARoom();
    }

    /// <summary>
    /// Creates a room with expectedRoomName, which is still null when a random join failed, and
    /// gives it the mode and a random map in its properties so that OnJoinedRoom can read both
    /// back.
    /// </summary>
    void CreateARoom()
    {
        if (expectedGameMode != -1)
        {
            MatchOptionPanel.MatchingStatus = MultiLan.AllStr[280];

            // The int overload excludes the upper bound: with MapCountWithCurrentMode at 4 the map
            // index is 0, 1, 2 or 3.
            int MapRandom_ = Random.Range(0, MapCountWithCurrentMode);

            //Options
            RoomOptions roomOptions = new RoomOptions();
            // Mode 2 allows 8 players; mode 0 and every other mode allow 6.
            switch (expectedGameMode)
            {
                case 0:
                    roomOptions.MaxPlayers = 6;
                    break;
                case 2:
                    roomOptions.MaxPlayers = 8;
                    break;
                default:
                    roomOptions.MaxPlayers = 6;
                    break;
            }
            roomOptions.CustomRoomPropertiesForLobby = new string[] { "Md" };

            roomOptions.CustomRoomProperties = new Hashtable() { { "Md", expectedGameMode }, { "Mp", MapRandom_ } };

            PhotonNetwork.CreateRoom(expectedRoomName, roomOptions, null);
        }
        else
        {
            MatchOptionPanel.MatchingStatus = MultiLan.AllStr[281];
            MatchOptionPanel.RoomSetUpFaild = true;
            Debug.LogError("expectedGameMode is unsigned");
        }
    }
    public override void OnCreatedRoom()
    {
        //OnCreatedRoom - called on the client that created the room, after OnCreateRoom and OnJoinedRoom are complete.
        MatchOptionPanel.MatchingStatus = MultiLan.AllStr[282];

        Debug.Log("We have created a room.");
    }

    public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        MatchOptionPanel.MatchingStatus = MultiLan.AllStr[283];
        MatchOptionPanel.RoomSetUpFaild = true;
        Debug.LogError("expectedGameMode is unsigned");
    }

    #endregion

    #region Set up Room & In-Game id
    public override void OnJoinedRoom()
    {
        MatchOptionPanel.MatchingStatus = MultiLan.AllStr[284];

        // Both casts need the "Md" and "Mp" room properties, which CreateARoom sets on every room
        // it makes.
        int Mode = (int)PhotonNetwork.room.customProperties["Md"];
        int Map = (int)PhotonNetwork.room.customProperties["Mp"];
        Debug.Log("We have joined a room. Mode = " + Mode + ", Map = " + Map);

        InGameController.Networking_Method = 0;

        // This client's "GD", "MS" and "TB" entries are reset to null before a new in-game ID is
        // chosen.
        Hashtable MyGameData = new Hashtable() { { "GD", null }/*GD:IngameID*/, { "MS", null }, { "TB", null } };
        PhotonNetwork.player.SetCustomProperties(MyGameData);

        MatchOptionPanel.MatchingStatus = MultiLan.AllStr[285];

        // The search reads the "GD" properties of the players already in the room; -1 means all
        // ten IDs are taken, so the client leaves and marks setup as failed.
        int InGameID = SearchForAvailableInGameID();
        if (InGameID == -1)
        {
            MatchOptionPanel.MatchingStatus = MultiLan.AllStr[286];
            PhotonNetwork.LeaveRoom();
            MatchOptionPanel.RoomSetUpFaild = true;
            Debug.LogError("Fails to find an available In game id");
        }
        else
        {
            MatchOptionPanel.IsSetUpCompleted = true;

            // Publishing "GD" raises OnPhotonPlayerPropertiesChanged on each client, and that
            // rebuilds the ID maps there.
            MyGameData = new Hashtable() { { "GD", InGameID } };
            PhotonNetwork.player.SetCustomProperties(MyGameData);
            Debug.Log("My In game id is " + PhotonNetwork.player.customProperties["GD"]);

            MatchOptionPanel.IsSettingUpRoom = false;

            MatchOptionPanel.MatchingStatus = MultiLan.AllStr[287];

            // The scene is loaded with the mode and map read from the room, so every player in it
            // loads the same map.
            LoadScneneUtility.LoadSceneWithLoadingScreen(Mode, Map, -1);
        }
    }

    /// <summary>
    /// Returns the lowest ID from 0 to 9 that no listed player holds in "GD": with IDs 0 and 2 in
    /// use it returns 1, and with 0 through 9 all taken it returns -1. Two players who join at
    /// nearly the same time can pick the same ID, and RegulaerIDCheck settles that later.
    /// </summary>
    private int SearchForAvailableInGameID()
    {
        int ReturnID = -1;

        for (int i = 0; i < 10; i++)
        {
            bool Avaliable = true;

            //loop through all player in the list for checking if one of them has the same in that
            for (int c = 0; c < PhotonNetwork.playerList.Length; c++)
            {
                if (PhotonNetwork.playerList[c].customProperties.ContainsKey("GD") && (int)PhotonNetwork.playerList[c].customProperties["GD"] == i)
                {
                    Avaliable = false;
                    break;
                }
            }

            if (Avaliable == true)
            {
                //Unique id found
                ReturnID = i;
                break;
            }
        }
        return ReturnID;
    }
    #endregion

    #region Players Properties Update
    public override void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
    {
        PhotonPlayer player = playerAndUpdatedProps[0] as PhotonPlayer;
        Hashtable CP = playerAndUpdatedProps[1] as Hashtable;

        //Check if the custom properties update of photon player is IngameID related
        if (IDTransfer_PtoG.ContainsKey(player) && CP.ContainsKey("GD"))
        {
            if ((int)IDTransfer_PtoG[player] != (int)CP["GD"])
                UpdateIDHashTables();//Change the hash table
        }
        else if (!IDTransfer_PtoG.ContainsKey(player) && CP.ContainsKey("GD"))
        {
            UpdateIDHashTables();//Change the hash table
        }

        Debug.Log("Custom Properties is changed");
    }
    /// <summary>
    /// Builds both maps again from scratch. Players without "GD" are left out, and when two players
    /// share an ID the first in playerList keeps it in IDTransfer_GtoP while the second is logged.
    /// </summary>
    public void UpdateIDHashTables()
    {
        //Just to be safe
        IDTransfer_PtoG.Clear();
        IDTransfer_GtoP.Clear();

        //Prepare the ID list
        foreach (PhotonPlayer player in PhotonNetwork.playerList)
        {
            if (player.customProperties.ContainsKey("GD"))
            {
                //PtoG
                if (!IDTransfer_PtoG.Contains(player))
                {
                    IDTransfer_PtoG.Add(player, player.customProperties["GD"]);
                }
                else
                {
                    Debug.Log("Something weird happen. The photon player shouldn't be repeated! ");
                }

                //GtoP
                if (!IDTransfer_GtoP.Contains(player.customProperties["GD"]))
                {
                    IDTransfer_GtoP.Add(player.customProperties["GD"], player);
                }
                else
                {
                    Debug.Log("In Game ID Conflict, In game ID: " + player.customProperties["GD"]);
                }
            }

            else
            {
                Debug.LogError("fuction 'UpdateIDHashTables'_ PID: " + player.ID + " has no GID. Maybe it's still searching for it?");
            }
        }

        Debug.Log("Ingame ID list updated");
    }
    #endregion

    #region Connection & Player Left
    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        if (IngameConnecter != null)
        {
            IngameConnecter.HowManyPlayers = PhotonNetwork.playerList.Length;
        }
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer DisconnectedPlayer)
    {
        if (IngameConnecter != null)
        {
            IngameConnecter.HowManyPlayers = PhotonNetwork.playerList.Length;

            // The lookup has to come before UpdateIDHashTables at the end, because the rebuild
            // drops the player who left and the in-game ID is lost with it.
            if (IDTransfer_PtoG.ContainsKey(DisconnectedPlayer))
            {
                int DisconnectedInGameID = (int)IDTransfer_PtoG[DisconnectedPlayer];
                IngameConnecter.OnPlayerLeft(DisconnectedInGameID);
            }
            else
            {
                Debug.Log("Disconnected player is not in the IDTransfer_PtoG table");
            }
        }
        else
        {
            Debug.LogError("IngameConnecter not signed");
        }

        UpdateIDHashTables();
    }

    public override void OnDisconnectedFromPhoton()
    {
        Debug.Log("OnDisconnectedFromPhoton called!");

        if (MatchOptionPanel.IsSettingUpRoom)
        {
            MatchOptionPanel.RoomSetUpFaild = true;
            MatchOptionPanel.MatchingStatus = MultiLan.AllStr[290];
        }

        if (IngameConnecter != null)
        {
            IngameConnecter.OnDisconnectFromServer("Disconnected from server");
        }

        // Finishes the reconnect begun in Manager_ConnectToRegion, and clears the flag first so
        // that only one extra connect happens.
        if (ReconnectWhenDisconnected)
        {
            ReconnectWhenDisconnected = false;
            Manager_ConnectToRegion();
        }
    }
    public override void OnLeftRoom()
    {
        Debug.Log("We have left the room");

        if (IngameConnecter != null)
        {
            IngameConnecter.OnDisconnectFromServer("Leaving room");
        }
    }
    public override void OnPhotonMaxCccuReached()
    {
        Debug.LogError("Photon Cloud Max CCU Reached");
    }
    #endregion

    #region Leave Room
    public void LeaveRoom()
    {
        Debug.Log("Leave room function invoked");
        // When no room is joined, the in-game side is still told so that it can shut down the
        // match.
        if (PhotonNetwork.inRoom)
        {
            PhotonNetwork.LeaveRoom();
        }
        else
        {
            Debug.Log("Already Left Room!");
            if (IngameConnecter != null)
            {
                IngameConnecter.OnDisconnectFromServer("Leaving room");
            }
        }
    }
    #endregion

    #region Game Member Sending sync
    /// <summary>
    /// -1 sends to all other players; any other value is looked up in IDTransfer_GtoP, so the
    /// receiver must already be in the map.
    /// </summary>
    public void SendRPC(byte[] PackedData, int RecieverIGD)
    {
        if (RecieverIGD == -1)
        {
            //Send this byte array to everyone
            PhotonView_Bridge.RPC("RecieveRPC", PhotonTargets.Others, PackedData);
        }
        else
        {
            //Send this byte array to a specific player
            PhotonView_Bridge.RPC("RecieveRPC", (PhotonPlayer)IDTransfer_GtoP[RecieverIGD], PackedData);
        }
    }

    /// <summary>
    /// Called by name through PhotonView_Bridge.RPC, so the method name must stay "RecieveRPC" on
    /// all clients.
    /// </summary>
    [PunRPC]
    public void RecieveRPC(byte[] DataRiecieve)
    {
        if (IngameConnecter != null)
        {
            IngameConnecter.RecievedByteCode(DataRiecieve);
        }
    }
    #endregion
    #region Raise Event -> New Version (Package)
    public void SendPackedData(bool IsReliable, int Reciever, byte[] PackedData)
    {
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions();
        // -1 goes to every other player, while a known in-game ID is turned into that player's
        // Photon actor number; an unknown ID sends nothing.
        if (Reciever == -1)
        {
            raiseEventOptions.Receivers = ReceiverGroup.Others;
        }
        else if (IDTransfer_GtoP.Contains(Reciever))
        {
            raiseEventOptions.TargetActors = new int[1] { ((PhotonPlayer)IDTransfer_GtoP[Reciever]).ID };
        }
        else
        {
            Debug.Log("GID : " + Reciever + "is not in the IDTransfer_GtoP Hash Table keys");
            return;
        }

        // Event code 0 is the only code that RecieveEvent passes on, so the two have to match.
        PhotonNetwork.RaiseEvent(0, PackedData, IsReliable, raiseEventOptions);
    }

    /// <summary>
    /// Subscribed once in Awake; the sender ID is not used, so the payload alone has to tell the
    /// in-game side who sent it.
    /// </summary>
    private void RecieveEvent(byte eventcode, object content, int senderid)
    {
        //Recieve the package from multiplayer controller
        if (eventcode == 0)
        {
            if (IngameConnecter != null)
            {
                IngameConnecter.RecievedByteCode((byte[])content);
            }
            else
            {
                Debug.LogError("IngameConnecter is unsigned");
            }
        }
    }
    #endregion
    #region Errror/Exception Handling

    #region PhotonNetwork.SetMasterClient Fails
    /// <summary>
    /// Settles duplicate in-game IDs: when another player holds this client's ID, the side with the
    /// higher actor ID gives way. With actors 2 and 5 both on ID 3, actor 5 takes a free ID,
    /// publishes it and rebuilds its identity, while actor 2 keeps ID 3.
    /// </summary>
    private void RegulaerIDCheck()
    {
        if (IngameConnecter != null && PhotonNetwork.inRoom)
        {
            Debug.Log("RegulaerIDCheck invoked");
            foreach (PhotonPlayer player in PhotonNetwork.playerList)
            {
                //If the in gameid of the player in this loop is same as my in game id and it's not me
                if (player.customProperties.ContainsKey("GD")
                    && (int)player.customProperties["GD"] == IngameConnecter.MyIndex
                    && player != PhotonNetwork.player)
                {
                    Debug.Log("In game ID confliction detected!");

                    if (PhotonNetwork.player.ID > player.ID)
                    {
                        //The player with higher id loses
                        IngameConnecter.AddMessageToLog("detected general id confliction.", false);

                        //Get an available in game id
                        int InGameID = SearchForAvailableInGameID();

                        //Try to set it
                        Hashtable MyGameData = new Hashtable() { { "GD", InGameID } };
                        PhotonNetwork.player.SetCustomProperties(MyGameData);

                        //Regenerate myself
                        IngameConnecter.RegenerateMyIdentity(InGameID);

                        // One reassignment per check is enough, because the new ID has already
                        // left this client's old conflict behind.
                        break;
                    }
                }
            }
        }
    }
    #endregion
    #region Ping Indicator For Choosing Master Client
    System.Collections.Hashtable EachPlayerPing = new System.Collections.Hashtable();
    /// <summary>
    /// The master client publishes its ping as "La"; any other client asks for the master role when
    /// its own ping plus 30 ms is still below that value. With "La" at 120, a 80 ms client
    /// qualifies because 110 &lt; 120, but a 95 ms client does not because 125 is not below 120.
    /// </summary>
    private void RegulerCheckPing()
    {
        if (IngameConnecter != null && PhotonNetwork.inRoom)
        {
            int MyPing = PhotonNetwork.GetPing();
            if (PhotonNetwork.masterClient == PhotonNetwork.player)
            {
                //I am the master client
                //Save my ping to the custom properties
                Hashtable MyGameData = new Hashtable() { { "La"/*Latency*/, MyPing } };
                PhotonNetwork.player.SetCustomProperties(MyGameData);
            }
            else
            {
                //Compare my ping to the master clients ping
                if (PhotonNetwork.masterClient.customProperties.ContainsKey("La") && (MyPing + 30) < (int)PhotonNetwork.masterClient.customProperties["La"])
                {
                    //My ping have to be at least 30ms lower than the master client's ping so switching master client is beneficial 
                    if (IngameConnecter.IsReadyToBeMasterClient)
                    {
                        PhotonNetwork.SetMasterClient(PhotonNetwork.player);
                    }
                }
            }
        }
    }
    #endregion

    #endregion
}
