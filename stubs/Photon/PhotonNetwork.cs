// Stand-in for PUN classic's PhotonNetwork: the game's one connection (a RelayClient) to the PhotonRelay at PHOTON_SERVER
// (host:port, default 127.0.0.1:5055). Everything the relay sends is applied on the main thread through Engine.Post, then
// the PUN callback goes to every MonoBehaviour through Engine.Broadcast (OnConnectedToMaster, OnFailedToConnectToPhoton,
// OnDisconnectedFromPhoton, OnCreatedRoom, OnJoinedRoom, OnPhotonRandomJoinFailed, OnLeftRoom
// without arguments; OnPhotonPlayerConnected, OnPhotonPlayerDisconnected, OnMasterClientSwitched with the PhotonPlayer;
// OnPhotonCustomRoomPropertiesChanged with the changed Hashtable, to the setter too). Properties set here are merged
// locally at once, as PUN does.
// An RPC with target All runs on the sender at once, inside PhotonView.RPC, and goes through the relay to the others, as in PUN.
// An RPC for a viewID that no live PhotonView has yet waits until one is loaded (dropped when leaving the room).
// After LeaveRoom the client stays connected without a new OnConnectedToMaster.
// PhotonNetwork.time is the relay's clock: real time plus what PhotonRelay.AdvanceClock added (frames stepped do not move it).
// Tests: PhotonNetwork.ResetForTests() drops the connection without callbacks and clears all state (call it after
// Engine.Reset()); PhotonNetwork.Sync() waits until the relay has answered all this client sent, so what it sent back is
// posted and runs in the next Engine.Step.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonNetwork
{
	static RelayClient client;
	static Task connecting;
	static string nickName = "";
	static PhotonPlayer offlinePlayer = new RelayClient("").LocalPlayer;
	static readonly List<object[]> pendingRpcs = new List<object[]>();   // sender, viewId, method, args

	public static AuthenticationValues AuthValues { get; set; }
	public static bool connected { get { return client != null && client.Connected; } }
	public static bool inRoom { get { return client != null && client.InRoom; } }
	public static PhotonPlayer player { get { return client != null ? client.LocalPlayer : offlinePlayer; } }
	public static Room room { get { return client?.Room; } }
	public static PhotonPlayer masterClient { get { return client?.Master; } }
	public static bool isMasterClient { get { return inRoom && client.MasterActor == player.ID; } }
	public static PhotonPlayer[] playerList { get { return client != null ? client.Players : new PhotonPlayer[0]; } }
	public static PhotonPlayer[] otherPlayers { get { return Array.FindAll(playerList, p => !p.IsLocal); } }
	public static double time { get { return client != null ? client.Time : 0; } }

	public static string playerName
	{
		get { return nickName; }
		set { nickName = value; player.NickName = value; }
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (client != null)
		{
			Debug.LogWarning("ConnectUsingSettings() failed: already connected or connecting.");
			return false;
		}
		var c = new RelayClient(nickName);
		c.LocalPlayer.CustomProperties = offlinePlayer.CustomProperties;
		c.Dispatch = Engine.Post;
		c.OnEvent = (name, args) => OnEvent(c, name, args);
		client = c;
		string address = Environment.GetEnvironmentVariable("PHOTON_SERVER");
		if (string.IsNullOrEmpty(address)) address = "127.0.0.1:5055";
		connecting = Task.Run(() =>
		{
			bool ok = c.Connect(address);
			Engine.Post(() =>
			{
				if (client != c) return;
				if (!ok) client = null;
				Engine.Broadcast(ok ? "OnConnectedToMaster" : "OnFailedToConnectToPhoton");
			});
		});
		return true;
	}

	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
	{
		if (!connected || inRoom) { Debug.LogError("JoinRandomRoom failed: not connected to the master server."); return false; }
		client.JoinRandomRoom(expectedCustomRoomProperties, expectedMaxPlayers);
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!connected || inRoom) { Debug.LogError("CreateRoom failed: not connected to the master server."); return false; }
		client.CreateRoom(roomName, roomOptions);
		return true;
	}

	public static bool LeaveRoom(bool becomeInactive = true)
	{
		if (!inRoom) { Debug.LogWarning("LeaveRoom: not in a room."); return false; }
		client.LeaveRoom();
		return true;
	}

	public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
	{
		if (!inRoom) return false;
		client.SetMasterClient(masterClientPlayer.ID);
		return true;
	}

	public static bool Sync()
	{
		connecting?.Wait();
		return client != null && client.Sync();
	}

	public static void ResetForTests()
	{
		if (client != null)
		{
			client.Dispatch = a => { };
			client.OnEvent = null;
			client.Disconnect();
		}
		client = null;
		connecting = null;
		nickName = "";
		offlinePlayer = new RelayClient("").LocalPlayer;
		AuthValues = null;
		pendingRpcs.Clear();
		PhotonView.Clear();
	}

	internal static void SendRpc(PhotonView view, string methodName, PhotonTargets target, object[] parameters)
	{
		if (!inRoom)
		{
			Debug.LogError("PhotonView.RPC \"" + methodName + "\" not sent: not in a room.");
			return;
		}
		client.RPC(view.viewID, methodName, target == PhotonTargets.All ? PhotonTargets.Others : target, parameters);
		if (target == PhotonTargets.All) view.Execute(methodName, parameters);
	}

	internal static void DeliverRpcs()
	{
		for (int i = 0; i < pendingRpcs.Count;)
		{
			object[] r = pendingRpcs[i];
			PhotonView view = PhotonView.Find((int)r[1]);
			if (view == null) { i++; continue; }
			pendingRpcs.RemoveAt(i);
			view.Execute((string)r[2], (object[])r[3]);
		}
	}

	static void OnEvent(RelayClient c, string name, object[] args)
	{
		if (c != client) return;
		if (name == "rpc")
		{
			pendingRpcs.Add(args);
			DeliverRpcs();
			return;
		}
		if (name == "OnLeftRoom" || name == "OnDisconnectedFromPhoton") pendingRpcs.Clear();
		if (name == "OnDisconnectedFromPhoton")
		{
			client = null;
			offlinePlayer = c.LocalPlayer;
		}
		Engine.Broadcast(name, args);
	}
}
