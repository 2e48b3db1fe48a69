// Stand-in for PUN's connection to the Photon cloud: one TCP connection to the PhotonRelay. PhotonNetwork uses one for the
// game; a test may make its own as a second player: new RelayClient(nick), Connect("127.0.0.1:" + relay.Port),
// JoinRandomRoom / CreateRoom / LeaveRoom, LocalPlayer.SetCustomProperties, Room.SetCustomProperties, RPC, SetMasterClient,
// then Sync() before reading Room, Players, MasterActor or Events. Incoming messages are applied through Dispatch (default:
// at once, on the network thread; PhotonNetwork sets Engine.Post), then reported as a PUN callback name with its arguments,
// or as "rpc" (PhotonPlayer sender, int viewId, string method, object[] args), to OnEvent, or, when OnEvent is null,
// queued in Events.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using ExitGames.Client.Photon;
using Photon;

public class RelayClient
{
	TcpClient tcp;
	Stream stream;
	readonly object sendLock = new object(), pongLock = new object();
	int pingCount, pongCount;
	double serverBase, localBase;
	readonly Stopwatch watch = Stopwatch.StartNew();
	bool leaving;
	volatile bool open;   // the socket, as the network thread sees it
	readonly SortedDictionary<int, PhotonPlayer> players = new SortedDictionary<int, PhotonPlayer>();

	public Action<Action> Dispatch = a => a();
	public Action<string, object[]> OnEvent;
	public readonly ConcurrentQueue<KeyValuePair<string, object[]>> Events = new ConcurrentQueue<KeyValuePair<string, object[]>>();

	public PhotonPlayer LocalPlayer { get; private set; }
	public bool Connected { get; private set; }
	public Room Room { get; private set; }
	public bool InRoom { get { return Connected && Room != null && !leaving; } }
	public int MasterActor { get; private set; }
	public PhotonPlayer Master { get { PhotonPlayer p; return players.TryGetValue(MasterActor, out p) ? p : null; } }
	/// <summary>The players in the room by actor number, this one included (a new array each time).</summary>
	public PhotonPlayer[] Players { get { return players.Values.ToArray(); } }
	/// <summary>Server time in seconds (0 when not connected), as PhotonNetwork.time.</summary>
	public double Time { get { return Connected ? serverBase + watch.Elapsed.TotalSeconds - localBase : 0; } }

	public RelayClient(string nickName) { LocalPlayer = new PhotonPlayer(this, -1, nickName, true); }

	/// <summary>Connects to "host:port" and waits for the relay's welcome; false when it cannot.</summary>
	public bool Connect(string hostPort)
	{
		try
		{
			int colon = hostPort.LastIndexOf(':');
			tcp = new TcpClient(hostPort.Substring(0, colon), int.Parse(hostPort.Substring(colon + 1))) { NoDelay = true };
			stream = tcp.GetStream();
			Send("hello", LocalPlayer.NickName);
			var reader = new BinaryReader(stream);
			var welcome = (object[])Wire.Read(reader);
			SetClock((double)welcome[1]);
			Connected = open = true;
			new Thread(() => Receive(reader)) { IsBackground = true, Name = "RelayClient" }.Start();
			return true;
		}
		catch (Exception)
		{
			tcp?.Close();
			return false;
		}
	}

	/// <summary>Closes the connection; OnDisconnectedFromPhoton follows through Dispatch.</summary>
	public void Disconnect()
	{
		tcp?.Close();
	}

	public void JoinRandomRoom(Hashtable expectedProperties, int expectedMaxPlayers)
	{
		Send("joinRandom", LocalPlayer.NickName, LocalPlayer.CustomProperties, expectedProperties ?? new Hashtable(), expectedMaxPlayers);
	}

	public void CreateRoom(string name, RoomOptions options)
	{
		options = options ?? new RoomOptions();
		Send("create", LocalPlayer.NickName, LocalPlayer.CustomProperties, name, options.CustomRoomProperties ?? new Hashtable(),
			(int)options.MaxPlayers, options.IsOpen, options.IsVisible);
	}

	public void LeaveRoom()
	{
		leaving = true;
		Send("leave");
	}

	internal void SetRoomProperties(Hashtable changes) { Send("roomProps", changes); }
	internal void SetPlayerProperties(int actor, Hashtable changes) { Send("playerProps", actor, changes); }
	internal void SetRoomFlags(bool open, bool visible) { Send("roomFlags", open, visible); }
	public void SetMasterClient(int actor) { Send("master", actor); }

	public void RPC(int viewId, string method, PhotonTargets target, params object[] args)
	{
		Send("rpc", viewId, method, (int)target, args ?? new object[0]);
	}

