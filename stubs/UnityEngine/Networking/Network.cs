// Stand-in for Unity's legacy (pre-uNET) UnityEngine.Network: this machine's address, and a peer type that stays Disconnected (the game never starts the legacy network).
namespace UnityEngine
{
	public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }

	public struct NetworkPlayer
	{
		public string ipAddress { get { return "127.0.0.1"; } }
	}

	public static class Network
	{
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }
		public static NetworkPeerType peerType { get { return NetworkPeerType.Disconnected; } }
		public static void Disconnect() { }
		public static void Disconnect(int timeout) { }
	}
}
