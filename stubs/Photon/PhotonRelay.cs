// Stand-in for the Photon cloud (game server): a TCP relay on loopback. Rooms with custom properties, players with
// properties and NickName, actor numbers, master client, random join, create, leave, RPC relay with a buffer for later
// joiners, and server time. Started by stubs/PhotonServer (PHOTON_SERVER) or in-process by a test.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ExitGames.Client.Photon;
using Photon;

public class PhotonRelay
{
	class Conn
	{
		public TcpClient tcp;
		public RelayRoom room;
		public int actor;
		public string nick;
		public Hashtable props;
	}

	class RelayRoom
	{
		public string name;
		public Hashtable props;
		public int maxPlayers, master, nextActor = 1;
		public bool open, visible;
		public readonly List<Conn> players = new List<Conn>();
		public readonly List<KeyValuePair<int, object[]>> buffer = new List<KeyValuePair<int, object[]>>();   // sender, rpc message
	}

	readonly object gate = new object();
	readonly List<Conn> conns = new List<Conn>();
	readonly List<RelayRoom> rooms = new List<RelayRoom>();
	readonly Stopwatch watch = new Stopwatch();
	TcpListener listener;
	double advanced;
	int roomCount;

	public int Port { get; private set; }
	/// <summary>Where the relay says what happens (null: silent).</summary>
	public Action<string> Log;
	/// <summary>Server time in seconds: starts at 1 and runs with real time, plus what AdvanceClock added.</summary>
	public double Time { get { lock (gate) return 1 + watch.Elapsed.TotalSeconds + advanced; } }

	/// <summary>Listens on 127.0.0.1:port (0: a free port, see Port).</summary>
	public void Start(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		watch.Start();
		new Thread(Accept) { IsBackground = true, Name = "PhotonRelay" }.Start();
	}

	/// <summary>Moves server time on by the given seconds and tells every client at once.</summary>
	public void AdvanceClock(double seconds)
	{
		lock (gate)
		{
			advanced += seconds;
			double now = Time;
			foreach (Conn c in conns) Send(c, "clock", now);
		}
	}

	public void Stop()
	{
		listener?.Stop();
		lock (gate) foreach (Conn c in conns.ToArray()) c.tcp.Close();
	}

	void Accept()
	{
		while (true)
		{
			TcpClient tcp;
			try { tcp = listener.AcceptTcpClient(); }
			catch (Exception) { return; }
			tcp.NoDelay = true;
			var c = new Conn { tcp = tcp };
			lock (gate) conns.Add(c);
			new Thread(() => Serve(c)) { IsBackground = true, Name = "PhotonRelay conn" }.Start();
		}
	}

	void Serve(Conn c)
	{
		try
		{
			var reader = new BinaryReader(c.tcp.GetStream());
			while (true)
			{
				var m = (object[])Wire.Read(reader);
				lock (gate) Handle(c, m);
			}
		}
		catch (Exception) { }
		lock (gate)
		{
			Leave(c);
			conns.Remove(c);
		}
		c.tcp.Close();
	}

	void Handle(Conn c, object[] m)
	{
		RelayRoom room = c.room;
		switch ((string)m[0])
		{
			case "hello": c.nick = (string)m[1]; Send(c, "welcome", Time); break;
			case "ping": Send(c, "pong", m[1]); break;
			case "joinRandom":   // nick, props, expected, expectedMax
				var expected = (Hashtable)m[3];
				int expectedMax = (int)m[4];
				room = rooms.FirstOrDefault(r => r.open && r.visible && (r.maxPlayers == 0 || r.players.Count < r.maxPlayers)
					&& (expectedMax == 0 || r.maxPlayers == expectedMax)
					&& expected.All(kv => r.props.ContainsKey(kv.Key) && Equals(r.props[kv.Key], kv.Value)));
				if (room == null) Send(c, "joinRandomFailed");
				else Join(c, room, (string)m[1], (Hashtable)m[2], false);
				break;
			case "create":   // nick, props, name, roomProps, max, open, visible
				string name = (string)m[3] ?? "room" + ++roomCount;
				room = new RelayRoom { name = name, props = (Hashtable)m[4], maxPlayers = (int)m[5], open = (bool)m[6], visible = (bool)m[7] };
				rooms.Add(room);
				Join(c, room, (string)m[1], (Hashtable)m[2], true);
				break;
			case "leave": Leave(c); Send(c, "left"); break;
			case "roomProps":
				if (room == null) break;
				RelayClient.Merge(room.props, (Hashtable)m[1]);
				SendRoom(room, null, "roomProps", m[1]);
				break;
			case "playerProps":   // actor, changes
				Conn target = room?.players.FirstOrDefault(p => p.actor == (int)m[1]);
				if (target == null) break;
				RelayClient.Merge(target.props, (Hashtable)m[2]);
				SendRoom(room, c, "playerProps", m[1], m[2]);   // the setter has merged it already
				break;
			case "roomFlags":
				if (room == null) break;
				room.open = (bool)m[1];
				room.visible = (bool)m[2];
				SendRoom(room, null, "roomFlags", m[1], m[2]);
				break;
			case "master":
				if (room == null || !room.players.Any(p => p.actor == (int)m[1])) break;
				room.master = (int)m[1];
				SendRoom(room, null, "master", room.master);
				break;
			case "rpc":   // viewId, method, target, args
				if (room == null) break;
				var rpc = new object[] { "rpc", c.actor, m[1], m[2], m[4] };
				SendRoom(room, c, rpc);   // the sender ran an All itself
				if ((PhotonTargets)(int)m[3] == PhotonTargets.OthersBuffered) room.buffer.Add(new KeyValuePair<int, object[]>(c.actor, rpc));
				break;
		}
	}

	void Join(Conn c, RelayRoom room, string nick, Hashtable props, bool created)
	{
		Leave(c);
		c.room = room;
		c.actor = room.nextActor++;
		c.nick = nick;
		c.props = props;
		if (room.master == 0) room.master = c.actor;
		SendRoom(room, null, "playerJoined", PlayerData(c));
		room.players.Add(c);
		Send(c, "joined", created, room.props, room.open, room.visible, c.actor, room.master,
			room.players.Select(p => (object)PlayerData(p)).ToArray());
		foreach (var b in room.buffer) Send(c, b.Value);
		Log?.Invoke(string.Format("actor {0} '{1}' joined {2} ({3} in)", c.actor, nick, room.name, room.players.Count));
	}

	void Leave(Conn c)
	{
		RelayRoom room = c.room;
		if (room == null) return;
		c.room = null;
		room.players.Remove(c);
		room.buffer.RemoveAll(b => b.Key == c.actor);
		Log?.Invoke(string.Format("actor {0} '{1}' left {2} ({3} in)", c.actor, c.nick, room.name, room.players.Count));
		if (room.players.Count == 0)
		{
			rooms.Remove(room);
			return;
		}
		if (room.master == c.actor) room.master = room.players.Min(p => p.actor);
		SendRoom(room, null, "playerLeft", c.actor, room.master);
	}

	static object[] PlayerData(Conn c) { return new object[] { c.actor, c.nick, c.props }; }

	void SendRoom(RelayRoom room, Conn except, params object[] message)
	{
		foreach (Conn p in room.players)
			if (p != except) Send(p, message);
	}

	static void Send(Conn c, params object[] message)
	{
		byte[] bytes = Wire.Encode(message);
		try { c.tcp.GetStream().Write(bytes, 0, bytes.Length); }
		catch (Exception) { }   // that connection's reader ends and cleans up
	}
}