	/// <summary>Waits (up to 10 s) until the relay has answered everything sent so far, so every message it sent this client
	/// before has been dispatched (with Engine.Post: posted, to run in the next Engine.Step).</summary>
	public bool Sync()
	{
		int n;
		lock (pongLock) n = ++pingCount;
		Send("ping", n);
		lock (pongLock)
		{
			var until = DateTime.UtcNow.AddSeconds(10);
			while (pongCount < n && open && DateTime.UtcNow < until) Monitor.Wait(pongLock, 100);
			return pongCount >= n;
		}
	}

	internal static void Merge(Hashtable target, Hashtable changes)
	{
		foreach (var kv in changes)
		{
			if (kv.Value == null) target.Remove(kv.Key);
			else target[kv.Key] = kv.Value;
		}
	}

	void Send(params object[] message)
	{
		byte[] bytes = Wire.Encode(message);
		lock (sendLock)
		{
			try { stream.Write(bytes, 0, bytes.Length); }
			catch (Exception) { }   // a closed connection ends in the receive loop
		}
	}

	void SetClock(double serverTime)
	{
		localBase = watch.Elapsed.TotalSeconds;
		serverBase = serverTime;
	}

	void Receive(BinaryReader reader)
	{
		try
		{
			while (true)
			{
				var m = (object[])Wire.Read(reader);
				string op = (string)m[0];
				if (op == "pong")
				{
					lock (pongLock) { pongCount = (int)m[1]; Monitor.PulseAll(pongLock); }
				}
				else if (op == "clock") SetClock((double)m[1]);
				else Dispatch(() => Apply(op, m));
			}
		}
		catch (Exception) { }
		open = false;
		lock (pongLock) Monitor.PulseAll(pongLock);
		Dispatch(() =>
		{
			Connected = false;
			Room = null;
			leaving = false;
			players.Clear();
			LocalPlayer.ID = -1;
			Raise("OnDisconnectedFromPhoton");
		});
	}

	PhotonPlayer Player(object[] p)
	{
		int actor = (int)p[0];
		PhotonPlayer player = LocalPlayer;
		if (actor != LocalPlayer.ID) player = new PhotonPlayer(this, actor, (string)p[1], false) { CustomProperties = (Hashtable)p[2] };
		players[actor] = player;
		return player;
	}

	void Apply(string op, object[] m)
	{
		if (leaving && op != "left") return;   // what the room sends after LeaveRoom is no longer ours
		PhotonPlayer p;
		switch (op)
		{
			case "joined":   // created, props, open, visible, myActor, master, players
				LocalPlayer.ID = (int)m[5];
				players.Clear();
				foreach (object[] pl in (object[])m[7]) Player(pl);
				MasterActor = (int)m[6];
				Room = new Room(this, (Hashtable)m[2], (bool)m[3], (bool)m[4]);
				if ((bool)m[1]) Raise("OnCreatedRoom");
				Raise("OnJoinedRoom");
				break;
			case "joinRandomFailed": Raise("OnPhotonRandomJoinFailed"); break;
			case "left":
				leaving = false;
				Room = null;
				players.Clear();
				LocalPlayer.ID = -1;
				Raise("OnLeftRoom");
				break;
			case "playerJoined": Raise("OnPhotonPlayerConnected", Player((object[])m[1])); break;
			case "playerLeft":   // actor, master
				if (!players.TryGetValue((int)m[1], out p)) break;
				players.Remove(p.ID);
				Raise("OnPhotonPlayerDisconnected", p);
				SetMaster((int)m[2]);
				break;
			case "master": SetMaster((int)m[1]); break;
			case "roomProps":
				Merge(Room.CustomProperties, (Hashtable)m[1]);
				Raise("OnPhotonCustomRoomPropertiesChanged", m[1]);
				break;
			case "playerProps":   // actor, changes
				if (!players.TryGetValue((int)m[1], out p)) break;
				Merge(p.CustomProperties, (Hashtable)m[2]);
				break;
			case "roomFlags": Room.SetFlags((bool)m[1], (bool)m[2]); break;
			case "rpc":   // sender, viewId, method, args
				players.TryGetValue((int)m[1], out p);
				Raise("rpc", p, m[2], m[3], m[4]);
				break;
		}
	}

	void SetMaster(int actor)
	{
		if (actor == MasterActor) return;
		MasterActor = actor;
		Raise("OnMasterClientSwitched", Master);
	}

	void Raise(string name, params object[] args)
	{
		if (OnEvent != null) OnEvent(name, args);
		else Events.Enqueue(new KeyValuePair<string, object[]>(name, args));
	}
}
