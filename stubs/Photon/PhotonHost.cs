// Host-facing side of the Photon stand-in: other devices' players (by name) in the in-process cloud, and what they receive.
using System;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public static class PhotonHost
{
	// (peer name, content) for each event or RPC another device's player receives, a frame after it was sent.
	// An RPC's content is its one parameter, or its object[] of parameters. Cleared by EngineHost.Reset.
	public static event Action<string, object> PeerReceived;
	// What PhotonNetwork.GetPing() answers.
	public static int Ping = 50;

	static PhotonHost() { EngineHost.Resetting += () => { PeerReceived = null; Ping = 50; }; }

	// The player of that name in any room, or null.
	public static PhotonPlayer Peer(string name)
	{
		foreach (Room r in PhotonNetwork.rooms)
		{
			PhotonPlayer p = r.players.Find(q => !q.isLocal && q.NickName == name);
			if (p != null) return p;
		}
		return null;
	}

	// Puts that device's player into the local player's room (OnPhotonPlayerConnected a frame later); null when not in a room or full.
	public static PhotonPlayer PeerJoin(string name)
	{
		Room r = PhotonNetwork.room;
		if (r == null || r.IsFull || Peer(name) != null) return null;
		PhotonPlayer p = new PhotonPlayer(false, name);
		r.Add(p);
		PhotonNetwork.Callback("OnPhotonPlayerConnected", p);
		return p;
	}

	// A room made by that device, in the lobby for JoinRandomRoom and JoinRoom; that player is its master. Null if the name is taken.
	public static Room PeerCreateRoom(string name, string roomName, Hashtable roomProperties, int maxPlayers = 0)
	{
		if (Peer(name) != null || PhotonNetwork.rooms.Exists(q => q.name == roomName)) return null;
		Room r = new Room(roomName, maxPlayers, roomProperties);
		r.Add(new PhotonPlayer(false, name));
		PhotonNetwork.rooms.Add(r);
		return r;
	}

	// That player raises an event (to Others unless the options say otherwise); the local game gets it through OnEventCall with the player's ID.
	public static bool PeerRaiseEvent(string name, byte eventCode, object content, RaiseEventOptions options = null)
	{
		PhotonPlayer p = Peer(name);
		if (p == null) return false;
		PhotonNetwork.Raise(p.room, p, eventCode, content, options);
		return true;
	}

	// That player calls a [PunRPC] method on the local player's PhotonViews, a frame later.
	public static bool PeerRPC(string name, string methodName, params object[] parameters)
	{
		PhotonPlayer p = Peer(name);
		if (p == null || p.room != PhotonNetwork.room) return false;
		EngineHost.Later(() =>
		{
			foreach (PhotonView v in UnityEngine.Object.FindObjectsOfType<PhotonView>()) PhotonView.Invoke(v.gameObject, methodName, parameters);
		});
		return true;
	}

	// That player changes its custom properties (a null value removes a key); the local game hears of it if in the same room.
	public static bool PeerSetProperties(string name, Hashtable properties)
	{
		PhotonPlayer p = Peer(name);
		if (p == null) return false;
		p.SetCustomProperties(properties);
		return true;
	}

	// Takes that player out of its room (OnPhotonPlayerDisconnected; the lowest ID left becomes master if it was master).
	public static bool PeerLeave(string name)
	{
		PhotonPlayer p = Peer(name);
		if (p == null) return false;
		PhotonNetwork.Remove(p.room, p);
		return true;
	}

	internal static void Deliver(PhotonPlayer p, object content)
	{
		string name = p.NickName;
		EngineHost.Later(() => { if (PeerReceived != null) PeerReceived(name, content); });
	}
}
