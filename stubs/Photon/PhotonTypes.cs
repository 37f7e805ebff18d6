// Stand-in for PUN classic's small types: PhotonPlayer, Room, RoomOptions, RaiseEventOptions, ReceiverGroup, TypedLobby,
// CloudRegionCode, ConnectionState, PhotonTargets, PunRPCAttribute, PhotonView (RPC) and Photon.PunBehaviour (the callbacks the game overrides).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Rooms number their players from 1 as they are added, and the first one added becomes master;
/// property setters merge the given table into the stored one, and for the local player's room they
/// raise the matching callback through PhotonNetwork; RPCs go straight to [PunRPC] methods on the
/// local object, or to PhotonHost for other devices' players.
/// </summary>
public enum ConnectionState { Disconnected, Connecting, Connected, Disconnecting, InitializingApplication }
public enum CloudRegionCode { eu, us, asia, jp, au, usw, sa, cae, none }
public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }
public enum ReceiverGroup : byte { Others = 0, All = 1, MasterClient = 2 }

public class TypedLobby
{
	public string Name = "";
	public static readonly TypedLobby Default = new TypedLobby();
}

public class RoomOptions
{
	public byte MaxPlayers;
	public Hashtable CustomRoomProperties;
	public string[] CustomRoomPropertiesForLobby;
}

public class RaiseEventOptions
{
	public static readonly RaiseEventOptions Default = new RaiseEventOptions();
	public ReceiverGroup Receivers;
	public int[] TargetActors;
}

// One player in a room; the same instance stays for as long as the player is in the room. Equal by ID.
public class PhotonPlayer
{
	public int ID { get; internal set; }
	public string NickName { get; internal set; }
	public readonly bool isLocal;
	public Hashtable customProperties { get; internal set; }
	internal Room room;

	internal PhotonPlayer(bool isLocal, string nickName) { this.isLocal = isLocal; NickName = nickName; ID = -1; customProperties = new Hashtable(); }

	// Applied at once; a null value removes the key; this client hears of its own player's change at once, of another's a frame later.
	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		if (propertiesToSet == null) return;
		customProperties.Merge(propertiesToSet);
		if (room != null && room == PhotonNetwork.room)
			(isLocal ? (Action<string, object[]>)PhotonNetwork.Send : PhotonNetwork.Callback)("OnPhotonPlayerPropertiesChanged", new object[] { new object[] { this, new Hashtable(propertiesToSet) } });
	}

	public override bool Equals(object obj) { PhotonPlayer p = obj as PhotonPlayer; return p != null && p.ID == ID; }
	public override int GetHashCode() { return ID; }
	public override string ToString() { return "#" + ID.ToString("00") + " '" + NickName + "'" + (isLocal ? " (local)" : ""); }
}

public class Room
{
	public string name { get; internal set; }
	public int maxPlayers { get; internal set; }
	public Hashtable customProperties { get; internal set; }
	public int playerCount { get { return players.Count; } }
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal int masterId = -1, nextActor = 1;

	internal Room(string name, int maxPlayers, Hashtable props) { this.name = name; this.maxPlayers = maxPlayers; customProperties = new Hashtable(); customProperties.Merge(props); }

	internal bool IsFull { get { return maxPlayers > 0 && players.Count >= maxPlayers; } }
	internal PhotonPlayer Master { get { return players.Find(p => p.ID == masterId); } }

	internal void Add(PhotonPlayer p) { p.ID = nextActor++; p.room = this; players.Add(p); if (masterId < 0) masterId = p.ID; }

	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		if (propertiesToSet == null) return;
		customProperties.Merge(propertiesToSet);
		if (this == PhotonNetwork.room) PhotonNetwork.Callback("OnPhotonCustomRoomPropertiesChanged", new Hashtable(propertiesToSet));
	}

	public override string ToString() { return "Room '" + name + "' " + players.Count + "/" + maxPlayers; }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPCAttribute : Attribute { }

// Calls [PunRPC] methods by name: on this object's scripts for the local player, handed to the host for other devices' players.
public class PhotonView : UnityEngine.MonoBehaviour
{
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		Room r = PhotonNetwork.room;
		if (r == null) { Debug.LogError("PhotonView.RPC '" + methodName + "' needs a room."); return; }
		foreach (PhotonPlayer p in r.players.ToArray())
		{
			// Buffered and ViaServer targets act like their plain forms in this stub: nothing is
			// stored for players who join later, and the local call runs at once. PUN keeps
			// buffered RPCs on the server for later joiners and routes ViaServer calls back
			// through the server.
			bool to = target == PhotonTargets.MasterClient ? p.ID == r.masterId
				: target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered ? !p.isLocal : true;
			if (to) Send(p, methodName, parameters);
		}
	}

	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (PhotonNetwork.room == null || targetPlayer == null) { Debug.LogError("PhotonView.RPC '" + methodName + "' needs a room and a target player."); return; }
		Send(targetPlayer, methodName, parameters);
	}

	void Send(PhotonPlayer p, string methodName, object[] parameters)
	{
		if (p.isLocal) Invoke(gameObject, methodName, parameters);
		else PhotonHost.Deliver(p, parameters != null && parameters.Length == 1 ? parameters[0] : parameters);
	}

	internal static void Invoke(GameObject go, string methodName, object[] parameters)
	{
		int found = 0;
		foreach (UnityEngine.MonoBehaviour mb in go.GetComponents<UnityEngine.MonoBehaviour>())
		{
			MethodInfo m = PhotonNetwork.Find(mb.GetType(), methodName, -1);
			if (m == null || !m.IsDefined(typeof(PunRPCAttribute), true)) continue;
			found++;
			PhotonNetwork.Call(mb, m, parameters ?? new object[0]);
		}
		if (found == 0) Debug.LogError("PhotonView on " + go.name + ": no [PunRPC] method " + methodName);
	}
}

namespace Photon
{
	// The PUN callbacks this game overrides; PhotonNetwork delivers every callback by name to every script, so others need no declaration here.
	public class PunBehaviour : UnityEngine.MonoBehaviour
	{
		public virtual void OnJoinedLobby() { }
		public virtual void OnCreatedRoom() { }
		public virtual void OnPhotonCreateRoomFailed(object[] codeAndMsg) { }
		public virtual void OnJoinedRoom() { }
		public virtual void OnLeftRoom() { }
		public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
		public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
		public virtual void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps) { }
		public virtual void OnDisconnectedFromPhoton() { }
		public virtual void OnPhotonMaxCccuReached() { }
	}
}
