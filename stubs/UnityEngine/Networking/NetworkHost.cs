// Host-facing side of the uNET stand-in: other devices' clients (by name) connected to the server running in this process, and
// other devices' servers (by name) hosted on this machine's address, which this process's client can join.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public static class NetworkHost
	{
		// (peer name, msgType, bytes as the server's Serialize wrote them) for each message a peer receives, a frame after it was sent.
		// Cleared by EngineHost.Reset.
		public static event Action<string, short, byte[]> PeerReceived;
		static readonly Dictionary<string, NetworkConnection> peers = new Dictionary<string, NetworkConnection>();
		static readonly Dictionary<string, int> hostPorts = new Dictionary<string, int>();
		static readonly Dictionary<string, NetworkClient> hostClients = new Dictionary<string, NetworkClient>();

		static NetworkHost() { EngineHost.Resetting += () => { peers.Clear(); hostPorts.Clear(); hostClients.Clear(); PeerReceived = null; }; }

		static NetworkConnection Conn(string name)
		{
			NetworkConnection c;
			return peers.TryGetValue(name, out c) && c.open && NetworkServer.connections.Contains(c) ? c : null;
		}

		// Connects that device's client to the server listening at address:port (port -1: whatever port it listens on).
		// Returns its connection id (OnServerConnect a frame later), or -1 when nothing listens there or the server is full.
		public static int PeerConnect(string name, string address = "127.0.0.1", int port = -1)
		{
			NetworkConnection c = Conn(name);
			if (c != null) return c.connectionId;
			bool here = address == "127.0.0.1" || address == "localhost";
			if (!here || !NetworkServer.active || (port != -1 && port != NetworkServer.port)) return -1;
			c = NetworkServer.Accept(null, name, false);
			if (c == null) return -1;
			peers[name] = c;
			NetworkManager m = NetworkServer.manager;
			EngineHost.Later(() => { if (c.open && m != null && NetworkServer.manager == m) m.OnServerConnect(c); });
			return c.connectionId;
		}

		// That peer sends a message to the server (its handler for msgType gets it a frame later).
		public static bool PeerSend(string name, short msgType, byte[] payload)
		{
			NetworkConnection c = Conn(name);
			if (c == null) return false;
			NetworkServer.Receive(c, msgType, payload == null ? new byte[0] : (byte[])payload.Clone());
			return true;
		}

		public static bool PeerSend(string name, short msgType, MessageBase msg) { return PeerSend(name, msgType, NetworkServer.Pack(msg)); }

		// That peer's connection drops (OnServerDisconnect a frame later).
		public static bool PeerDisconnect(string name)
		{
			NetworkConnection c = Conn(name);
			peers.Remove(name);
			if (c == null) return false;
			NetworkServer.Drop(c);
			return true;
		}

		// That device hosts a server at 127.0.0.1:port; false if a server already listens there.
		public static bool PeerHost(string name, int port)
		{
			if (hostPorts.ContainsValue(port) || (NetworkServer.active && NetworkServer.port == port)) return false;
			hostPorts[name] = port;
			return true;
		}

		public static bool IsPeerHost(string name) { return hostPorts.ContainsKey(name); }

		// A client of this process connects to 127.0.0.1:port: the server hosted there takes it as its first client (connection 1).
		internal static NetworkConnection Join(NetworkClient client, int port)
		{
			foreach (var h in hostPorts)
				if (h.Value == port)
				{
					client.peerServer = h.Key;
					hostClients[h.Key] = client;
					return new NetworkConnection { connectionId = 1, client = client, peer = h.Key, address = "127.0.0.1" };
				}
			return null;
		}

		// That device's server sends the client connected to it a message (its handler for msgType gets it a frame later).
		public static bool PeerHostSend(string name, short msgType, byte[] payload)
		{
			NetworkClient c;
			if (!hostClients.TryGetValue(name, out c) || !c.isConnected || c.peerServer != name) return false;
			c.Receive(msgType, payload == null ? new byte[0] : (byte[])payload.Clone());
			return true;
		}

		public static bool PeerHostSend(string name, short msgType, MessageBase msg) { return PeerHostSend(name, msgType, NetworkServer.Pack(msg)); }

		// That device stops its server: the client connected to it loses the connection (OnClientDisconnect a frame later).
		public static bool PeerStopHost(string name)
		{
			NetworkClient c;
			if (!hostPorts.Remove(name)) return false;
			if (hostClients.TryGetValue(name, out c) && c.peerServer == name) c.Lost(false);
			hostClients.Remove(name);
			return true;
		}

		internal static void Deliver(string name, short msgType, byte[] data)
		{
			EngineHost.Later(() => { if (PeerReceived != null) PeerReceived(name, msgType, data); });
		}
	}
}
