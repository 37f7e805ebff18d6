/*
 * Relays game byte payloads between UNET clients through the server, and pushes lobby, ID,
 * disconnect and player-count notices from the server to every client. Init registers client
 * handlers for five message types and a server handler for relayed payloads, so it must run before
 * any of them arrive. A client's SendNetworkMessage goes to the server, which stamps the sender's
 * connection id and forwards the payload to one connection or to all. Each client then drops its
 * own echo by comparing that id with MyID, which the server set earlier through SendIDToClient.
 */
using UnityEngine;
using UnityEngine.Networking;

public class NetworkTransporting_uNET : NetworkBehaviour {

    /// <summary>
    /// Custom message ids sit above MsgType.Highest so they do not clash with UNET's built-in
    /// types; handlers are looked up by these exact numbers, so both sides must use the same
    /// values.
    /// </summary>
    const short OnClientMessageTypeID = MsgType.Highest + 1;
    const short OnServerMessageTypeID = MsgType.Highest + 2;
    const short OnClientLobUpdMessageTypeID = MsgType.Highest + 3;
    const short OnClientGetAssignedIDMessageTypeID = MsgType.Highest + 4;
    const short OnClientDisfromSerMessageTypeID = MsgType.Highest + 5;
    const short OnClientPlayerCountMessageTypeID = MsgType.Highest + 6;

    [SerializeField]
    LAN_MultiplayerInGameController_uNET NetMan;

    public NetworkClient m_client;
    public InGameController ControllerInGame;

    /// <summary>
    /// Stays -1 until the server's ID message arrives, so echoes of this client's own payloads are
    /// only filtered after that.
    /// </summary>
    public int MyID = -1;

    public class ClientIDPack : MessageBase
    {
        public int ClientID;

        public ClientIDPack()
        {
        }

        //override for serialization
        public override void Serialize(NetworkWriter writer)
        {
            writer.WritePackedUInt32((uint)ClientID);
        }
        //override for de serialization
        public override void Deserialize(NetworkReader reader)
        {
            ClientID = (int)reader.ReadPackedUInt32();
        }
    }

    public class ToServerMessagePack : MessageBase
    {
        public int RecieverID;
        public byte[] Datas;

        public ToServerMessagePack()
        {
        }

        //override for serialization
        public override void Serialize(NetworkWriter writer)
        {
            // The uint cast round-trips negative ids: the broadcast marker -1 is written as
            // 4294967295 and read back as -1 by the int cast in Deserialize.
            writer.WritePackedUInt32((uint)RecieverID);
            // WriteBytesFull writes a length prefix before the bytes, which ReadBytesAndSize
            // consumes, so both methods must keep these calls paired and in the same field order.
            writer.WriteBytesFull(Datas);
        }

        //override for de serialization
        public override void Deserialize(NetworkReader reader)
        {
            RecieverID = (int)reader.ReadPackedUInt32();
            Datas = reader.ReadBytesAndSize();
        }
    }

    public class ToClientMessagePack : MessageBase
    {
        public int SenderID;
        public byte[] Datas;

        public ToClientMessagePack()
        {
        }

        //override for serialization
        public override void Serialize(NetworkWriter writer)
        {
            writer.WritePackedUInt32((uint)SenderID);
            writer.WriteBytesFull(Datas);
        }

        //override for de serialization
        public override void Deserialize(NetworkReader reader)
        {
            SenderID = (int)reader.ReadPackedUInt32();
            Datas = reader.ReadBytesAndSize();
        }
    }

    public class ToClientLobbyPack : MessageBase
    {
        public int Mode;
        public int SceneIndex;
        public int TotalPlayer;

        public ToClientLobbyPack()
        {
        }

        //override for serialization
        public override void Serialize(NetworkWriter writer)
        {
            writer.WritePackedUInt32((uint)Mode);
            writer.WritePackedUInt32((uint)SceneIndex);
            writer.WritePackedUInt32((uint)TotalPlayer);
        }

        //override for de serialization
        public override void Deserialize(NetworkReader reader)
        {
            Mode = (int)reader.ReadPackedUInt32();
            SceneIndex = (int)reader.ReadPackedUInt32();
            TotalPlayer = (int)reader.ReadPackedUInt32();
        }
    }

    public void Init(NetworkClient client , LAN_MultiplayerInGameController_uNET NetworkManager_uNET)
    {
        m_client = client;
        Debug.Log("Transproter Init : " + client.connection.connectionId);
        NetMan = NetworkManager_uNET;
        //Client
        m_client.RegisterHandler(OnClientGetAssignedIDMessageTypeID, OnIDAssigned);
        m_client.RegisterHandler(OnClientMessageTypeID, OnClientRecieveMessage);
        m_client.RegisterHandler(OnClientLobUpdMessageTypeID, OnClientGetLobbyUpdate);
        m_client.RegisterHandler(OnClientDisfromSerMessageTypeID, OnSomeoneDisconnected);
        m_client.RegisterHandler(OnClientPlayerCountMessageTypeID, OnPlayerCount);

        //Server
        NetworkServer.RegisterHandler(OnServerMessageTypeID, OnServerRecieveMessage);
    }

    public void SendIDToClient(int TheClientID)
    {
        ClientIDPack IDPack = new ClientIDPack();
        IDPack.ClientID = TheClientID;
        // The same number is both the target connection id and the payload, so a client's MyID
        // equals the connection id the server later stamps as SenderID on that client's relayed
        // payloads.
        NetworkServer.SendToClient(TheClientID, OnClientGetAssignedIDMessageTypeID, IDPack);
    }

