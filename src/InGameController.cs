using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;

public class InGameController : MonoBehaviour {
    [Header("Ultility var")]
    public int MyIndex = -1;//index is used which player am i in the room.
    public int ChosenCharacter;//Which character was chosen.
    public int HowManyPlayers;//self-expanation
    private byte[] MyIndexBC = new byte[4];//This is a pre-make of 4 byte of the myIndex. Thus, any way sending it require a 4 byte of MyIndex then I just need to block Copy this to the byte[] will do.
    public int TeamPicked=-1;
    /// <summary>
    /// Static, so it keeps its value across scene loads: 0 Photon, 1 uNET, -1 none.
    /// </summary>
    public static int Networking_Method = -1;
    public static int MyIndexStatic=-1;
    public static int ServerDeviceIndex = 0;//Device index of the server.
    /// <summary>
    /// Per-player arrays are sized 18, so in-game indexes run 0 to 17.
    /// </summary>
    public bool[] HasJoined = new bool[18];//self-explanation
    public string[] PlayerNames = new string[18] { null,  null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null};//Self-explanation
    [Header("uNET Utility var")]
    public LAN_MultiplayerInGameController_uNET LAN_uNETManager;
    [Header("PhotonEngine Utility Var")]
    public MultiplayerController_PhotonEngine photonNetworking;


    [Header("MultiPlayerGameSetting")]
    public float RoundStartTime;

    public GameObject LocalPLayer;
    public int HowManySpawnPoint;
    Vector2 scale;
    public GameObject[] PlayersPrefab;//List of all character in game

