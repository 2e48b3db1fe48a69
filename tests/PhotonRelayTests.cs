using System.Linq;
using ExitGames.Client.Photon;
using Xunit;

// The relay rules the multiplayer jobs rest on: master switch, buffered RPCs, random join matching.
public class PhotonRelayTests
{
	static RelayClient Join(PhotonRelay relay, string nick, Hashtable expected, RoomOptions create = null)
	{
		var c = new RelayClient(nick);
		Assert.True(c.Connect("127.0.0.1:" + relay.Port));
		if (create != null) c.CreateRoom(null, create);
		else c.JoinRandomRoom(expected, 0);
		c.Sync();
		return c;
	}

	static RoomOptions Options(int roomtype, byte max)
	{
		return new RoomOptions { MaxPlayers = max, CustomRoomProperties = new Hashtable { { "roomtype", roomtype } } };
	}

	static string[] Rpcs(RelayClient c)
	{
		return c.Events.Where(e => e.Key == "rpc").Select(e => e.Value[2] + "(" + string.Join(",", (object[])e.Value[3]) + ")").ToArray();
	}

	[Fact]
	public void MasterPassesToTheNextPlayerOnLeaveAndCanBeSet()
	{
		var relay = new PhotonRelay();
		relay.Start(0);
		var a = Join(relay, "1", null, Options(1, 8));
		var b = Join(relay, "2", new Hashtable { { "roomtype", 1 } });
		var c = Join(relay, "3", new Hashtable { { "roomtype", 1 } });
		Assert.True(b.Master.ID == 1 && c.Master.ID == 1);

		a.LeaveRoom();
		a.Sync(); b.Sync(); c.Sync();
		Assert.Same(b.LocalPlayer, b.Master);
		Assert.Equal(2, c.MasterActor);
		Assert.Equal(new[] { 2, 3 }, c.Players.Select(p => p.ID));
		Assert.Equal(new[] { "OnPhotonPlayerDisconnected", "OnMasterClientSwitched" }, c.Events.Select(e => e.Key).TakeLast(2));

		c.SetMasterClient(3);
		c.Sync(); b.Sync();
		Assert.Equal(3, b.MasterActor);
		Assert.True(c.LocalPlayer.IsMasterClient);
		relay.Stop();
	}

	[Fact]
	public void BufferedRpcsReachLaterJoinersUntilTheirSenderLeaves()
	{
		var relay = new PhotonRelay();
		relay.Start(0);
		var a = Join(relay, "1", null, Options(1, 8));
		a.RPC(1, "AnotherSit", PhotonTargets.OthersBuffered, 1, 10L);
		a.RPC(1, "ShowChat", PhotonTargets.Others, 1, "hi");
		var b = Join(relay, "2", new Hashtable { { "roomtype", 1 } });
		b.RPC(1, "AnotherSit", PhotonTargets.OthersBuffered, 2, 20L);
		b.Sync(); a.Sync();
		Assert.Equal(new[] { "AnotherSit(1,10)" }, Rpcs(b));
		Assert.Equal(new[] { "AnotherSit(2,20)" }, Rpcs(a));

		a.LeaveRoom();
		a.Sync();
		var c = Join(relay, "3", new Hashtable { { "roomtype", 1 } });
		Assert.Equal(new[] { "AnotherSit(2,20)" }, Rpcs(c));
		Assert.IsType<long>(((object[])c.Events.First(e => e.Key == "rpc").Value[3])[1]);
		relay.Stop();
	}

	[Fact]
	public void RandomJoinMatchesTypedPropertiesAmongOpenNotFullRooms()
	{
		var relay = new PhotonRelay();
		relay.Start(0);
		var a = Join(relay, "1", null, Options(1, 2));
		Assert.Equal("OnPhotonRandomJoinFailed", Join(relay, "2", new Hashtable { { "roomtype", 1L } }).Events.Last().Key);   // long is not int
		Assert.Equal("OnPhotonRandomJoinFailed", Join(relay, "3", new Hashtable { { "roomtype", 2 } }).Events.Last().Key);
		a.Room.IsOpen = false;
		a.Sync();
		Assert.Equal("OnPhotonRandomJoinFailed", Join(relay, "4", new Hashtable { { "roomtype", 1 } }).Events.Last().Key);
		a.Room.IsOpen = true;
		a.Sync();
		var e = Join(relay, "5", new Hashtable { { "roomtype", 1 } });
		Assert.Equal(new[] { "OnJoinedRoom" }, e.Events.Select(x => x.Key));
		Assert.Equal(1, (int)e.Room.CustomProperties["roomtype"]);
		Assert.Equal("OnPhotonRandomJoinFailed", Join(relay, "6", new Hashtable { { "roomtype", 1 } }).Events.Last().Key);   // full
		relay.Stop();
	}
}
