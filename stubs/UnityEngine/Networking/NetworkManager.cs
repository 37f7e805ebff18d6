// Stand-in for uNET's NetworkManager (host, server and client start and stop, with its virtual callbacks in uNET's order)
// and NetworkBehaviour (a MonoBehaviour with OnSerialize/OnDeserialize).
namespace UnityEngine.Networking
{
	public class NetworkManager : MonoBehaviour
	{
		public static NetworkManager singleton;
		public bool dontDestroyOnLoad = true;
		public string networkAddress = "localhost";
		public int networkPort = 7777;
		public int maxConnections = 4;
		public NetworkClient client;

		static NetworkManager() { EngineHost.Resetting += () => singleton = null; }

		// Kept across scene loads; a second manager is not used.
		void Awake()
		{
			if (singleton == this) return;
			if (dontDestroyOnLoad)
			{
				if (singleton != null) { Debug.LogWarning("Multiple NetworkManagers detected in the scene. The duplicate NetworkManager will be destroyed."); Destroy(gameObject); return; }
				DontDestroyOnLoad(gameObject);
			}
			singleton = this;
		}

		// OnStartHost, OnStartServer, OnServerConnect(connection 0), OnStartClient; OnClientConnect a frame later.
		public virtual NetworkClient StartHost()
		{
			OnStartHost();
			if (!NetworkServer.Listen(networkPort, maxConnections, this)) return null;
			OnStartServer();
			client = new NetworkClient { manager = this };
			client.ConnectLocal();
			OnStartClient(client);
			return client;
		}

		// OnStartClient, then OnClientConnect once connected, or OnClientDisconnect when nothing answers at networkAddress:networkPort.
		public NetworkClient StartClient()
		{
			client = new NetworkClient { manager = this };
			OnStartClient(client);
			client.Connect(networkAddress, networkPort);
			return client;
		}

		public void StopHost() { StopServer(); StopClient(); }
		public void StopServer() { if (NetworkServer.manager == this) NetworkServer.Shutdown(); }

		public void StopClient()
		{
			if (client != null) client.Disconnect();
			client = null;
		}

		public virtual void OnStartHost() { }
		public virtual void OnStartServer() { }
		public virtual void OnStartClient(NetworkClient client) { }
		public virtual void OnServerConnect(NetworkConnection conn) { }
		public virtual void OnServerDisconnect(NetworkConnection conn) { }
		public virtual void OnClientConnect(NetworkConnection conn) { }
		public virtual void OnClientDisconnect(NetworkConnection conn) { }
	}

	public class NetworkBehaviour : MonoBehaviour
	{
		public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
		public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
	}
}