    public void OnIDAssigned(NetworkMessage netMsg)
    {
        ClientIDPack IDPack = netMsg.ReadMessage<ClientIDPack>();
        MyID = IDPack.ClientID;
        NetMan.MyIndex = MyID;
    }

    /// <summary>
    /// Every payload goes to the server, never straight to a peer; Reciever -1 asks for a
    /// broadcast, and any other value names one connection id.
    /// </summary>
    public void SendNetworkMessage(byte[] DataToSend, bool IsReliable , int Reciever)
    {
        ToServerMessagePack ServerPack = new ToServerMessagePack();
        ServerPack.RecieverID = Reciever;
        ServerPack.Datas = DataToSend;
        if (IsReliable)
        {
            m_client.Send(OnServerMessageTypeID, ServerPack);
        }
        else
        {
            m_client.SendUnreliable(OnServerMessageTypeID, ServerPack);
        }
        
    }

    void OnServerRecieveMessage(NetworkMessage netMsg)
    {
        ToServerMessagePack ServerPack = netMsg.ReadMessage<ToServerMessagePack>();

        ToClientMessagePack ClientPack = new ToClientMessagePack();
        ClientPack.Datas = ServerPack.Datas;
        // The sender id comes from the connection the message arrived on, not from the payload.
        ClientPack.SenderID = netMsg.conn.connectionId;

        // A broadcast includes the sender itself, and its client discards that copy in
        // OnClientRecieveMessage.
        if (ServerPack.RecieverID == -1)
        {
            //Send to all
            NetworkServer.SendToAll(OnClientMessageTypeID, ClientPack);
        }
        else
        {
            //Send to speciafic player
            NetworkServer.SendToClient(ServerPack.RecieverID, OnClientMessageTypeID, ClientPack);
        }
        
    }

    void OnClientRecieveMessage(NetworkMessage netMsg)
    {
        ToClientMessagePack GetServerMSG = netMsg.ReadMessage<ToClientMessagePack>();
        // Payloads that arrive before ControllerInGame is set are discarded, not queued.
        if (GetServerMSG.SenderID != MyID)
        {
            if (ControllerInGame != null)
            {
                ControllerInGame.RecievedByteCode(GetServerMSG.Datas);
            }
        }

    }

    public void SendLoadSceneMessage(int Mode,int SceneIndex)
    {
        // Scene loading is only broadcast once NetMan reports all clients signed; otherwise it
        // only logs.
        if (NetMan.IsAllCientSigned)
        {
            ToClientLobbyPack Pack = new ToClientLobbyPack();
            Pack.Mode = Mode;
            Pack.SceneIndex = SceneIndex;
            Pack.TotalPlayer = NetMan.TotalPlayer;

            NetworkServer.SendToAll(OnClientLobUpdMessageTypeID, Pack);
        }
        else
        {
            Debug.Log("Not All Client signed");
        }
    }

    void OnClientGetLobbyUpdate(NetworkMessage netMsg)
    {
        ToClientLobbyPack Pack = netMsg.ReadMessage<ToClientLobbyPack>();
        // The static is set before the scene load begins, so it is already in place for the new
        // scene.
        InGameController.Networking_Method = 1;

        NetMan.TotalPlayer = Pack.TotalPlayer;
        LoadScneneUtility.LoadSceneWithLoadingScreen(Pack.Mode, Pack.SceneIndex);
    }

    public void SendSomeoneHasDisconnect(int DisConnID)
    {
        ClientIDPack IDPack = new ClientIDPack();
        IDPack.ClientID = DisConnID;
        NetworkServer.SendToAll(OnClientDisfromSerMessageTypeID, IDPack);
    }

    //Every device keeps the in-game player count from the server's count, as over Photon on each join and leave.
    public void SendPlayerCount(int Count)
    {
        // ClientIDPack is reused here; its ClientID field carries the count, not an id.
        ClientIDPack IDPack = new ClientIDPack();
        IDPack.ClientID = Count;
        NetworkServer.SendToAll(OnClientPlayerCountMessageTypeID, IDPack);
    }

    void OnPlayerCount(NetworkMessage netMsg)
    {
        if (ControllerInGame != null)
        {
            // Without a controller the message is dropped unread.
            ControllerInGame.HowManyPlayers = netMsg.ReadMessage<ClientIDPack>().ClientID;
        }
    }

    void OnSomeoneDisconnected(NetworkMessage netMsg)
    {
        ClientIDPack IDPack = netMsg.ReadMessage<ClientIDPack>();
        int DiscID = IDPack.ClientID;
        Debug.Log("Get PLayer ID " + DiscID + " have disconnected message");
        if (ControllerInGame != null)
        {
            ControllerInGame.OnPlayerLeft(DiscID);
        }
        else
        {
            Debug.LogWarning("ControllerInGame is not assinged! ");
        }
    }

    void UNetVersion()
    {
    }

    public void SendAData()
    {
        print("A data is sent!!");
        
        // GetBytes(15) yields the four bytes of an int, sent unreliably for the server to relay to
        // connection 1 only.
        byte[] serializedMessage = System.BitConverter.GetBytes(15);
        
        SendNetworkMessage(serializedMessage, false , 1);
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        // Returning false tells UNET no sync state was written, matching OnDeserialize, which
        // reads nothing.
        bool objectWritten = false;
        return objectWritten;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {

    }
}
