// Stand-in for PUN classic's PhotonNetwork with the Photon cloud living in this process: connecting joins the lobby by itself,
// rooms are kept here, other devices' players are driven by the host through PhotonHost. Replies and callbacks come a frame later
// (EngineHost.Later) and go by name to every active script that has the method, with its parameters or with none.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public static class PhotonNetwork
{
	public delegate void EventCallback(byte eventCode, object content, int senderId);
	// Kept across EngineHost.Reset: the game subscribes once per run.
	public static EventCallback OnEventCall;

	static ConnectionState state;
	static bool lobby;
	static Room current;
	static PhotonPlayer local;
	internal static List<Room> rooms;

	static PhotonNetwork() { Clear(); EngineHost.Resetting += Clear; }
	static void Clear() { OnEventCall = null; state = ConnectionState.Disconnected; lobby = false; current = null; local = new PhotonPlayer(true, ""); rooms = new List<Room>(); }

	public static ConnectionState connectionState { get { return state; } }
	public static bool connected { get { return state == ConnectionState.Connected; } }
	public static bool insideLobby { get { return lobby; } }
	public static bool inRoom { get { return current != null; } }
	public static Room room { get { return current; } }
	public static PhotonPlayer player { get { return local; } }
	public static PhotonPlayer[] playerList { get { return current == null ? new PhotonPlayer[0] : current.players.ToArray(); } }
	public static PhotonPlayer masterClient { get { return current == null ? null : current.Master; } }
	public static int GetPing() { return PhotonHost.Ping; }

	/// <summary>
	/// The game version is ignored, so every caller lands in one shared lobby. Real PUN keeps
	/// clients with different game versions apart.
	/// </summary>
	public static bool ConnectUsingSettings(string gameVersion) { return Connect(); }
	/// <summary>
	/// The region is ignored; real PUN connects to the chosen region's servers.
	/// </summary>
	public static bool ConnectToRegion(CloudRegionCode region, string gameVersion) { return Connect(); }

	static bool Connect()
	{
		if (state != ConnectionState.Disconnected) { Debug.LogWarning("Connect: already connected or connecting (" + state + ")."); return false; }
		state = ConnectionState.Connecting;
		EngineHost.Later(() =>
		{
			if (state != ConnectionState.Connecting) return;
			state = ConnectionState.Connected;
			lobby = true;
			Send("OnConnectedToPhoton");
			Send("OnJoinedLobby");
		});
		return true;
	}

	public static void Disconnect()
	{
		if (state == ConnectionState.Disconnected) return;
		if (current != null) Leave();
		state = ConnectionState.Disconnected;
		lobby = false;
		Callback("OnDisconnectedFromPhoton");
	}

	static bool Ready(string what)
	{
		if (state == ConnectionState.Connected && current == null) return true;
		Debug.LogError(what + " needs a connection and no room (state " + state + (current != null ? ", in a room" : "") + ").");
		return false;
	}

	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
	{
		if (!Ready("JoinRandomRoom")) return false;
		EngineHost.Later(() =>
		{
			if (state != ConnectionState.Connected || current != null) return;
			Room found = rooms.Find(r => !r.IsFull && (expectedMaxPlayers == 0 || r.maxPlayers == expectedMaxPlayers) && Contains(r.customProperties, expectedCustomRoomProperties));
			if (found == null) Fail("OnPhotonRandomJoinFailed", 32760, "No match found");
			else Enter(found, false);
		});
		return true;
	}

	static bool Contains(Hashtable props, Hashtable expected)
	{
		if (expected != null)
			foreach (KeyValuePair<object, object> e in expected)
				if (!Equals(props[e.Key], e.Value)) return false;
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		if (!Ready("JoinRoom")) return false;
		if (string.IsNullOrEmpty(roomName)) { Debug.LogError("JoinRoom needs a room name."); return false; }
		EngineHost.Later(() =>
		{
			if (state != ConnectionState.Connected || current != null) return;
			Room found = rooms.Find(r => r.name == roomName);
			if (found == null) Fail("OnPhotonJoinRoomFailed", 32758, "Game does not exist");
			else if (found.IsFull) Fail("OnPhotonJoinRoomFailed", 32765, "Game full");
			else Enter(found, false);
		});
		return true;
	}

	/// <summary>
	/// The typed lobby is ignored and every room goes into one list. Real PUN lists the room in the
	/// lobby that is given.
	/// </summary>
	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!Ready("CreateRoom")) return false;
		if (roomName == null) roomName = Guid.NewGuid().ToString();
		RoomOptions o = roomOptions ?? new RoomOptions();
		EngineHost.Later(() =>
		{
			if (state != ConnectionState.Connected || current != null) return;
			if (rooms.Exists(r => r.name == roomName)) { Fail("OnPhotonCreateRoomFailed", 32766, "A game with the specified id already exist."); return; }
			Room made = new Room(roomName, o.MaxPlayers, o.CustomRoomProperties);
			rooms.Add(made);
			Enter(made, true);
		});
		return true;
	}

	static void Enter(Room r, bool created)
	{
		r.Add(local);
		current = r;
		lobby = false;
		if (created) Send("OnCreatedRoom");
		Send("OnJoinedRoom");
	}

	public static bool LeaveRoom()
	{
		if (current == null) { Debug.LogWarning("LeaveRoom: not in a room."); return false; }
		Leave();
		EngineHost.Later(() =>
		{
			Send("OnLeftRoom");
			if (state != ConnectionState.Connected || current != null) return;
			lobby = true;
			Send("OnJoinedLobby");
		});
		return true;
	}

	static void Leave() { Room r = current; current = null; Remove(r, local); }

	// Takes a player out of its room; the others in the local player's room hear of it, and of a new master.
	internal static void Remove(Room r, PhotonPlayer p)
	{
		bool wasMaster = p.ID == r.masterId;
		r.players.Remove(p);
		p.room = null;
		if (r.players.Count == 0) { rooms.Remove(r); return; }
		if (r == current) Callback("OnPhotonPlayerDisconnected", p);
		if (wasMaster) SwitchMaster(r, MinId(r));
	}

	static int MinId(Room r) { int m = int.MaxValue; foreach (PhotonPlayer q in r.players) m = Math.Min(m, q.ID); return m; }

	static void SwitchMaster(Room r, int id)
	{
		r.masterId = id;
		if (r == current) Callback("OnMasterClientSwitched", r.Master);
	}

	public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
	{
		if (current == null || masterClientPlayer == null || !current.players.Contains(masterClientPlayer)) return false;
		Room r = current;
		EngineHost.Later(() => { if (r.players.Contains(masterClientPlayer) && r.masterId != masterClientPlayer.ID) SwitchMaster(r, masterClientPlayer.ID); });
		return true;
	}

	/// <summary>
	/// sendReliable is ignored and every event arrives. Real Photon may drop or reorder unreliable
	/// events.
	/// </summary>
	public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
	{
		if (current == null) { Debug.LogWarning("RaiseEvent() failed: not in a room."); return false; }
		Raise(current, local, eventCode, eventContent, options);
		return true;
	}

	// Hands an event to each receiver the options name (Others unless told otherwise), a frame later.
	internal static void Raise(Room r, PhotonPlayer sender, byte code, object content, RaiseEventOptions o)
	{
		if (o == null) o = RaiseEventOptions.Default;
		int senderId = sender.ID;
		foreach (PhotonPlayer p in r.players)
		{
			bool to = o.TargetActors != null ? Array.IndexOf(o.TargetActors, p.ID) >= 0
				: o.Receivers == ReceiverGroup.All ? true
				: o.Receivers == ReceiverGroup.MasterClient ? p.ID == r.masterId
				: p != sender;
			if (!to) continue;
			// Only byte arrays are cloned. Other content, such as an object array or a Hashtable,
			// reaches each receiver as the very object the sender passed, so later changes by
			// either side show through. Real Photon serializes the content, so each receiver gets
			// its own copy.
			object c = content is byte[] b ? b.Clone() : content;
			if (p.isLocal) EngineHost.Later(() => { if (current == r && OnEventCall != null) OnEventCall(code, c, senderId); });
			else PhotonHost.Deliver(p, c);
		}
	}

	// ---- callbacks by name ----
	static void Fail(string name, short code, string message) { Send(name, new object[] { new object[] { code, message } }); }

	internal static void Callback(string name, params object[] args) { EngineHost.Later(() => Send(name, args)); }

	internal static void Send(string name, params object[] args)
	{
		foreach (UnityEngine.MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
		{
			MethodInfo m = Find(mb.GetType(), name, args.Length);
			if (m != null && mb) Call(mb, m, args);
		}
	}

	// The most derived method of that name taking no parameters or argCount of them (any count when argCount < 0).
	internal static MethodInfo Find(Type type, string name, int argCount)
	{
		for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				int n = m.GetParameters().Length;
				if (m.Name == name && (argCount < 0 || n == 0 || n == argCount)) return m;
			}
		return null;
	}

	internal static void Call(object target, MethodInfo m, object[] args)
	{
		try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		catch (ArgumentException e) { Debug.LogError(m.DeclaringType.Name + "." + m.Name + ": " + e.Message); }
	}
}
