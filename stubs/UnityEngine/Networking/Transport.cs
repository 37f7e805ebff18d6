// Stand-in for uNET's NetworkServer and NetworkClient over an in-process transport: one server listens on a port of this machine;
// a client that connects to 127.0.0.1 or localhost and that port reaches it (or the server another device hosts there: NetworkHost),
// any other address or port fails as a lost connection.
// Messages are written with the sender's Serialize and reach the receiver's handler a frame later (EngineHost.Later).
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public static class NetworkServer
	{
		public static bool active { get; private set; }
		internal static int port, maxConnections;
		internal static NetworkManager manager;
		internal static List<NetworkConnection> connections = new List<NetworkConnection>();
		static Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();

		static NetworkServer() { EngineHost.Resetting += () => { active = false; manager = null; connections.Clear(); handlers.Clear(); }; }

		public static void RegisterHandler(short msgType, NetworkMessageDelegate handler) { handlers[msgType] = handler; }

		internal static bool Listen(int listenPort, int max, NetworkManager by)
		{
			if (active) { Debug.LogError("NetworkServer: already listening on port " + port); return false; }
			active = true; port = listenPort; maxConnections = max; manager = by; connections.Clear();
			return true;
		}

		// Connection id 0 is the host's own client; any other gets the lowest free id from 1, as uNET reuses its slots.
		internal static NetworkConnection Accept(NetworkClient client, string peer, bool hostClient)
		{
			if (!hostClient && connections.FindAll(c => c.connectionId != 0).Count >= maxConnections) return null;
			int id = hostClient ? 0 : 1;
			while (connections.Exists(c => c.connectionId == id)) id++;
			NetworkConnection conn = new NetworkConnection { connectionId = id, client = client, peer = peer, address = hostClient ? "localClient" : "127.0.0.1" };
			connections.Add(conn);
			return conn;
		}

		internal static void Shutdown()
		{
			if (!active) return;
			active = false;
			foreach (NetworkConnection c in connections.ToArray())
			{
				c.open = false;
				if (c.client != null && c.connectionId != 0) c.client.Lost(false);
			}
			connections.Clear();
			manager = null;
		}

		// The client at the other end has gone: OnServerDisconnect a frame later.
		internal static void Drop(NetworkConnection conn)
		{
			if (!connections.Remove(conn)) return;
			conn.open = false;
			NetworkManager m = manager;
			EngineHost.Later(() => { if (m != null && active && manager == m) m.OnServerDisconnect(conn); });
		}

		internal static void Receive(NetworkConnection from, short msgType, byte[] data)
		{
			EngineHost.Later(() =>
			{
				if (!active || !from.open) return;
				NetworkMessageDelegate h;
				if (handlers.TryGetValue(msgType, out h)) h(new NetworkMessage { msgType = msgType, conn = from, reader = new NetworkReader(data) });
				else Debug.LogError("Unknown message ID " + msgType + " connId:" + from.connectionId);
			});
		}

		static void Post(NetworkConnection conn, short msgType, byte[] data)
		{
			if (conn.client != null) conn.client.Receive(msgType, data);
			else NetworkHost.Deliver(conn.peer, msgType, data);
		}

		public static bool SendToClient(int connectionId, short msgType, MessageBase msg)
		{
			NetworkConnection conn = active ? connections.Find(c => c.connectionId == connectionId) : null;
			if (conn == null) { Debug.LogError("SendToClient: no connection " + connectionId); return false; }
			Post(conn, msgType, Pack(msg));
			return true;
		}

		public static bool SendToAll(short msgType, MessageBase msg)
		{
			if (!active) return false;
			byte[] data = Pack(msg);
			foreach (NetworkConnection conn in connections.ToArray()) Post(conn, msgType, data);
			return true;
		}

		internal static byte[] Pack(MessageBase msg)
		{
			NetworkWriter w = new NetworkWriter();
			if (msg != null) msg.Serialize(w);
			return w.ToArray();
		}
	}

	public class NetworkClient
	{
		static readonly List<NetworkClient> clients = new List<NetworkClient>();
		public static bool active { get { return clients.Count > 0; } }

		public NetworkConnection connection { get; private set; }
		public bool isConnected { get; private set; }
		internal NetworkManager manager;
		internal string peerServer;	// the other device whose server this client joined
		readonly Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();

		static NetworkClient() { EngineHost.Resetting += () => clients.Clear(); }

		public NetworkClient() { connection = new NetworkConnection { client = this }; }

		public void RegisterHandler(short msgType, NetworkMessageDelegate handler) { handlers[msgType] = handler; }

		public void Connect(string serverIp, int serverPort)
		{
			if (!clients.Contains(this)) clients.Add(this);
			connection.address = serverIp;
			EngineHost.Later(() =>
			{
				if (!clients.Contains(this)) return;
				bool here = serverIp == "127.0.0.1" || serverIp == "localhost";
				NetworkConnection sc = here && NetworkServer.active && NetworkServer.port == serverPort ? NetworkServer.Accept(this, null, false) : null;
				if (sc == null && here) sc = NetworkHost.Join(this, serverPort);
				if (sc == null) { Lost(true); return; }
				Connected(sc);
				NetworkManager server = NetworkServer.manager;
				if (server != null && peerServer == null) server.OnServerConnect(sc);
			});
		}

		// The host's own client: joined to the server at once as connection 0, OnClientConnect a frame later.
		internal void ConnectLocal()
		{
			clients.Add(this);
			connection.address = "localServer";
			NetworkConnection sc = NetworkServer.Accept(this, null, true);
			connection.connectionId = sc.connectionId;
			connection.serverSide = sc;
			NetworkServer.manager.OnServerConnect(sc);
			EngineHost.Later(() => { if (clients.Contains(this) && sc.open) Connected(sc); });
		}

		void Connected(NetworkConnection sc)
		{
			connection.connectionId = sc.connectionId;
			connection.serverSide = sc;
			isConnected = true;
			if (manager != null) manager.OnClientConnect(connection);
		}

		// The connection failed or the server went away: OnClientDisconnect (now, or a frame later).
		internal void Lost(bool now)
		{
			bool was = clients.Remove(this);
			isConnected = false;
			if (!was || manager == null) return;
			if (now) manager.OnClientDisconnect(connection);
			else EngineHost.Later(() => manager.OnClientDisconnect(connection));
		}

		public void Disconnect()
		{
			clients.Remove(this);
			isConnected = false;
			if (connection.serverSide != null) NetworkServer.Drop(connection.serverSide);
		}

		public bool Send(short msgType, MessageBase msg)
		{
			if (!isConnected || !connection.serverSide.open) { Debug.LogError("NetworkClient.Send: not connected"); return false; }
			if (peerServer != null) NetworkHost.Deliver(peerServer, msgType, NetworkServer.Pack(msg));
			else NetworkServer.Receive(connection.serverSide, msgType, NetworkServer.Pack(msg));
			return true;
		}

		/// <summary>
		/// SendUnreliable goes through Send here, so its messages arrive in order, a frame later,
		/// just as reliable ones do; uNET sends them on its unreliable channel instead.
		/// </summary>
		public bool SendUnreliable(short msgType, MessageBase msg) { return Send(msgType, msg); }

		internal void Receive(short msgType, byte[] data)
		{
			EngineHost.Later(() =>
			{
				if (!isConnected) return;
				NetworkMessageDelegate h;
				if (handlers.TryGetValue(msgType, out h)) h(new NetworkMessage { msgType = msgType, conn = connection, reader = new NetworkReader(data) });
				else Debug.LogError("Unknown message ID " + msgType + " connId:" + connection.connectionId);
			});
		}
	}
}