	public Transform[] SpawnPlaces;//Character spawn of game
    public bool IsAutoRespawn = true;//self-expalanatory
    public float AutoRespawnTime = 10;
    ///////////////////////////////////////////////
    ///AllPlayerCharPrefabID Lists
    //All the characters data that call when they got instantiate. The character may change so .
    //IF character id is not equal <- to id i have already instatiate, destroy that and reinstantite the corresponding character.
    public GameObject[] AllPlayersChar = new GameObject[18];//all character
	/// <summary>
	/// -1 means no character is built for that index. InitiatePlayer compares against this.
	/// </summary>
	public int[] AllPlayerCharPrefabID = new int[18]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1, -1, -1, -1, -1, -1, -1, -1};//self-explatory.
	private Dictionary<int,Delegate> ReceiverByCode = new Dictionary<int, Delegate>();//Create Function dictionary.

	private float baseW = 1280;//Do Not Touch
	private float baseH = 720;//Do Not Touch
    public bool UpdatePosEnabled;


	/// <summary>
	/// Transform version Settings..Hope It can be simply sync 
	/// </summary>
	private float UpdateStatusRate=0.09f;//Sending Update Rate in Time.
	/// <summary>
	/// SmoothDamp state per remote player, kept between frames.
	/// </summary>
	private Vector3[] velocity=new Vector3[18];//Remote PLayer Smoothing Velocity
	public Vector3[] PlayersLastPos = new Vector3[18];//Self-Explantory
	public Quaternion[] PlayerLastRot = new Quaternion[18];//QuartonRotation where remote player need head to.
    public Transform CameraPivot;
    private Vector3 Last;//Last received remote position.
    private Quaternion Rot;//Last received remote rotation.


    /// <summary>
    /// Health manger,
    /// </summary>
    ///////////////////////////////////////////////
	public int PlayerTotalHealth = 225;//how much health I want my player to have.
	public static int[] PlayersHealth = new int[18];//Self-explanation
    public bool AutoRestoreHealth = true;//Self-explanation
    public float AutoRestoreHealthTime = 20.0f;//How long the health restore after
    public float[] LastAttackedTime = new float[20];//Last time each player was attacked.

    /// <summary>
    /// Player Death Controller
    /// </summary>
    public bool[] IsPlayerDead = new bool[18];//Self-explatory
    private float[] LastDeadTime = new float[18];//Last time each player died.



    /// <summary>
    /// Scoring Display and Display Message Setting
    /// </summary>
    ///////////////////////////////////////////////
    public float RemoveMessageTime = 3.5f;//How long the message stay on the top-left display.
    public int[] EveryPlayerScore=new int[18];//Save Every player score.
    public int[] TeamScore=new int[2] { 0,0};//This array is actually unnesessary.

    /// <summary>
    /// This are the particle that syncronize
    /// </summary>
    ///////////////////////////////////////////////
    public GameObject[] ObjectManageList = new GameObject[30];//Used to control some object that needed control. Like hand grenade, or some destroyable that needed syncronize.
    public GameObject[] ObjForCreate; //Used for same reason as above
    public int TeamAScore;//self-explanation
    public int TeamBScore;//self-explanation
    public int[] TeamBelongs = new int[18];//Not In use, Redacted
    public List<int> TeamAPlayerList = new List<int>();//In use
    public List<int> TeamBPlayerList = new List<int>();//in use
    private int[] PlayersBelongTeam = new int[18];//Not in use
    [Header("TeamDeathMatchData")]
    public int[] PlayerTeam = new int[20] { -1,-1, -1, -1, -1, -1, -1, -1, -1, -1, -1 ,-1,-1,-1,-1,-1,-1,-1,-1,-1};
	public string[] AddScoreMessage;//Hold For Score Addition Message
    public int MinHieght = 300;
    public GUISkin BasicSkin;

    public bool IsReadyToBeMasterClient;//Not in use, Planed for receive something that required for master client.
    private int MessageSpace=36;
    private List<string> GameLogMessage = new List<string>();

    /// <summary>
    /// Some particle has to pre-made, so I use a pre-made particle to display it.
    /// </summary>
    [Header("PreCreatedParticles")]
    public GameObject[] Pre;
    private int bulletid = 0;

    /// <summary>
    /// Ten per type, matching the loop in GenerateParticleCach and the wrap in GetBulletParticle.
    /// </summary>
    public GameObject[] Concretecache = new GameObject[10];
    public GameObject[] Woodcache = new GameObject[10];
    public GameObject[] Metalcache = new GameObject[10];
    public GameObject[] Dirtcache = new GameObject[10];
    public GameObject[] Bloodcache = new GameObject[10];
	public GameObject[] untaggedcache = new GameObject[10];


    //BULLET HIT PARTICLE DISCLAIMER
    //IN ORDER TO CALL BULLET PARTICLE, THE CODE HAS TO BE CALLED ON A LOCAL PLAYER.(WILL BE RESOLVED)

    #region Network Transmission Message Control

    private void SendData(bool IsReliable, int Reciever, byte[] DataToSend) 
    {//This to determine which method to use to send data to target device.
        // 0 selects Photon and 1 selects uNET. Any other value sends nothing and runs nothing
        // locally.
        if (Networking_Method == 0)
        {
            // A receiver of -1 means everyone. The packet is then also dispatched on this device,
            // so every receive handler runs on the sender too. That is why handlers that act on
            // remote characters skip MyIndex.
            if (Reciever == -1)
            {
                photonNetworking.SendPackedData(IsReliable, -1, DataToSend);
                RecievedByteCode(DataToSend);
            }
            else
            {
                photonNetworking.SendPackedData(IsReliable, Reciever, DataToSend);
            }
        }
        else if (Networking_Method == 1)
        {
            // A broadcast is dispatched locally after sending here as well. Sends to one receiver
            // never run on this device.
            LAN_uNETManager.DataTransferer.SendNetworkMessage(DataToSend, IsReliable, Reciever);
            if (Reciever == -1)
            {
                RecievedByteCode(DataToSend);
            }
        }
    }

    /////////////////////////////////////////////
    ////////This is the function that get master client and return it  in target type.
    /////Has to be used when needed to send to Only master client.
    /// Only Master client has power to destroy hand grenade.
    public int GetMasterClient() //This is the function that get master client and return it  in target type.
    {
        if (Networking_Method == 0)
        {
            // If the master is not in the mapping, my own index is returned. Callers comparing the
            // result with MyIndex then treat this device as master.
            if (!photonNetworking.IDTransfer_PtoG.ContainsKey(PhotonNetwork.masterClient))
            {
                Debug.LogError("Can't cast master client Pid to gameID. Returning my own in game id");
                return MyIndex;
            }
            else
            {
                return (int)photonNetworking.IDTransfer_PtoG[PhotonNetwork.masterClient];
            }
        }
        else if (Networking_Method==1)
        {
            // The uNET host is always index 0, matching ServerDeviceIndex.
            return 0;
        }
        // -1 when no networking method is set.
        return -1;
    }

    public void LeaveRoom()
    {
        if (Networking_Method == 0)
        {
            photonNetworking.LeaveRoom();
        }
        else if (Networking_Method==1)
        {
            LAN_uNETManager.DisConnect();
        }
    }

    public void OnDisconnectFromServer(string LogMessage_OnScreen)
    {
        AddMessageToLog(MultiLan.AllStr[113] + " - " + LogMessage_OnScreen, false);
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu", UnityEngine.SceneManagement.LoadSceneMode.Single);
    }

    public void OnPlayerLeft(int LeftPlayerIndex)
    {
        Debug.Log("In Game Controller, OnPlayerLeft, ID: " + LeftPlayerIndex);
        if (HasJoined[LeftPlayerIndex])//If that player actually joined -> meaning that if he leave when he is instantiator
        {
            HasJoined[LeftPlayerIndex] = false;//set his flag to false;
            AllPlayerCharPrefabID[LeftPlayerIndex] = -1;//Set that index char id to -1
            Destroy(AllPlayersChar[LeftPlayerIndex]);//Destory that player
            AllPlayersChar[LeftPlayerIndex] = null;//Set it to empty.
            // Built before the name is cleared below.
            AddMessageToLog(PlayerNames[LeftPlayerIndex] + MultiLan.AllStr[11], false);
            PlayerNames[LeftPlayerIndex] = null;//Set his display name to empty.
            PlayerTeam[LeftPlayerIndex] = -1;//In team controller mode, set being team to null.
            EveryPlayerScore[LeftPlayerIndex] = 0;//Set score to 0
            gameObject.SendMessage("OnPlayerLeft", LeftPlayerIndex, SendMessageOptions.DontRequireReceiver);//tell miscco that someone left.
        }
        // My own index leaving re-runs my identity with the same index, which re-announces my
        // character and my team.
        if (LeftPlayerIndex == MyIndex)//This is the case that I left, It relegenrate my identity because relogin thorugh normal photon engine network doesnt get new disconner id.
        {
            RegenerateMyIdentity(MyIndex);
        }
    }
    public void RegenerateMyIdentity(int NewInGameID)
    {
        MyIndex = NewInGameID;
        MyIndexStatic = MyIndex;
        // MyIndexBC must follow MyIndex, since every packet that carries my index copies these
        // bytes.
        MyIndexBC = BitConverter.GetBytes(MyIndex);//reproduce the myindex value byte[].
        PlayerNames[MyIndex] = PlayFabManager.UserName;//recovery my display name
        // Always respawns at spawn place 0.
        InitiateMyselfRemote(ChosenCharacter,0);// Send remote request tell server and others that I need o be instantiate as my chosen character.
        if (TeamPicked != -1)//If I pick the team, resend team identity.
        {
            UpdateTeamStatus(TeamPicked,0);
        }
    }


    #endregion

    #region PreGame Settings

	////Awake, so MyIndex is set before the modes' Start (ModeDeathMatch, ModeTeamDeathMatch) use it.
	private void Awake()
	{
		// Codes[k] is paired with Receivers[k] by position, so both arrays must keep the same
		// length and order. For example, Codes[9] is 12 and Receivers[9] is GetWeaponSyncronize. A
		// code with no entry here, such as 9, 10, 11 or 16, is silently dropped by
		// RecievedByteCode.
		int[] Codes = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 12, 13, 14, 15, 17, 18, 19, 20, 25, 26, 27 };//the header's table: each Send... writes its code first.
		Action<byte[]>[] Receivers = { InitiatePlayer, UpdateTran, GetBulletParticle, GettingGunFlash, GetNewDamage, GetSyncronizeHealth, GetPutPlayerToDie, GetPlayerRestore, GetMessageFromLog, GetWeaponSyncronize, GetNewScore, GettingJPEmit, GetObjectCreated, GetChooseTeam, GetSyncornizeTeamScore, GetObjectDestroy, GetTime, GetRemoteCharAnimation, GetUpdateTeamStatus, GetNewTeamScore };
		for (int i = 0; i < Codes.Length; i++)
			ReceiverByCode[Codes[i]] = Receivers[i];
		// The ratio of the screen to the 1280x720 base; 1920x1080 gives (1.5, 1.5). It is set
		// before the offline return, so OnGUI has it either way.
		scale = new Vector2(Screen.width / baseW, Screen.height / baseH);
		if (OfflineManager.IsOffline)//Offline: OfflineManager turns this object off (Networking_Method may still hold the last match's value).
			return;
		if (Networking_Method == 0)
		{
			MultiplayerController_PhotonEngine.multiplayerController_Photon.UpdateIDHashTables();//My own "GD" may not have come back through OnPhotonPlayerPropertiesChanged yet.
			PhotonEngineMethodSetup();
		}
		else if (Networking_Method == 1)
			uNETMethodSetup();
		else
			return;
		// Built only in a networked match. GetBulletParticle reads these pools.
		GenerateParticleCach();
		// Runs every 0.09 seconds, about 11 transform packets per second, the first after 0.09
		// seconds.
		InvokeRepeating("SendMyTransform", UpdateStatusRate, UpdateStatusRate);
	}

    ////Photon Network Setup
	private void PhotonEngineMethodSetup()//Get The reference and set up of the photon network.
	{
        photonNetworking = MultiplayerController_PhotonEngine.multiplayerController_Photon;
		// Throws if my PhotonPlayer is missing from IDTransfer_PtoG. UpdateIDHashTables runs just
		// before this in Awake.
		MyIndex = (int)photonNetworking.IDTransfer_PtoG [PhotonNetwork.player];// The idTransfer is the dictionary to get photon id to my in game index. Get my identity.
		MyIndexStatic = MyIndex;//get MyingameIndex global
		MyIndexBC=BitConverter.GetBytes(MyIndex);//convert it to bytes
		PlayerNames[MyIndex] = PlayFabManager.UserName;//get my name displaing.
		HowManyPlayers = PhotonNetwork.playerList.Length;//How many players in the room
		MultiplayerController_PhotonEngine.IngameConnecter = this;//get a static instance of the photon version of ingame communication.
		//Get Other Player PropertyData
        foreach(PhotonPlayer player in PhotonNetwork.playerList)//Get One have stored at the score. Since this method will be called after some people have get in before even new people, need to get people score who have join before even join.
        {
            if (player.customProperties.ContainsKey("MS"))//if that player contains score property, get them.
            {
                int id = (int)photonNetworking.IDTransfer_PtoG[player];
                EveryPlayerScore[id] = (int)player.customProperties["MS"];//get that player score
            }
            else
            {
                Debug.LogError("Unable to get PID: " + player.ID + " Score");
            }
        }
	}

    //// uNET Setup
	private void uNETMethodSetup()//get Reference and setup of the unet network.
	{
		// Needs an object tagged uNET_LANManager in the scene.
		LAN_uNETManager = GameObject.FindGameObjectWithTag ("uNET_LANManager").GetComponent<LAN_MultiplayerInGameController_uNET> ();//get the unet script.
		LAN_uNETManager.DataTransferer.ControllerInGame = this;//allow the receiver to reference ingame conrol.
		LAN_uNETManager.InGameControl = this;//set uNET ingame control
		MyIndex = LAN_uNETManager.MyIndex;//get
		MyIndexStatic = MyIndex;
		MyIndexBC=BitConverter.GetBytes(MyIndex);//set my inex to byte array.
		PlayerNames[MyIndex] = LAN_uNETManager.MyName;//get name or tag
		HowManyPlayers = LAN_uNETManager.TotalPlayer;//set how many players
		ServerDeviceIndex = 0;//uNET default server id. host always 0.
	}

    #endregion


    /// <summary>
    /// ////////////////////////////////////SYNCRONIZATION SECTION STARTED///////////////////////////////////////
    /// This set of Code is using Function Dictionary. Code will find that functions from a index called by recieveer, and pass data back to function.
    /// The Process here can be talked by me and all other people recieved.
    /// </summary>
    /////////////////////////////////////////////MESSAGE TYPE//////////////////////////////////////////////////
    ///ACTIONTYPE---------------------------DESCIRPTION
    ///0 --------------------      Sent Message When  Someone Go InSide. Build Player With Prefab ID passing around. WORK
    ///1-------------------       Send Tranform Data. NEEDOPTIZATION
    ///2 --------------------     Send Player Fire Particle Condition SelfAttackTheParticle. WORK
    ///3--------------------      Syncronized Gun Flash Through Network. WORK
    ///4 -------------------      Gun Hit Send Damage To WhomEver Got Hit. WORK
    ///5 -------------------      Got Damage and Syncronize Health. WORK
    ///6 -------------------      Sent Player To Die. WORK
    ///7 -------------------      Sent Player To Respawn. WORK
    ///8 -------------------      Sent Player For Game Log(Kills). WORK
    ///9------------------        Sent Player Rambo Amo Commadn. WORK
    ///10--------------------     Throw Hand Grenade. WORK
    ///11 ------------------      Left Game. WORK
    ///12 -------------------     Weapon Syncronoized. WORK
    ///13 -------------------     Add Score Event. WORK
    /// 14 ------------------     Player NPC JetPackFire SpawnParticle Send. WORK
    ///15 -----------------      Player Object SendCreate. WORK
    ///16 -------------------     NetworkIntialize Packet. WORK
    ///17 ------------------      Choose Team For TDM. WORK
    ///18 ------------------      SyncTeamScore. WORK
    ///19 -------------------     Send Destroy Packet. WORK
    ///20 -------------------     Send Time. WORK
    ///21 -------------------     SendLeave Chat Message. WORK
    ///22 -------------------     Send Chat Message
    ///23 ------------------      Send Modify Weapon Packet
    ///24 ------------------      Send Modify Chracter Packet
    ///25------------------       Send Play RemoteCharacter Animation Packet.
    ///26------------------       Send TDM Pick Team Sync Message.
    ///27------------------       SendTeam Score
    ///36                          Clear Data List
    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    /// ////// sENT OPTIMIZATION HAS NOT STARTED.




    /////This is to transform data obtain from packet to determine where to invoke function.
	public void RecievedByteCode(byte[] data)
	{
		if (!HasLength(data, 4))
			return;
		// The first 4 bytes are the message code, in the byte order BitConverter.GetBytes used on
		// the sender. Packets shorter than 4 bytes, or with an unregistered code, are ignored.
		int code = BitConverter.ToInt32 (data, 0);
		Delegate handler;
		if (!ReceiverByCode.TryGetValue(code, out handler) || handler == null)
			return;
		// The handler gets the whole packet, code included, which is why every reader starts its
		// fields at offset 4.
		handler.DynamicInvoke (new object[]{data});
	}

	private static bool HasLength(byte[] data, int length)
	{
		return data != null && data.Length >= length;
	}

	private static bool IsIndexInRange(int index, Array array)
	{
		return array != null && index >= 0 && index < array.Length;
	}

    //////////////////////////////////////1. PLAYER SPAWN AND JOIN GAME SECTION////////////////////////////////////////////////
    /// BYTECODE 0 UP NEXT 
    /// Player Type =0,ID, PrefabID, SpawnLocation, PlayerName{16 bytes}
	////This is function to call when first spawn (either by OnJOIn or when in the character select), Send "You Are Me" To others. 
    /// Because one might come in the room before me, by detecting them refresh myself, they can InitiateMe() function to let me known they are there.
    /// (this is noted inside this code)
	public void InitiateMyselfRemote(int PrefabIndex,int SpawnLocation)//a PreFab Index is just number for which player it is.
	{
        ChosenCharacter = PrefabIndex;//Record my Chosen character
		byte[] identity = BitConverter.GetBytes (0);//To identity that this is a spawn request
		byte[] boodyval = BitConverter.GetBytes (PrefabIndex);//To tell make me that character
        byte[] LocationBoodyVal = BitConverter.GetBytes(SpawnLocation);//To Determine where I want to spawn
        // PlayerNames[MyIndex] must not be null here, because Encoding.GetBytes throws on a null
        // string. Example: "Bob" is 6 bytes, so the packet is 22 bytes.
        byte[] Name = System.Text.Encoding.Unicode.GetBytes(PlayerNames[MyIndex]);//Send name to people
		// Layout: 0 code, 4 my index, 8 prefab, 12 spawn place, 16 name.
		byte[] packet = new byte[16+Name.Length];//This is how long my packet
		Buffer.BlockCopy (identity, 0, packet, 0, identity.Length);// code
		Buffer.BlockCopy (MyIndexBC, 0, packet, 4, MyIndexBC.Length);//MyingameIndex
		Buffer.BlockCopy (boodyval, 0, packet, 8, boodyval.Length);// Prefab
        Buffer.BlockCopy(LocationBoodyVal, 0, packet, 12, LocationBoodyVal.Length);//Location
        Buffer.BlockCopy(Name, 0, packet, 16, Name.Length);//player name.
        // Set before sending, so InitiatePlayer re-announces me to players who join later.
        HasJoined[MyIndex] = true;//set my has joined to true.
        SendData(true, -1, packet);//send message

        UpdatePosEnabled = true;//let the other know they can send me update transform on.
    }

    /// THIS IS THE FUNCTION IS ITS FOR OTHER PEOPLE TO INSTANTIE ME.
    /// BYTECODE 0 SENERIO 1
    /// LOOKUP Initiate Remote For More Infomation
    /// This Function will got INSTANTIATE PLAYER CHARACTER
	public void InitiatePlayer(byte[] IntiateData)
	{
		if (!HasLength(IntiateData, 16))
			return;
		int i = BitConverter.ToInt32 (IntiateData, 4);//The player who am wanted to instantiate.
		Debug.Log ("Got ID: " + i + "Spawned");
		int j = BitConverter.ToInt32(IntiateData, 8);//The prefab he wanted
		if (!IsIndexInRange(i, AllPlayerCharPrefabID) || !IsIndexInRange(i, AllPlayersChar) || !IsIndexInRange(i, HasJoined) || !IsIndexInRange(i, PlayerNames) || !IsIndexInRange(j, PlayersPrefab))
			return;
		// Skips my own looped-back spawn and any index already built with the same prefab. This
		// ends the re-announce exchange: A announces, B builds A and re-announces itself, A builds
		// B and re-announces, B finds A's prefab unchanged and stops.
		if (AllPlayerCharPrefabID [i] != j && i != MyIndex)//if he hasn't make the chacracter(onLocal) or myself as character, then instantiate
        {
            int SpawnPlace = BitConverter.ToInt32(IntiateData, 12);//Get the Spawn location
            if (!IsIndexInRange(SpawnPlace, SpawnPlaces))
                return;
            // The name is everything after byte 16, as UTF-16. A 16-byte packet gives an empty
            // name.
            byte[] NamebyteArray = new byte[IntiateData.Length - 16];
            Buffer.BlockCopy(IntiateData, 16, NamebyteArray, 0,IntiateData.Length-16);
            string Name= System.Text.Encoding.Unicode.GetString(NamebyteArray);
            // A different prefab for the same index replaces the old character.
            if (AllPlayersChar[i] != null)//DEstroy them all because didnt destroy before there.
            {
                Destroy(AllPlayersChar[i]);
                AllPlayersChar[i] = null;
            }

			AllPlayersChar[i] = Instantiate (PlayersPrefab [j], SpawnPlaces[SpawnPlace].position, SpawnPlaces[SpawnPlace].rotation)as GameObject;
			AllPlayersChar [i].GetComponent<CharacterPrefabInterface> ().PlayerID = i;//give it a ID.
			AllPlayerCharPrefabID [i] = j;//save this array.
			HasJoined [i] = true;//set his joined to true.
            PlayerNames[i] =Name;//Recordthat kind of the message
            AddMessageToLog(Name + MultiLan.AllStr[15], false);//AddMessage to the top left screen
            if (HasJoined [MyIndex])
            InitiateMyselfRemote (ChosenCharacter,0);//I have to send my own init again since all other new people need to know the me in thr front instead of they joined already thus respawn server.
			gameObject.SendMessage ("OnPlayerJoinGame",SendMessageOptions.DontRequireReceiver);//Made GameState.cs for other to use.
        }
	}


    // Move other people and other people only.
	// The Speed of other people catch up to the tranformation.
    private void Update()
    {
		// Only indexes 0 to HowManyPlayers+3 are moved, capped at the array size. With 4 players
		// that is 0 to 7.
		for (int i = 0; i <= HowManyPlayers+3 && i < AllPlayersChar.Length; i++) {//I use howmanyplayers dynamic it mean if it have 2 players it still looking up 18 id, that wastefull.
			// Dead characters are not moved.
			if (!IsPlayerDead [i]&&AllPlayersChar [i] != null) {//if they are actually dead they will stuck there.
				// Smooth time is 0.09 + 0.015 = 0.105 seconds, a little longer than the send
				// interval, so movement spans the gap to the next packet.
				AllPlayersChar [i].transform.position = Vector3.SmoothDamp (AllPlayersChar [i].transform.position, PlayersLastPos [i], ref velocity [i], UpdateStatusRate+0.015f);//Smoothdamp so player like they are not teleporting across screen.//fix latency issue.
				// Quaternion.Lerp clamps the factor to 1. At 60 fps it is 0.5 per frame.
				AllPlayersChar [i].transform.rotation = Quaternion.Lerp (AllPlayersChar [i].transform.rotation, PlayerLastRot [i], Time.deltaTime * 30);
			}
		}
    }
    private int IsReloading=0;//this is to determine that if the player is reloading.
    private void SendMyTransform()
    {
        // Stays off until InitiateMyselfRemote has announced me.
        if (UpdatePosEnabled)
        {
			//GetPosition
            if (WeaponRifle.Loading)//IF I am reloading
                IsReloading = 1;
            else
                IsReloading = 0;




            byte[] identity = BitConverter.GetBytes(1);
			byte[] IAmX = BitConverter.GetBytes(LocalPLayer.transform.position.x);
			byte[] IAmY = BitConverter.GetBytes(LocalPLayer.transform.position.y);
			byte[] IAmZ = BitConverter.GetBytes(LocalPLayer.transform.position.z);
			// Only the y and w parts of the rotation are sent. The receiver rebuilds it with x and
			// z at 0, which is a turn about the vertical axis only. Example: a 90 degree yaw is y
			// of about 0.707 and w of about 0.707.
			byte[] IAmRotY = BitConverter.GetBytes(LocalPLayer.transform.rotation.y);
			byte[] IAmRotW = BitConverter.GetBytes(LocalPLayer.transform.rotation.w);
            // eulerAngles gives the pitch in the 0 to 360 degree range.
            byte[] Cam = BitConverter.GetBytes(CameraPivot.rotation.eulerAngles.x);
            byte[] Anim = BitConverter.GetBytes(LWCharacterController.ActionNow);
            byte[] Reload = BitConverter.GetBytes(IsReloading);
            // 40 bytes is ten 4-byte fields. The layout is listed above UpdateTran, and both sides
            // must change together.
            byte[] Packet = new byte[40];
            Buffer.BlockCopy(identity, 0, Packet, 0, identity.Length);
            Buffer.BlockCopy(MyIndexBC, 0, Packet, 4, MyIndexBC.Length);
            Buffer.BlockCopy(IAmX, 0, Packet, 8, IAmX.Length);
            Buffer.BlockCopy(IAmY, 0, Packet, 12, IAmY.Length);
            Buffer.BlockCopy(IAmZ, 0, Packet, 16, IAmZ.Length);
            Buffer.BlockCopy(IAmRotY, 0, Packet, 20, IAmRotY.Length);
            Buffer.BlockCopy(IAmRotW, 0, Packet, 24, IAmRotW.Length);
            Buffer.BlockCopy(Cam, 0, Packet, 28, Cam.Length);
            Buffer.BlockCopy(Anim, 0, Packet, 32, Anim.Length);
            Buffer.BlockCopy(Reload, 0, Packet,36,Reload.Length);
            // Unreliable, since a lost transform is replaced by the next one 0.09 seconds later.
            SendData(false,-1,Packet);
        }
    }

    /// <summary>
    /// Generate myself on all remote devices. 0 is the way for generate my own with tranformation data
    /// Without bit value 1, it will be same request as to what it did when instantiate player. since instead of this packet if I send it, bit value 0 control
    /// using bit value 0 instantiate function only disable my drive transform control.
    /// </summary>
    /// <param name="TransformData"></param>
    //////BYTEALLOCATIONTABLE/////////
    //0------------------Data Type
    //4------------------MyIngame index
    //8 ------------------X float
    //12 -----------------Y float
    //16 -----------------Z float
    //20 -----------------RotY Float
    //24 -----------------RotW Float
    //28 -----------------Camera Pivot.
    //32 ---------------- Animation
    //36 ---------------- Reloadvalue
    public void UpdateTran(byte[] TransformData)
	{
		if (!HasLength(TransformData, 40))
			return;
		int i = BitConverter.ToInt32(TransformData, 4);//whoiam
		if (!IsIndexInRange(i, HasJoined) || !IsIndexInRange(i, AllPlayersChar) || !IsIndexInRange(i, PlayersLastPos) || !IsIndexInRange(i, PlayerLastRot))
			return;

		// Ignores my own looped-back transform and players not yet built.
		if (i != MyIndex&&HasJoined[i]) {//if that who is sending, is not myself. set and set the packet to array
            float Xpos = BitConverter.ToSingle(TransformData, 8);
			float Ypos = BitConverter.ToSingle(TransformData, 12);
			float Zpos = BitConverter.ToSingle(TransformData, 16);
			float Yrot = BitConverter.ToSingle(TransformData, 20);
			float Wrot = BitConverter.ToSingle(TransformData, 24);
			float Cam = BitConverter.ToSingle(TransformData, 28);
            int Anim = BitConverter.ToInt32(TransformData, 32);
            int Reload = BitConverter.ToInt32(TransformData, 36);

			Vector3 Pos=new Vector3();//figure out the position
			Pos.x = Xpos;
			Pos.y = Ypos;
			Pos.z = Zpos;

			// x and z stay 0 from identity, so this carries only the yaw sent in y and w.
			Quaternion Rot=Quaternion.identity;//quaternion to euler angle
			Rot.y = Yrot;
			Rot.w = Wrot;
			// Last and Rot hold only the most recent packet, from whichever player sent it.
			Last = Pos;
			this.Rot = Rot;
			PlayersLastPos [i] = Pos;//send to recieve it
			PlayerLastRot [i] = Rot;//send to recieve it
            AllPlayersChar[i].GetComponent<CharacterPrefabInterface>().UpdatePlayerStatus(Anim, Cam, Reload);
        }
    }



	////////////BYTE CODE 2 UP NEXT//
	/////This only instantiate effect, which remote only effect. it wont transform anything.

    /// <summary>
    /// Send Bullet Particle To others who see bullet hit.
    /// </summary>
    //////BYTEALLOCATION TABLE///////
    /// 0-----------------Type
    /// 4-----------------Location X
    /// 8-----------------Location Y
    /// 12----------------Location Z
    /// 16----------------Rotation X
    /// 20----------------Rotation Y
    /// 24----------------Rotation Z
    /// 28----------------Rotation W
    /// 32----------------ParticleType
    /// Antoher thing to point out, Partial of the particle has done on Remote's code, which save this send, only call for the NON-Remote only function.
    public void SendBulletParticle(Vector3 Loc,Quaternion Rot,int ParticleType)
    {
		byte[] identity = BitConverter.GetBytes (2);
		byte[] x = BitConverter.GetBytes (Loc.x);
		byte[] y = BitConverter.GetBytes (Loc.y);
		byte[] z = BitConverter.GetBytes (Loc.z);
		byte[] rotx = BitConverter.GetBytes (Rot.x);
		byte[] roty = BitConverter.GetBytes (Rot.y);
		byte[] rotz = BitConverter.GetBytes (Rot.z);
		byte[] rotw = BitConverter.GetBytes (Rot.w);
        byte[] t = BitConverter.GetBytes(ParticleType);
        // There is no sender index. The broadcast also plays on this device, so the shooter sees
        // the effect through the same path.
        byte[] Packet = new byte[36];
        Buffer.BlockCopy(identity, 0, Packet, 0, identity.Length);
        Buffer.BlockCopy(x, 0, Packet, 4, x.Length);
        Buffer.BlockCopy(y, 0, Packet, 8, y.Length);
        Buffer.BlockCopy(z, 0, Packet, 12, z.Length);
        Buffer.BlockCopy(rotx, 0, Packet, 16, rotx.Length);
        Buffer.BlockCopy(roty, 0, Packet, 20, roty.Length);
        Buffer.BlockCopy(rotz, 0, Packet, 24, rotz.Length);
        Buffer.BlockCopy(rotw, 0, Packet, 28, rotw.Length);
        Buffer.BlockCopy(t, 0, Packet, 32, t.Length);
        SendData(false, -1, Packet);
    }


    /// <summary>
    //THis function will recieve, when someone send bullet halt particle packet
    /// </summary>
    /// <param name="ParticleData"></param>
    public void GetBulletParticle(byte[] ParticleData)
    {
		if (!HasLength(ParticleData, 36))
			return;
		float x = BitConverter.ToSingle (ParticleData, 4);
		float y = BitConverter.ToSingle (ParticleData, 8);
		float z = BitConverter.ToSingle (ParticleData, 12);
		float rotx = BitConverter.ToSingle (ParticleData, 16);
		float roty = BitConverter.ToSingle (ParticleData, 20);
		float rotz = BitConverter.ToSingle (ParticleData, 24);
		float rotw = BitConverter.ToSingle (ParticleData, 28);
		int t = BitConverter.ToInt32 (ParticleData, 32);
		Vector3 Loc=new Vector3();
		Loc.x = x;
		Loc.y = y;
		Loc.z = z;
		Quaternion rot=Quaternion.identity;
		rot.x = rotx;
		rot.y = roty;
		rot.z = rotz;
		rot.w = rotw;
        // The index advances before use, so the ten slots are used 1 to 9, then 0. The ring is
        // shared by all particle types, and a slot is reused after ten hits.
        bulletid++;
        if (bulletid >= 10)//if it has too many bullet, then restart from the first.
            bulletid = 0;

		// Type 5 and any value outside 0 to 6 have no pool and are ignored.
		switch (t) {
            case 0:
                {
                   untaggedcache[bulletid].GetComponent<GeneratePar> ().PlayOne (Loc, rot);
                    break;
                }
            case 1:
                {               
                    Concretecache[bulletid].GetComponent<GeneratePar>().PlayOne(Loc, rot);
                    break;
                }
            case 2:
                {
                    Woodcache[bulletid].GetComponent<GeneratePar>().PlayOne(Loc, rot);
                    break;
                }
            case 3:
                {
                    Metalcache[bulletid].GetComponent<GeneratePar>().PlayOne(Loc, rot);
                    break;
                }
            case 4:
                {
                    Dirtcache[bulletid].GetComponent<GeneratePar>().PlayOne(Loc, rot);
                    break;
                }
            case 6:
                {
                   Bloodcache[bulletid].GetComponent<GeneratePar>().PlayOne(Loc, rot);
                    break;
                }
        }
    }


	////Gun flash send.//label 3
	/// <summary>
	/// Send some one fire,
	/// wont update every line to every players to save bandwidth
	/// a simple request to the inter class.
	/// </summary>
	public void SendGunFlash()
	{
            byte[] identity = BitConverter.GetBytes(3);
			byte[] packet = new byte[8];
			Buffer.BlockCopy (identity, 0, packet, 0, identity.Length);
			Buffer.BlockCopy (MyIndexBC, 0, packet, 4, MyIndexBC.Length);
			SendData(false,-1,packet);
	}
	public void GettingGunFlash(byte[] WhoFlash)
	{
		if (!HasLength(WhoFlash, 8))
			return;
		int i = BitConverter.ToInt32 (WhoFlash, 4);
		if (i != MyIndex&&IsIndexInRange(i, HasJoined)&&IsIndexInRange(i, AllPlayersChar)&&HasJoined[i])
        {
			// There is no DontRequireReceiver here, so the character needs a SyncronizeFire
			// receiver.
			AllPlayersChar [i].SendMessage ("SyncronizeFire");

        }
    }


	/// <summary>
	/// Someone got hit.
	/// LABE CODE 4
	/// </summary>
	/// <summary>
	/// Send Damage Based On what you hit and how you hit them.
	/// </summary>
	/// <param name="Atackterid"></param>
	/// <param name="Damageid"></param>
	/// <param name="damage"></param>
	/// <param name="bodypart"></param>
	public void HaveNewDamageSend(int Atackterid,int Damageid,int damage, int bodypart)//BODYPART NOT IN USE FOR NOW
    {
		byte[] identity = BitConverter.GetBytes (4);
		byte[] Attacker = BitConverter.GetBytes (Atackterid);
		byte[] Damager = BitConverter.GetBytes (Damageid);
		byte[] DamageValue = BitConverter.GetBytes (damage);
		byte[] BodyPartWhere = BitConverter.GetBytes (bodypart);
		byte[] packet = new byte[20];
		Buffer.BlockCopy (identity, 0, packet, 0, identity.Length);
		Buffer.BlockCopy (Attacker, 0, packet, 4, Attacker.Length);
		Buffer.BlockCopy (Damager, 0, packet, 8, Damager.Length);
		Buffer.BlockCopy (DamageValue, 0, packet, 12, DamageValue.Length);
		Buffer.BlockCopy (BodyPartWhere, 0, packet, 16, BodyPartWhere.Length);
		SendData(true,-1,packet);
       
    }
    public void GetNewDamage(byte[] NewDamageData)//////Receiver 4
    {
        if (!HasLength(NewDamageData, 20))
            return;
        // Order: attacker, damaged player, damage, body part. OnSomeOneAttacked on this object
        // handles them, with no range check here.
        int[] Data = new int[4];
        Data[0] = BitConverter.ToInt32(NewDamageData, 4);
        Data[1] = BitConverter.ToInt32(NewDamageData, 8);
        Data[2] = BitConverter.ToInt32(NewDamageData, 12);
        Data[3] = BitConverter.ToInt32(NewDamageData, 16);
		gameObject.SendMessage ("OnSomeOneAttacked",Data);
    }

	///// Syncronize Health//LABEL 5////
	///// Send The healh data out to other people who not think about it.////
	/// <summary>
	/// Syncs the health of the player.
	/// </summary>
	/// <param name="HealthNeedSyncroID">Health need syncro I.</param>
	/// <param name="NewHealth">New health.</param> the health value caculate after damage has been control in its function
    ///  <param name="AttackerID">Attacker I.</param> 
	public void SendSyncronizeHealth(int HealthNeedSyncroID,int NewHealth,int AttackerID)
	{
		byte[] identity = BitConverter.GetBytes (5);
		byte[] WhoEffect = BitConverter.GetBytes (HealthNeedSyncroID);
		byte[] HealthAfterCaculate = BitConverter.GetBytes (NewHealth);
		byte[] AttackID = BitConverter.GetBytes (AttackerID);
		byte[] packet = new byte[16];
		Buffer.BlockCopy (identity, 0, packet, 0, identity.Length);
		Buffer.BlockCopy (WhoEffect, 0, packet, 4, WhoEffect.Length);
		Buffer.BlockCopy (HealthAfterCaculate, 0, packet, 8, HealthAfterCaculate.Length);
		Buffer.BlockCopy (AttackID, 0, packet, 12, AttackID.Length);
        /// broadcast
        SendData(true,-1,packet);

    }

	public void GetSyncronizeHealth(byte[] HealthData)
	{
		if (!HasLength(HealthData, 16))
			return;
		int AffectPlayerID = BitConverter.ToInt32 (HealthData, 4);
		int NewHealth = BitConverter.ToInt32 (HealthData, 8);
		int AttackID=BitConverter.ToInt32(HealthData,12);
		if (!IsIndexInRange(AffectPlayerID, PlayersHealth) || !IsIndexInRange(AffectPlayerID, LastAttackedTime) || !IsIndexInRange(AffectPlayerID, IsPlayerDead))
			return;
		// Taken as sent, with no clamp.
		PlayersHealth [AffectPlayerID] = NewHealth;
        if (AffectPlayerID == MyIndex)
        {
            Vector3 Pos = Vector3.zero;
            // The attacker's position goes to RefreshDamage. It is Vector3.zero when the attacker
            // index is out of range or has no character.
            if (IsIndexInRange(AttackID, AllPlayersChar) && AllPlayersChar[AttackID] != null)
            {
                Pos = AllPlayersChar[AttackID].transform.position;
            }
            LocalPLayer.GetComponent<Health>().RefreshDamage(NewHealth,Pos);
        }

        // Every hit moves this time forward and starts its own restore coroutine. Earlier
        // coroutines then find a newer hit and do nothing, so only the last hit's timer restores
        // health.
        LastAttackedTime[AffectPlayerID] = Time.time;
        if(AutoRestoreHealth)
        StartCoroutine( RestoreHealthAfter(AutoRestoreHealthTime,AffectPlayerID));
    }
    public IEnumerator RestoreHealthAfter(float RestoreTime, int IDtoRestore)//this is to modify the system to have players restore health. Can be used to improve campain shooter.
    {
        yield return new WaitForSeconds(RestoreTime);
        // The 0.1 second margin absorbs WaitForSeconds timing. With 20 seconds, it passes at 19.9
        // or more seconds since the last hit.
        if (Time.time - LastAttackedTime[IDtoRestore] >=AutoRestoreHealthTime-0.1f)
        {
            ////its local and master client control this and itll update value to all people. called restore health on local playerand itll restore help it eveyr 0.5 seconds at current.
            if (IDtoRestore == MyIndex&&!IsPlayerDead[IDtoRestore])
            {
                LocalPLayer.SendMessage("HealthRestore");
            }
                // Health is reset on every device for that index, without any packet.
                PlayersHealth[IDtoRestore] = PlayerTotalHealth;
        }
    }
	//LABEL 6////
	/// <summary>
	/// PUT PLAYER DIE
	/// </summary>
	/// <param name="PlayerID">Player I.</param>
	public void SendPutPlayerDie(int PlayerID)
	{
		byte[] identity = BitConverter.GetBytes (6);
		byte[] WhoNeedDie = BitConverter.GetBytes (PlayerID);
		byte[] packet = new byte[8];
		Buffer.BlockCopy (identity, 0, packet, 0, identity.Length);
		Buffer.BlockCopy (WhoNeedDie, 0, packet, 4, WhoNeedDie.Length);
        SendData(true,-1,packet);
    }

	public void GetPutPlayerToDie(byte[] WhoNeedDie)
	{
		if (!HasLength(WhoNeedDie, 8))
			return;
		int DiePlayerID = BitConverter.ToInt32 (WhoNeedDie, 4);
		if (!IsIndexInRange(DiePlayerID, IsPlayerDead) || !IsIndexInRange(DiePlayerID, AllPlayersChar) || !IsIndexInRange(DiePlayerID, PlayersHealth))
			return;
		if (DiePlayerID == MyIndex)
        {
			LocalPLayer.SendMessage ("Dead");
        }
        if (AllPlayersChar[DiePlayerID] != null)
        {
            AllPlayersChar[DiePlayerID].SendMessage("CharacterDead");
        }
        IsPlayerDead[DiePlayerID] = true;//This bool will immediately stop character being syncronize with others.
        // Read by AutoRespawnAfter to tell whether the player died again during the wait.
        LastDeadTime[DiePlayerID] = Time.time;
        if (IsAutoRespawn)
            StartCoroutine(AutoRespawnAfter(AutoRespawnTime, DiePlayerID));
    }

    IEnumerator AutoRespawnAfter(float WaitTime, int IDToRespawn)
    {
        // Every device runs its own respawn timer for the dead index, and no packet is sent. With
        // the default 10 seconds, the check below passes from 9.9 seconds after the last death.
        yield return new WaitForSeconds(WaitTime);
        if (IsPlayerDead[IDToRespawn] && Time.time - LastDeadTime[IDToRespawn] >= WaitTime - 0.1f)//this is a precheked case that in scenerio that some one might be not dead using other respawn command, or died again since.
        {
            IsPlayerDead[IDToRespawn] = false;
            PlayersHealth[IDToRespawn] = PlayerTotalHealth;
            if (IDToRespawn == MyIndex)
            {
                gameObject.SendMessage("OnLocalPlayerReborn");
            }
            else if (AllPlayersChar[IDToRespawn] != null)
            {
                AllPlayersChar[IDToRespawn].SendMessage("CharacterReset",SendMessageOptions.DontRequireReceiver);//Interface In Char Prefab IS Needed
            }
        }
    }

	//	LABEL 7///
	//Send Rebirth///
	/// <summary>
	/// Send Respawn Packet.
	/// </summary>
	/// <param name="RestoreLocation">Restore location.</param> where I want to spawn, based on spawnposter index.
	/// <param name="RestoredPlayerID">Restored player I.</param> whoose spawn.
	/// <param name="IsBroadcast">If set to <c>true</c> is broadcast.</param> is broadcast or not, true means send this packe to others, false means syncronie locally.
	public void SendPlayerRestore(int RestoreLocation,int RestoredPlayerID,bool IsBroadcast)
	{
		byte[] identity = BitConverter.GetBytes (7);
		byte[] LocToRestore = BitConverter.GetBytes (RestoreLocation);
		byte[] IDToRestore = BitConverter.GetBytes (RestoredPlayerID);
		byte[] packet = new byte[12];
		Buffer.BlockCopy (identity, 0, packet, 0, identity.Length);
		Buffer.BlockCopy (LocToRestore, 0, packet, 4, LocToRestore.Length);
		Buffer.BlockCopy (IDToRestore, 0, packet, 8, IDToRestore.Length);
        // False applies the restore only on this device, through the same handler a received
        // packet uses.
        if (IsBroadcast)
        {
            SendData(true,-1,packet);
        }
        else
        {
            GetPlayerRestore(packet);
        }
    }

	public void GetPlayerRestore( byte[] RestoreData)
	{
		if (!HasLength(RestoreData, 12))
			return;
		int location = BitConverter.ToInt32 (RestoreData, 4);
		int id = BitConverter.ToInt32 (RestoreData, 8);
		if (!IsIndexInRange(id, IsPlayerDead) || !IsIndexInRange(id, PlayersHealth) || !IsIndexInRange(id, AllPlayersChar))
			return;
		// The spawn place is only checked for my own player, because only my own player is moved
		// here. Remote characters follow their transform packets.
		if (id == MyIndex && !IsIndexInRange(location, SpawnPlaces))
			return;
		if (id == MyIndex) {
			// Relive is sent before the move.
			LocalPLayer.SendMessage ("Relive");
			LocalPLayer.transform.position=SpawnPlaces [location].position;
		}
		IsPlayerDead [id] = false;
		PlayersHealth [id] = PlayerTotalHealth;
        if (AllPlayersChar[id] != null)
        {
            AllPlayersChar[id].SendMessage("CharacterReset",SendMessageOptions.DontRequireReceiver);//Interface In Char Prefab IS Needed
        }
    }

	///LABEL 8 ////
	/// <summary>
	////SYNCROZIZED GAME LOG
	/// </summary>
	public void AddMessageToLog(string MessageText, bool NetWorking)//added log message for message system.
	{
        if (!NetWorking)
        {
            // Local only. A networked message is not added here; it comes back through the
            // broadcast loopback into GetMessageFromLog, so it shows once on the sender too.
            GameLogMessage.Add(MessageText);
            StartCoroutine(DeleteMessageLater());
        }
        else
        {
            byte[] identity = BitConverter.GetBytes(8);
            byte[] Message = System.Text.Encoding.Unicode.GetBytes(MessageText);
            // A 4-byte code plus the UTF-16 text. For example, "Hi" gives 4 + 4 = 8 bytes.
            byte[] packet = new byte[Message.Length + identity.Length];
            Buffer.BlockCopy(identity, 0, packet, 0, identity.Length);
            Buffer.BlockCopy(Message, 0, packet, 4, Message.Length);
            SendData(true, -1, packet);
        }
    }

    public void AddALogMessage(string Message)//Add a local log message.
    {
        AddMessageToLog(Message, false);
    }

    public void DebugMessageToLog(string MessageText, bool NetWorking)
    {
    }

	public void GetMessageFromLog(byte[] Message)
	{
		if (!HasLength(Message, 4))
			return;
		// A bare 4-byte packet yields an empty log line.
		byte[] content = new byte[Message.Length - 4];
		Buffer.BlockCopy (Message, 4, content, 0, Message.Length - 4);///LENGTH verification to not overcopt.
		string msg= System.Text.Encoding.Unicode.GetString(content);
		print("EncodedMessage=>" + msg);
		GameLogMessage.Add (msg);
		StartCoroutine( DeleteMessageLater ());
	}

	private IEnumerator DeleteMessageLater()
	{
		yield return new WaitForSeconds (RemoveMessageTime);
		// Removes the oldest entry, not necessarily the one whose add started this coroutine.
		// Every add starts one coroutine with the same delay, so entries expire in arrival order,
		// each about RemoveMessageTime after it was added.
		GameLogMessage.RemoveAt (0);
	}


	/// <summary>
	/// SYNCRONIZE WEAPON Label 12
	/// </summary>
	public void SendWeaponSyncronize(int PlayerID,int NewWeaponID)
	{
		byte[] identity = BitConverter.GetBytes (12);
		byte[] Who = BitConverter.GetBytes (PlayerID);
		byte[] WeaponID = BitConverter.GetBytes (NewWeaponID);
		byte[] packet = new byte[12];
		Buffer.BlockCopy (identity, 0, packet, 0, identity.Length);
		Buffer.BlockCopy (Who, 0, packet, 4, Who.Length);
		Buffer.BlockCopy (WeaponID, 0, packet, 8, WeaponID.Length);
        SendData(false,-1,packet);
    }

    public void GetWeaponSyncronize(byte[] SynData)
    {
		if (!HasLength(SynData, 12))
			return;
		int Whoid = BitConverter.ToInt32 (SynData, 4);
		int WeaponDataID = BitConverter.ToInt32 (SynData, 8);
		if (IsIndexInRange(Whoid, HasJoined)&&IsIndexInRange(Whoid, AllPlayersChar)&&HasJoined[Whoid]&&Whoid!=MyIndex&&AllPlayersChar[Whoid]!=null) {
			AllPlayersChar [Whoid].SendMessage ("SyncronizeWeapon", WeaponDataID);
		}
    }


    /// <summary>
    /// Score Syncronizer Label 13
    /// </summary>
    public void SendNewScore(int PlayerIndex,int NewScore, int AddScoreMessageIndex)
    {
		byte[] identity = BitConverter.GetBytes (13);
		byte[] WhoScoreIndex = BitConverter.GetBytes (PlayerIndex);
		byte[] ScoreToUpdate = BitConverter.GetBytes (NewScore);
		byte[] ScoreType = BitConverter.GetBytes (AddScoreMessageIndex);
		byte[] packet = new byte[16];
		Buffer.BlockCopy (identity, 0, packet, 0, identity.Length);
		Buffer.BlockCopy (WhoScoreIndex , 0, packet, 4, WhoScoreIndex.Length);
		Buffer.BlockCopy (ScoreToUpdate, 0, packet, 8, ScoreToUpdate.Length);
		Buffer.BlockCopy (ScoreType, 0, packet, 12, ScoreType.Length);
        SendData(true,-1,packet);
       
    }
    public void GetNewScore(byte[] ScoringData)
    {
        if (!HasLength(ScoringData, 16))
            return;
        // Order: player, new score, message index.
        int[] Data = new int[3];
        Data[0] = BitConverter.ToInt32(ScoringData, 4);
        Data[1] = BitConverter.ToInt32(ScoringData, 8);
        Data[2] = BitConverter.ToInt32(ScoringData, 12);
        gameObject.SendMessage("OnScoreUpdated",Data);
        // Under Photon, my score is also kept in my player property "MS". PhotonEngineMethodSetup
        // reads it for players already in the room when someone joins.
        if (Networking_Method==0)//This part is to set local if I get some update score message for my id as a photon player.
        {
            if (Data[0] == MyIndex)
            {
                var hash = new ExitGames.Client.Photon.Hashtable();
                hash.Add("MS", Data[1]);
                PhotonNetwork.player.SetCustomProperties(hash);
            }
        }
    }

    public void SendNewTeamScore(int TeamID, int NewScore)
    {
        byte[] Identity = BitConverter.GetBytes(27);
        byte[] TeamIDB = BitConverter.GetBytes(TeamID);
        byte[] ScoreB = BitConverter.GetBytes(NewScore);
        byte[] Packet = new byte[12];
        Buffer.BlockCopy(Identity, 0, Packet, 0, Identity.Length);
        Buffer.BlockCopy(TeamIDB, 0, Packet, 4, TeamIDB.Length);
        Buffer.BlockCopy(ScoreB, 0, Packet, 8, ScoreB.Length);
        SendData(true, -1, Packet);
        if (Networking_Method==0)//To record the current team score.
        {
            // Only the master client writes the room properties. A team id other than 0 or 1 is
            // still broadcast but not stored.
            if (GetMasterClient() == MyIndex)//IF I am master client
            {
                if (TeamID == 0)//TeamA
                {
                    var hash = new ExitGames.Client.Photon.Hashtable();
                    hash.Add("TAS", NewScore);
                    PhotonNetwork.room.SetCustomProperties(hash);
                }
                else if (TeamID == 1)//team B
                {
                    var hash = new ExitGames.Client.Photon.Hashtable();
                    hash.Add("TBS", NewScore);
                    PhotonNetwork.room.SetCustomProperties(hash);
                }
            }
        }
    }
    public void GetNewTeamScore(byte[] NewTeamScorePack)
    {
        if (!HasLength(NewTeamScorePack, 12))
            return;
        // Order: team, new score.
        int[] Data = new int[2];
        Data[0] = BitConverter.ToInt32(NewTeamScorePack, 4);
        Data[1] = BitConverter.ToInt32(NewTeamScorePack, 8);
        gameObject.SendMessage("OnTeamScoreUpdate", Data);
    }

    /// <summary>
    /// JetPackEmition LABEL 14
    /// </summary>
    public void SendJPEmit()
    {
        byte[] Identity = BitConverter.GetBytes(14);
        byte[] Packet = new byte[8];
        Buffer.BlockCopy(Identity, 0, Packet, 0, Identity.Length);
        Buffer.BlockCopy(MyIndexBC, 0, Packet, 4, MyIndexBC.Length);
        SendData(false,-1,Packet);

    }
    public void GettingJPEmit(byte[] WhoJP)
	{
        if (!HasLength(WhoJP, 8))
            return;
        int i = BitConverter.ToInt32(WhoJP, 4);
		if (i != MyIndex&&IsIndexInRange(i, AllPlayersChar)&&AllPlayersChar[i]!=null)
        {
			AllPlayersChar[i].SendMessage ("JetPackEmited");
        }
    }
    //////Object Control
    //Send Remote Control Cype 15;
    /////Obj Create Data Packet
    //4f pos x
    //8 f pos y
    //12 f pos z
    //16 f rot x
    //20 f rot y
    //24 f rot z
    //28 f rot w
    //32 isMana
    //36 speedx
    //40 speedy
    //44 speedz
    //48 valueofobj
    //52 ownerindex
    //56 it rpcto instantiate
    //60 thedent
    //64 ServerObjIndex
    public void SendObjectCreated(Vector3 Pos, Quaternion Rot, int IsRigidbidy, Vector3 Speed, int ValueToAssign, int OwnerIndex, int ObjectIndex, bool UsingReliableMethod, int IsSignValueOnServer,int IfManagedIndex)
    {
        byte[] Identity = BitConverter.GetBytes(15);
        byte[] Px = BitConverter.GetBytes(Pos.x);
        byte[] Py = BitConverter.GetBytes(Pos.y);
        byte[] Pz = BitConverter.GetBytes(Pos.z);
        byte[] Rx = BitConverter.GetBytes(Rot.x);
        byte[] Ry = BitConverter.GetBytes(Rot.y);
        byte[] Rz = BitConverter.GetBytes(Rot.z);
        byte[] Rw = BitConverter.GetBytes(Rot.w);
        byte[] IsSpeedTransfer = BitConverter.GetBytes(IsRigidbidy);
        byte[] Sx = BitConverter.GetBytes(Speed.x);
        byte[] Sy = BitConverter.GetBytes(Speed.y);
        byte[] Sz = BitConverter.GetBytes(Speed.z);
        byte[] Val = BitConverter.GetBytes(ValueToAssign);
        byte[] OwnerInd = BitConverter.GetBytes(OwnerIndex);
        byte[] ObjInd = BitConverter.GetBytes(ObjectIndex);
        byte[] ServObj = BitConverter.GetBytes(IsSignValueOnServer);
        byte[] ManagedIndex = BitConverter.GetBytes(IfManagedIndex);
        // 68 bytes is seventeen 4-byte fields, in the order listed above this method.
        byte[] Packet = new byte[68];
        Buffer.BlockCopy(Identity, 0, Packet, 0, Identity.Length);
        Buffer.BlockCopy(Px, 0, Packet, 4, Px.Length);
        Buffer.BlockCopy(Py, 0, Packet, 8, Py.Length);
        Buffer.BlockCopy(Pz, 0, Packet, 12, Pz.Length);
        Buffer.BlockCopy(Rx, 0, Packet, 16, Rx.Length);
        Buffer.BlockCopy(Ry, 0, Packet, 20, Ry.Length);
        Buffer.BlockCopy(Rz, 0, Packet, 24, Rz.Length);
        Buffer.BlockCopy(Rw, 0, Packet, 28, Rw.Length);
        Buffer.BlockCopy(IsSpeedTransfer, 0, Packet, 32, IsSpeedTransfer.Length);
        Buffer.BlockCopy(Sx, 0, Packet, 36, Sx.Length);
        Buffer.BlockCopy(Sy, 0, Packet, 40, Sy.Length);
        Buffer.BlockCopy(Sz, 0, Packet, 44, Sz.Length);
        Buffer.BlockCopy(Val, 0, Packet, 48, Val.Length);
        Buffer.BlockCopy(OwnerInd, 0, Packet, 52, OwnerInd.Length);
        Buffer.BlockCopy(ObjInd, 0, Packet, 56, ObjInd.Length);
        Buffer.BlockCopy(ServObj, 0, Packet, 60, ServObj.Length);
        Buffer.BlockCopy(ManagedIndex, 0, Packet, 64, ManagedIndex.Length);
        SendData(UsingReliableMethod,-1,Packet);
    }
    public void GetObjectCreated(byte[] ObjectData)
    {
        if (!HasLength(ObjectData, 68))
            return;
        float px = BitConverter.ToSingle(ObjectData, 4);
        float py = BitConverter.ToSingle(ObjectData, 8);
        float pz = BitConverter.ToSingle(ObjectData, 12);
        float rx = BitConverter.ToSingle(ObjectData, 16);
        float ry = BitConverter.ToSingle(ObjectData, 20);
        float rz = BitConverter.ToSingle(ObjectData, 24);
        float rw = BitConverter.ToSingle(ObjectData, 28);
        int ispetrigidebody = BitConverter.ToInt32(ObjectData, 32);
        float Speedx = BitConverter.ToSingle(ObjectData, 36);
        float Speedy = BitConverter.ToSingle(ObjectData, 40);
        float Speedz = BitConverter.ToSingle(ObjectData, 44);
        int ValueOfObject = BitConverter.ToInt32(ObjectData, 48);
        int OwnerindexOfObject = BitConverter.ToInt32(ObjectData, 52);
        int ObjectIndexOfObject = BitConverter.ToInt32(ObjectData, 56);
        int IsServerObject = BitConverter.ToInt32(ObjectData, 60);
        int managedIndex = BitConverter.ToInt32(ObjectData, 64);
        if (!IsIndexInRange(ObjectIndexOfObject, ObjForCreate))
            return;
        // -1 means unmanaged. Any other index must fit ObjectManageList.
        if (managedIndex != -1 && !IsIndexInRange(managedIndex, ObjectManageList))
            return;
        Vector3 Pos = new Vector3();
        Pos.x = px;
        Pos.y = py;
        Pos.z = pz;
        Quaternion rot = new Quaternion();
        rot.x = rx;
        rot.y = ry;
        rot.z = rz;
        rot.w = rw;
        GameObject ins = null;
        // Managed objects are kept in their slot so GetObjectDestroy can find them by index.
        if (managedIndex != -1)//when it got create
        {
            ins = ObjectManageList[managedIndex] = Instantiate(ObjForCreate[ObjectIndexOfObject], Pos, rot) as GameObject;
            ObjectManageList[managedIndex].SendMessage("SignManageIndex", managedIndex, SendMessageOptions.DontRequireReceiver);//the index is kept in ObjectManageList.
            ObjectManageList[managedIndex].SendMessage("SignOwner", OwnerindexOfObject);
            ObjectManageList[managedIndex].SendMessage("ValueToAssign", ValueOfObject, SendMessageOptions.DontRequireReceiver);
        }
        else if (IsServerObject == 0)
        {
             // An unmanaged object is only spawned, never tracked.
             ins= Instantiate(ObjForCreate[ObjectIndexOfObject], Pos, rot) as GameObject;
            ins.SendMessage("SignOwner", OwnerindexOfObject);
            ins.SendMessage("ValueToAssign", ValueOfObject, SendMessageOptions.DontRequireReceiver);
            
        }
            Vector3 Speed=Vector3.zero;
            if (ispetrigidebody == 1)
            {
                Speed.x = Speedx;
                Speed.y = Speedy;
                Speed.z = Speedz;
                // Velocity is only applied when a copy was made here, and the prefab then needs a
                // Rigidbody.
                if (ins != null)
                    ins.GetComponent<Rigidbody>().velocity = Speed;
            }

        if (IsServerObject == 1)//when it works on server.
        {
            // A server object is not instantiated from this packet on any device. Only the device
            // whose index equals ServerDeviceIndex reacts. It takes the first empty slot of
            // ObjectManageList and rebroadcasts the object with IsServerObject 0 and that slot, so
            // every device then builds it under the same managed index. Example: with slots 0 and
            // 1 filled, slot 2 is used.
            if (ServerDeviceIndex == MyIndex)//searching on local, whoever server id is which means the one who are on the package owner will try to track and give when it need
            {
                // If no slot is empty this stays -1, and the rebroadcast then creates an unmanaged
                // copy on every device.
                int AvaliableIndex = -1;
                for (int i = 0; i < ObjectManageList.Length; i++)
                {
                    if (ObjectManageList[i] == null)
                    {
                        AvaliableIndex = i;
                        break;
                    }
                }
                SendObjectCreated(Pos, rot, ispetrigidebody, Speed, ValueOfObject, OwnerindexOfObject, ObjectIndexOfObject, true, 0,AvaliableIndex);
            }
        }
    }
    public void SendObjectDestroy(int DestroyedIndex, int WhoDestroy, string Message)
    {
        byte[] Identity = BitConverter.GetBytes(19);
        byte[] DestroyIndex = BitConverter.GetBytes(DestroyedIndex);
        byte[] Who = BitConverter.GetBytes(WhoDestroy);
        byte[] MessageText= System.Text.Encoding.Unicode.GetBytes(Message);
        // 12 bytes of header plus the UTF-16 message.
        byte[]  Packet = new byte[12 + MessageText.Length];
        Buffer.BlockCopy(Identity, 0, Packet, 0, Identity.Length);
        Buffer.BlockCopy(DestroyIndex, 0, Packet, 4, DestroyIndex.Length);
        Buffer.BlockCopy(Who, 0, Packet, 8, Who.Length);
        Buffer.BlockCopy(MessageText, 0, Packet, 12, MessageText.Length);
        SendData(true, -1, Packet);
    }

    public void GetObjectDestroy(byte[] DestroyData)
    {
        if (!HasLength(DestroyData, 12))
            return;
        int DestroyIndex = BitConverter.ToInt32(DestroyData, 4);
        if (!IsIndexInRange(DestroyIndex, ObjectManageList))
            return;
      int Who= BitConverter.ToInt32(DestroyData, 8);
        byte[] content = new byte[DestroyData.Length - 12];
        Buffer.BlockCopy(DestroyData, 12, content, 0, DestroyData.Length - 12);
        string msg = System.Text.Encoding.Unicode.GetString(content);
        // A repeated destroy for an empty slot does nothing, so the message shows once per device.
        if (ObjectManageList[DestroyIndex] != null)
        {
            AddMessageToLog(msg, false);
            Destroy(ObjectManageList[DestroyIndex]);//nothing receives a "DestroyMe".
            ObjectManageList[DestroyIndex] = null;
        }
    }

    /// <summary>
    /// The parameter named Time hides UnityEngine.Time inside this method.
    /// </summary>
    public void SendTime(int Time)
    {
        byte[] Identity = BitConverter.GetBytes(20);
        byte[] timebyte = BitConverter.GetBytes(Time);
        byte[] Packet = new byte[8];
        Buffer.BlockCopy(Identity, 0, Packet, 0, Identity.Length);
        Buffer.BlockCopy(timebyte, 0, Packet, 4, timebyte.Length);
        SendData(false, -1, Packet);
    }
    public void GetTime(byte[] TimeData)
    {
        if (!HasLength(TimeData, 8))
            return;
        int time = BitConverter.ToInt32(TimeData, 4);
        gameObject.SendMessage("OnTimeUpdated", time);
    }
    /////CHOOSE TEAM
    /////Send choose team Packet 17
    /////BODY 0
    ///MyIngameIndex,
    ///TeamID
    public void SendChooseTeam(int PlayerIndex,int TeamChosen)
    {
        byte[] Identity = BitConverter.GetBytes(17);
        byte[] PlayerI = BitConverter.GetBytes(PlayerIndex);
        byte[] TeamI = BitConverter.GetBytes(TeamChosen);
        byte[] Packet = new byte[12];
        Buffer.BlockCopy(Identity, 0, Packet, 0, Identity.Length);
        Buffer.BlockCopy(PlayerI, 0, Packet, 4, PlayerI.Length);
        Buffer.BlockCopy(TeamI, 0, Packet, 8, TeamI.Length);
        SendData(true, -1, Packet);
    }
    public void GetChooseTeam(byte[] ChooseTeamData)
    {
        if (!HasLength(ChooseTeamData, 12))
            return;
        int PlayerIndex = BitConverter.ToInt32(ChooseTeamData, 4);
        int TeamChosen = BitConverter.ToInt32(ChooseTeamData, 8);
        if (!IsIndexInRange(PlayerIndex, PlayersBelongTeam))
            return;
        PlayersBelongTeam[PlayerIndex] = TeamChosen;
        // Removing from both lists first means a re-pick moves the player and never lists them
        // twice. A team other than 0 or 1 leaves them in neither list.
        TeamAPlayerList.Remove(PlayerIndex);
        TeamBPlayerList.Remove(PlayerIndex);
        if (TeamChosen == 0)
            TeamAPlayerList.Add(PlayerIndex);
        if (TeamChosen == 1)
            TeamBPlayerList.Add(PlayerIndex);
    }
    //SyncronizeTeamScore
   public void SendSyncronizeTeamScore(int Team,int Score )
    {
        byte[] Identity = BitConverter.GetBytes(18);
        byte[] TeanByte = BitConverter.GetBytes(Team);
        byte[] ScoreByte = BitConverter.GetBytes(Score);
        byte[] Packet = new byte[12];
        Buffer.BlockCopy(Identity, 0, Packet, 0, Identity.Length);
        Buffer.BlockCopy(TeanByte, 0, Packet, 4, TeanByte.Length);
        Buffer.BlockCopy(ScoreByte, 0, Packet, 8, ScoreByte.Length);
        SendData(true, -1, Packet);
    }
    void GetSyncornizeTeamScore(byte[] ScoreData)
    {
        if (!HasLength(ScoreData, 12))
            return;
        int Team = BitConverter.ToInt32(ScoreData, 4);
        // Any team other than 0 is taken as team B.
        if (Team == 0)
            TeamAScore = BitConverter.ToInt32(ScoreData,8);
        else
            TeamBScore = BitConverter.ToInt32(ScoreData, 8);
    }
    /// <summary>
    /// //SendRemoteCharAnimation
    /// </summary>
    /// <param name="AnimationID"></param>
    public void SendRemoteCharAnimation(int AnimationID)
    {
        byte[] Identity = BitConverter.GetBytes(25);
        byte[] Anim = BitConverter.GetBytes(AnimationID);
        byte[] Packet = new byte[12];
        Buffer.BlockCopy(Identity, 0, Packet, 0, Identity.Length);
        Buffer.BlockCopy(MyIndexBC, 0, Packet, 4, MyIndexBC.Length);
        Buffer.BlockCopy(Anim, 0, Packet, 8, Anim.Length);
        SendData(false, -1, Packet);
    }
    private void GetRemoteCharAnimation(byte[] AnimCharData)
    {
        if (!HasLength(AnimCharData, 12))
            return;
        int Who = BitConverter.ToInt32(AnimCharData, 4);
        int Anim = BitConverter.ToInt32(AnimCharData, 8);
        if (IsIndexInRange(Who, AllPlayersChar) && AllPlayersChar[Who] != null)
            if (Who != MyIndex)
            {
                // Only animation 0 is handled.
                if (Anim == 0)//ThrowGrenage
                {
                    AllPlayersChar[Who].GetComponent<CharacterPrefabInterface>().PlayThrowGrenadeAnim();
                }
            }

    }
    /// <summary>
    /// Call to allow itegration of send grey class change/makeup.
    /// </summary>
    /// <param name="MyTeam"></param>
    public void UpdateTeamStatus(int MyTeam,int IsReplyRequired)//this require a package identity to control which 
    {
        TeamPicked = MyTeam;
        byte[] Identity = BitConverter.GetBytes(26);
        byte[] TeamBytes = BitConverter.GetBytes(MyTeam);
        byte[] ReplyRequired = BitConverter.GetBytes(IsReplyRequired);
        byte[] Packet = new byte[16];
        Buffer.BlockCopy(Identity, 0, Packet, 0, Identity.Length);
        Buffer.BlockCopy(MyIndexBC, 0, Packet, 4, MyIndexBC.Length);
        Buffer.BlockCopy(TeamBytes, 0, Packet, 8, TeamBytes.Length);
        Buffer.BlockCopy(ReplyRequired, 0, Packet, 12, ReplyRequired.Length);
        SendData(true, -1, Packet);
        if (Networking_Method==0)//Record the picked team.
        {
            var hash = new ExitGames.Client.Photon.Hashtable();
            // "TB" keeps my team as a player property under Photon.
            hash.Add("TB", TeamPicked);
            PhotonNetwork.player.SetCustomProperties(hash);
        }
    }
    public void GetUpdateTeamStatus(byte[] TeamData)
    {
        if (!HasLength(TeamData, 16))
            return;
        int i = BitConverter.ToInt32(TeamData, 4);
        int Team = BitConverter.ToInt32(TeamData, 8);
        int ReplyRequired = BitConverter.ToInt32(TeamData, 12);
        if (!IsIndexInRange(i, PlayerTeam))
            return;
        PlayerTeam[i] = Team;
        if (ReplyRequired == 1)
            UpdateTeamStatus(TeamPicked,0);
        if (IsIndexInRange(i, AllPlayersChar) && AllPlayersChar[i] != null && IsIndexInRange(MyIndex, PlayerTeam))
        {
            int IndicatorColor;
            if (PlayerTeam[i] == PlayerTeam[MyIndex])
                IndicatorColor = 1;
            else
                IndicatorColor = 0;
            AllPlayersChar[i].GetComponent<CharacterPrefabInterface>().ChangeMiniMapDot(IndicatorColor);
        }
        gameObject.SendMessage("OnPlayerPickTeam");
    }

    private void OnGUI()//this is to show those log message.
    {
        // Layout is in 1280x720 units and scaled to the screen.
        GUIUtility.ScaleAroundPivot(scale, Vector2.zero);
        GUI.skin = BasicSkin;
        int i = 0;
        foreach(string t in GameLogMessage)
        {
            // Rows start at y 300 in base units and step by 36, so the third message is at 372.
            GUI.Label(new Rect(10, MinHieght + (MessageSpace * i), 1910, ((36))), t);
            i++;
        }
    }
    ////////

    [Header("Chatting")]
    public List<string> ChattingMessage = new List<string>();
    ////////
	private void GenerateParticleCach()
	{
        // The Pre index matches the particle type in GetBulletParticle, so Pre needs at least
        // seven entries; Pre[5] is not used. Ten per type matches the 10-slot arrays and the wrap
        // at 10.
        for(int i =0; i < 10; i++)//so with such design, there will be only 10 particle will show at once.
        {
            Concretecache[i] = (GameObject)Instantiate(Pre[1], Vector3.zero, transform.rotation);
            Woodcache[i] = (GameObject)Instantiate(Pre[2], Vector3.zero, transform.rotation);
            Metalcache[i] =(GameObject) Instantiate(Pre[3], Vector3.zero, transform.rotation);
            Dirtcache[i] = (GameObject)Instantiate(Pre[4], Vector3.zero, transform.rotation);
            Bloodcache[i] = (GameObject)Instantiate(Pre[6], Vector3.zero, transform.rotation);
			untaggedcache[i] = (GameObject)Instantiate(Pre[0], Vector3.zero, transform.rotation);
        }
	}

}
