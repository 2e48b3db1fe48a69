/*
 * Drives the multiplayer table end to end: A is driven by host commands, while relay clients play
 * B and sometimes a third player, all through one local PhotonRelay. The order of Enter and JoinB
 * or Other decides who is master, since the first in the room holds that role. Settle moves
 * messages both ways and steps a frame, and At moves the relay clock to a point in the round, so
 * betting, opening and game over happen without real waiting. Results are read from the show text,
 * from the RPCs B received and from the Combu files under the test folder.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Combu;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The multiplayer table's jobs: this process is player A, logged in as a guest and
/// joined from the lobby into HiloMP; player B is the test's own RelayClient, speaking the game's RPCs
/// and properties. The round clock is moved with the relay's AdvanceClock.
/// </summary>
public class MultiplayerTests : TestWorld
{
	/// <summary>
	/// Started on port 0 in the constructor; the port it actually got is read from Port for every
	/// address given to clients.
	/// </summary>
	readonly PhotonRelay relay = new PhotonRelay();
	RelayClient b;
	/// <summary>
	/// Replaced in Enter by the length that matches the room type, since At and Open compute
	/// positions modulo this value.
	/// </summary>
	int roundTime = DataManager.gameTimeNormal;

	public MultiplayerTests()
	{
		// Both are reset before the relay starts, so no state from an earlier test reaches the new
		// connection.
		Engine.Reset();
		PhotonNetwork.ResetForTests();
		relay.Start(0);
		// The game's client reads this address when connecting, so A talks only to this test's
		// relay.
		Environment.SetEnvironmentVariable("PHOTON_SERVER", "127.0.0.1:" + relay.Port);
		// Fixes A's device id, which the leaderboard test expects to see printed as the ranked
		// name.
		Environment.SetEnvironmentVariable("DEVICE_ID", "device-A-000001");
	}

	public override void Dispose()
	{
		// The base class resets the engine and Photon and deletes the temporary folder before B
		// disconnects and the relay stops.
		base.Dispose();
		b?.Disconnect();
		relay.Stop();
	}


	/// <summary>Lets the relay's answers in: A's sent messages come back and run in the next frame.</summary>
	void Settle()
	{
		// B is synced before A and then a frame runs, so anything B sent reaches A and is handled
		// within this call.
		b?.Sync();
		PhotonNetwork.Sync();
		Engine.Step(HostCommands.FrameTime);
	}

	/// <summary>A logs in (MainScene), `prepare` edits the account, JoinRoom in the lobby, then seats itself.</summary>
	void Enter(int roomType, Action<CombuMyUser> prepare = null)
	{
		SceneManager.LoadScene("MainScene");
		Run("wait 0.1", "call LoginManager UserLogin", "wait 0.2");
		Settle();
		Assert.Equal("lobbyScene", SceneManager.GetActiveScene().name);
		prepare?.Invoke((CombuMyUser)CombuManager.localUser);
		// a challenge room keeps GameManagerMP's first maxTime, 30 s
		roundTime = roomType < 10 ? DataManager.gameTimeNormal : roomType < 20 ? 30 : DataManager.gameTimeShrug;
		Run("call LobbyManager JoinRoom " + roomType);
		// Joining takes several round trips before HiloMP loads, so five Settles are run before
		// the scene is checked.
		for (int i = 0; i < 5; i++) Settle();
		Assert.Equal("HiloMP", SceneManager.GetActiveScene().name);
		// Lets the table scene's delayed steps run, so A is seated before the test continues.
		Run("wait 3.1");
		Settle();
	}

	/// <summary>B connects, creates (as master, the round begun 2 s ago) or joins the room, and sits on seat 8.</summary>
	void JoinB(int roomType, bool create)
	{
		// The nick "900" is also parsed as B's user id, which the tests pass as 900L in their
		// hand-made RPCs.
		b = Other("900", "Bob", 8, roomType, create);
	}

	RelayClient Other(string nick, string name, int seat, int roomType, bool create)
	{
		var c = new RelayClient(nick);
		Assert.True(c.Connect("127.0.0.1:" + relay.Port));
		// When creating, this is the room's property; when joining, it is the filter, with 0
		// accepting any player limit.
		var roomtype = new Hashtable { { "roomtype", roomType } };
		if (create) c.CreateRoom(null, new RoomOptions { MaxPlayers = 8, CustomRoomProperties = roomtype });
		else c.JoinRandomRoom(roomtype, 0);
		c.Sync();
		if (create)
		{
			// Only the creator writes the room's start time, set 2 s back so a round is already
			// running when A arrives.
			c.Room.SetCustomProperties(new Hashtable { { "st", c.Time - 2 }, { "ird", true } });
		}
		// A builds the seat display from these values; for example, Experience 160 is shown as
		// Lv.3.
		c.LocalPlayer.SetCustomProperties(new Hashtable
		{
			{ "Name", name }, { "Chips", 50000L }, { "Diamonds", 0 }, { "Playcount", 3 }, { "Wincount", 1 }, { "Experience", 160L },
			{ "FacebookId", "" }, { "WinRank1", 0 }, { "WinRank2", 0 }, { "WinRank3", 0 }, { "WinChallenge1", 2 }, { "WinChallenge2", 0 },
			{ "WinChallenge3", 0 }, { "SlotID", seat },
		});
		// Sent buffered, so a player who joins later still receives the seat.
		c.RPC(1, "AnotherSit", PhotonTargets.OthersBuffered, seat, long.Parse(nick));
		c.Sync();
		Settle();
		return c;
	}

	/// <summary>B, as master, draws the dice (face index d: d + 1 on each die); A takes them from the change.</summary>
	void MasterDice(int d)
	{
		// All three dice get the same index, so MasterDice(5) gives 6, 6, 6, which the shrug and
		// game over tests depend on.
		b.Room.SetCustomProperties(new Hashtable { { "d1", d }, { "d2", d }, { "d3", d } });
		Settle();
	}

	/// <summary>Runs the commands and a few frames, then lets the RPCs they sent come back.</summary>
	void Steps(params string[] lines)
	{
		Run(lines);
		Run("wait 0.1");
		Settle();
	}

	/// <summary>The RPCs B received, as "Method(arg,arg)".</summary>
	string[] RpcsToB()
	{
		PhotonNetwork.Sync();
		b.Sync();
		// Each event's Value[2] is the method name and Value[3] its argument array; this covers
		// every RPC B has received, so callers use Last or Skip to pick the new ones.
		return b.Events.Where(e => e.Key == "rpc").Select(e => e.Value[2] + "(" + string.Join(",", (object[])e.Value[3]) + ")").ToArray();
	}

	/// <summary>Moves the relay's clock on to `countTimer` seconds into the round (roundTime long) and runs a few frames.</summary>
	void At(double countTimer)
	{
		// now is how far A's clock is into the current round. With a 30 s round, now 28 and a
		// target of 3, the clock moves (3 − 28 + 60) % 30 = 5 s. Adding two rounds keeps the step
		// positive, so the clock only moves forward and lands on the target in the next round when
		// needed.
		double now = (PhotonNetwork.time - GameManagerMP.instance.StartTime) % roundTime;
		relay.AdvanceClock((countTimer - now + 2 * roundTime) % roundTime);
		Settle();
		Run("wait 0.1");
		Settle();
	}

	/// <summary>5 s before the round's end: the bowl opens and the round settles.</summary>
	void Open()
	{
		// With a 30 s round this is 25.5 s in, just after the bowl opens.
		At(roundTime - 4.5);
	}

	string Account { get { return File.ReadAllText(Path.Combine(dir, "combu", "users", CombuManager.localUser.id + ".txt")); } }

	long AccountChips
	{
		// The user's chips are held encrypted, so the test decrypts them with the game's key
		// before comparing.
		get { return ObscuredLong.Decrypt(((CombuMyUser)CombuManager.localUser).chips, DataManager.actChipsKey); }
	}

	[Fact]
	public void FirstCreatesTheRoomAndSitsLaterJoinersSeeBufferedSeats()
	{
		Enter(1);
		Assert.True(PhotonNetwork.isMasterClient);
		Assert.Equal(1, (int)PhotonNetwork.room.CustomProperties["roomtype"]);
		string name = ((CombuMyUser)CombuManager.localUser).name;
		Assert.Contains("PS1Name: " + name + "\n", Show());

		JoinB(1, false);
		// B never saw A sit down; it receives A's buffered seat 1 when it joins.
		Assert.Contains("AnotherSit(1," + CombuManager.localUser.id + ")", RpcsToB());
		string show = Show();
		Assert.Contains("PS8Name: Bob\n", show);
		Assert.Contains("PS8Chips: 50,000\n", show);
		Assert.Contains("PS8Level: Lv.3\n", show);
	}

	[Fact]
	public void BetsSharedMastersDiceSettleTheAccountAndLevelUp()
	{
		// B creates the room first, so B is master and A is not.
		JoinB(1, true); // B is master
		// The experience is set to 99 before joining, so the round's +1 makes 100 and A reaches
		// level 2.
		Enter(1, user => user.experience = 99);
		Assert.False(PhotonNetwork.isMasterClient);
		Assert.Contains("PS8Name: Bob\n", Show()); // read from B's properties on entering

		At(3);
		MasterDice(5);
		// A 1,000 bet on high, field 9.
		Run("click 0.65 0.15", "wait 0.1"); // high, rate 1
		Settle();
		Assert.Contains("PayChipMP(9,1000,1,9000,True," + CombuManager.localUser.id, RpcsToB().Last());
		// B adds 5,000 on the same field, so the field total is 6,000.
		b.RPC(1, "PayChipMP", PhotonTargets.All, 9, 5000, 8, 45000L, true, 900L, 900L, 9);
		Settle();
		Assert.Contains("Field9All: 6000\n", Show());
		Assert.Contains("PS8Chips: 45,000\n", Show());

		Open();
		Settle();
		string show = Show();
		Assert.Contains("ResultDice1: [dice6]\nResultDice2: [dice6]\nResultDice3: [dice6]\n", show);
		Assert.Contains("Profit: WIN +1,000\n", show);
		Assert.Contains("PS1Result: +1,000\n", show);
		Assert.Contains("ShowProfitMP(1,1000,11000)", RpcsToB());
		Assert.Contains("UpdatePlayerLevel(1,100)", RpcsToB());

		Assert.Contains("custom.Playcount=int:1\n", Account);
		Assert.Contains("custom.Experience=long:100\n", Account);
		// 10,000 starting chips, plus 1,000 profit, plus the 20,000 bonus for reaching level 2.
		Assert.Equal(10000 + 1000 + 20000, AccountChips); // profit and the bonus for reaching level 2
		Assert.True(Active("PnLevelupBonus"));
		Assert.Contains("LevelupBonus: 20,000\n", Show()); // the bonus paid
		Assert.Contains("PS1Level: Lv.2\n", Show());
		Assert.Contains(CombuManager.localUser.id + "=1", File.ReadAllText(Path.Combine(dir, "combu", "scores", "1.txt")));
	}

	[Fact]
	public void RepeatDoubleAndResetTheLastRoundsBets()
	{
		Enter(1);
		At(3);
		Run("click -0.65 0.15", "wait 0.1"); // low
		Open();
		// At(0.5) starts the next round, and At(3) reaches its betting time again.
		At(0.5);
		At(3);
		long chips = GameManagerMP.instance.ownPlayer.chips;
		Run("call GameManagerMP RepeatPayChips", "wait 0.1");
		Assert.Contains("Field0Bet: 1000\n", Show());
		Run("call GameManagerMP DoublePayChips", "wait 0.1");
		Assert.Contains("Field0Bet: 2000\n", Show());
		// After Repeat and Double, 2,000 has been taken from A's chips in total.
		Assert.Equal(chips - 2000, (long)GameManagerMP.instance.ownPlayer.chips);
		Run("call GameManagerMP ResetPayChip", "wait 0.1");
		Settle();
		Assert.DoesNotContain("Field0Bet", Show());
		Assert.DoesNotContain("Field0All", Show());
		Assert.Equal(chips, (long)GameManagerMP.instance.ownPlayer.chips);
	}

	[Fact]
	public void ChatEmotionAndWordartShowOnTheSendersSeatEverywhere()
	{
		Enter(1);
		JoinB(1, false);
		// The second SendChatMessage sends no second ShowChat, as the assertion on the RPC list
		// expects.
		Run("call GameManagerMP ShowPanelChat", "type InputChat hello there", "call GameManagerMP SendChatMessage",
			"call GameManagerMP SendChatMessage", "call GameManagerMP SendWordart 3", "wait 0.1");
		Assert.Equal(new[] { "ShowChat(1,hello there)", "ShowWordart(1,3)" }, RpcsToB().Where(r => r.StartsWith("Show")));
		b.RPC(1, "ShowEmotion", PhotonTargets.Others, 8, 2);
		Settle();
		string show = Show();
		Assert.Contains("PS1Chat: hello there\n", show);
		Assert.Contains("PS1Wordart: [wordart3]\n", show);
		Assert.Contains("PS8Emotion: [emotion2]\n", show);
		Run("wait 3.1");
		Assert.DoesNotContain("PS8Emotion", Show());
	}

	[Fact]
	public void ViewAPlayersInfoStandUpAndSitOnAFreeSeat()
	{
		Enter(1);
		JoinB(1, false);
		// Clicks B's seat to open the info panel; Separator later stands A up, and the second
		// click sits A on seat 3.
		Run("click 5 1.5", "wait 0.1");
		string show = Show();
		Assert.Contains("InfoName: Bob\nInfoChips: 50,000\nInfoLevel: Lv.3\nInfoPlayCount: 3\nInfoWinCount: 1\nInfoWinChallenge: 2/0/0\n", show);
		Run("call GameManagerMP ClosePanel PnPlayerInfo", "call GameManagerMP Separator", "wait 0.1");
		Assert.DoesNotContain("PS1Name", Show());
		Assert.False(Active("PnPlay"));
		Run("click -5 -1.5", "wait 0.1");
		Assert.Contains("PS3Name: " + ((CombuMyUser)CombuManager.localUser).name, Show());
		// The first RPC is A's seat on entering, so Skip(1) leaves only the stand-up and the new
		// seat.
		Assert.Equal(new[] { "AnotherRise(1)", "AnotherSit(3," + CombuManager.localUser.id + ")" }, RpcsToB().Skip(1));
		Assert.Equal(3, (int)PhotonNetwork.player.CustomProperties["SlotID"]);
	}

	[Fact]
	public void WhenTheMasterLeavesAnotherPlayerTakesOverTheRounds()
	{
		JoinB(1, true);
		Enter(1);
		b.LeaveRoom();
		Settle();
		Settle();
		Assert.True(PhotonNetwork.isMasterClient);
		Assert.DoesNotContain("PS8Name", Show());
		// Two rounds are run to show that A, as the new master, keeps the clock going past the
		// first round.
		for (int round = 0; round < 2; round++)
		{
			Open();
			Assert.True(Active("KratipOpen"));
			Assert.Contains("\nResult: ", Show());
			At(0.5);
			Assert.True(Active("KratipClose"));
		}
	}

	[Theory]
	[InlineData("call GameManagerMP BackToMenu")]
	[InlineData("key Escape")]
	[InlineData("call GameManagerMP OnApplicationPause true")]
	public void LeavingFreesTheSeatAndLoadsTheLobby(string leave)
	{
		Enter(1);
		JoinB(1, false);
		// 1.2 s of game time is long enough for each of the three ways of leaving to finish
		// loading the lobby.
		Run(leave, "wait 1.2");
		Settle();
		Assert.Equal("lobbyScene", SceneManager.GetActiveScene().name);
		Assert.False(PhotonNetwork.inRoom);
		Assert.Contains("AnotherRise(1)", RpcsToB());
		Assert.Single(b.Players);
	}

	[Fact]
	public void LeaderboardPrintsTheRankedScores()
	{
		Enter(1);
		GameManagerMP.instance.LeaderboardsPost(7);
		string log = Run("wait 0.1", "call GameManagerMP LeaderboardsScores", "wait 0.1");
		Assert.Contains("1) device-A-000001: 7", log);
	}

	[Theory]
	[InlineData(0, 99, 0)]
	[InlineData(99, 100, 20000)]
	[InlineData(99, 160, 50000)] // levels 1 -> 3: 20,000 + 30,000
	public void CheckLevelBonusPaysTenThousandTimesEachLevelReached(long oldExp, long newExp, int bonus)
	{
		// CheckLevelBonus is called on a bare component outside any scene or network; from 99 to
		// 160 it pays 20,000 for level 2 and 30,000 for level 3.
		GameObject go = new GameObject();
		go.SetActive(false);
		Assert.Equal(bonus, go.AddComponent<GameManagerMP>().CheckLevelBonus(oldExp, newExp));
	}

	[Theory]
	[InlineData(1000, true)]
	[InlineData(2000, false)]
	public void GameOverWhenTheBalanceFallsBelowTheSmallestChip(long chips, bool over)
	{
		JoinB(1, true);
		// The lost 1,000 bet leaves 0 chips when starting with 1,000, but 1,000 chips when
		// starting with 2,000; only the first is below the smallest chip.
		Enter(1, user => user.chips = ObscuredLong.Encrypt(chips, DataManager.actChipsKey));
		At(3);
		MasterDice(5);
		Run("click -0.65 0.15", "wait 0.1"); // low loses to 6, 6, 6
		Open();
		Run("wait 1.1");
		Assert.Equal(over, Active("PnGameOver"));
		// After the game over panel, A is sent back to the lobby; otherwise A stays at the table.
		Run("wait 3.2");
		Settle();
		Assert.Equal(over ? "lobbyScene" : "HiloMP", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void RoundClockRunsBetShakeOpenAndCloseFromStartTime()
	{
		Enter(1);
		At(3.5);
		Assert.Contains("Timer: 12\n", Show());
		Assert.True(Active("KratipClose"));
		// Once the bowl is lowered, a bet click places nothing, which the next assertion checks.
		At(13.5); // 6 s left: the bowl lowers, betting is over
		Assert.Contains("Timer: 2\n", Show());
		Run("click -0.65 0.15", "wait 0.1");
		Assert.DoesNotContain("Field0Bet", Show());
		Open();
		Assert.True(Active("KratipOpen"));
		Assert.Contains("\nResult: ", Show());
		At(0.5);
		Assert.True(Active("KratipClose"));
		Assert.DoesNotContain("\nResult: ", Show());
	}

	[Theory]
	[InlineData(true, "Profit: LOSE -1,000")] // A moves B's winning bet off high: A pays its win
	[InlineData(false, "Profit: WIN +1,000")] // B moves A's winning bet: A is still paid on its own field
	public void ShrugMovesABetAndSettlesTakerAndOwner(bool aShrugs, string profit)
	{
		JoinB(21, true);
		Enter(21);
		At(3);
		MasterDice(5); // 6, 6, 6: high (9) wins, face 1 loses
		long a = CombuManager.localUser.idLong;
		if (aShrugs)
		{
			b.RPC(1, "PayChipMP", PhotonTargets.All, 9, 1000, 8, 49000L, true, 900L, 900L, 9);
			Settle();
			for (int i = 0; i < 2; i++)
			{
				// The first pass undoes the shrug and checks that Bob's bet goes back to field 9;
				// the second pass keeps it by breaking out of the loop.
				Steps("call GameManagerMP ControlShrugState 1", "click 0.65 0.15");
				Assert.Contains("ISVItem0: Bob 1,000 on 9\n", Show());
				Steps("call ISVManager OnItemClick 0");
				Assert.Contains("ISVItem0: Bob 1,000 on 9 (selected)\n", Show());
				Steps("call GameManagerMP ControlShrugState 3", "click -1.95 0.35");
				Assert.Contains("AddNewShrugOrCatchToListMP(" + a + ",1,True)", RpcsToB());
				if (i > 0) break;
				Steps("call GameManagerMP CancelShrugOrCatch true");
				Assert.Contains("Field9All: 1000\n", Show()); // the bet is back
				Assert.DoesNotContain("Field1All", Show());
			}
		}
		else
		{
			Steps("click 0.65 0.15");
			b.RPC(1, "UpdatePayListStatusMP", PhotonTargets.All, 777L, true, 900L, true, a, 9, 1000, a, 9);
			b.RPC(1, "AddNewShrugOrCatchToListMP", PhotonTargets.All, 900L, 1, true);
			Settle();
		}
		string show = Show();
		Assert.Contains("Field1All: 1000\n", show);
		Assert.DoesNotContain("Field9All", show);
		Open();
		Assert.Contains(profit + "\n", Show());
	}

	[Fact]
	public void CatchTakesOverABetAsItsBank()
	{
		JoinB(21, true);
		Enter(21);
		At(3);
		MasterDice(5);
		b.RPC(1, "PayChipMP", PhotonTargets.All, 6, 1000, 8, 49000L, true, 900L, 900L, 6);
		Settle();
		Steps("call GameManagerMP ControlShrugState 5", "click 1.95 0.15");
		Steps("call ISVManager OnItemClick 0");
		Steps("call GameManagerMP ControlShrugState 7");
		Steps("call GameManagerMP LoadShrugOrCatchList false");
		string show = Show();
		Assert.Contains("ISVItem0: " + ((CombuMyUser)CombuManager.localUser).name + " catches Bob 1,000 on 6\n", show);
		Assert.DoesNotContain("Field6All", show);
		Open();
		// Three sixes on field 6: the catcher pays 3 × 1,000.
		Assert.Contains("Profit: LOSE -3,000\n", Show()); // three sixes: the catcher pays 3 x 1,000
	}

	/// <summary>A has 1,500 chips in a shrug room where Bob bets 1,000 and Carl (returned) `carlBet` on high.</summary>
	RelayClient ShrugRoomWithBobAndCarl(int carlBet)
	{
		JoinB(21, true);
		Enter(21, user => user.chips = ObscuredLong.Encrypt(1500, DataManager.actChipsKey));
		RelayClient c = Other("901", "Carl", 7, 21, false);
		At(3);
		b.RPC(1, "PayChipMP", PhotonTargets.All, 9, 1000, 8, 49000L, true, 900L, 900L, 9);
		// Syncing B before Carl sends makes Bob's bet arrive first, so it is row 0 and Carl's is
		// row 1.
		b.Sync(); // Bob's bet reaches A first: it is the list's first row
		c.RPC(1, "PayChipMP", PhotonTargets.All, 9, carlBet, 7, 50000L - carlBet, true, 901L, 901L, 9);
		c.Sync();
		Settle();
		return c;
	}

	[Fact]
	public void ShrugSelectsOnlyWhatTheChipsCanReserveBesideWhatIsHeld()
	{
		RelayClient c = ShrugRoomWithBobAndCarl(1000);
		Steps("call GameManagerMP ControlShrugState 1", "click 0.65 0.15");
		// each pick on high reserves 1,000 of A's 1,500
		Func<int, string> pick = item => { Steps("call ISVManager OnItemClick " + item); return Show(); };
		Assert.Contains("ISVItem0: Bob 1,000 on 9 (selected)\n", pick(0));
		Assert.Contains("ISVItem1: Carl 1,000 on 9\n", pick(1));       // beside Bob's reserve: 2,000 > 1,500
		Assert.Contains("ISVItem0: Bob 1,000 on 9\n", pick(0));        // unselected: the reserve is given back
		Assert.Contains("ISVItem1: Carl 1,000 on 9 (selected)\n", pick(1));
		c.Disconnect();
	}

	[Fact]
	public void AnotherPlayersPickTakenBackWithItsBetLeavesTheLocalReserve()
	{
		RelayClient c = ShrugRoomWithBobAndCarl(2000);
		// Carl now holds Bob's bet; Bob's cancel then takes it back, and the test checks that A's
		// own reserve stays 0.
		c.RPC(1, "UpdatePayListStatusMP", PhotonTargets.All, 777L, true, 901L, true, 900L, 9, 1000, 900L, 9); // Carl picks Bob's bet
		c.Sync();
		Settle();
		b.RPC(1, "CancelAllShrugOrCatchMP", PhotonTargets.All, 900L); // Bob takes his bets back
		Settle();
		Steps("call GameManagerMP ControlShrugState 1", "click 0.65 0.15");
		Steps("call ISVManager OnItemClick 0");
		Assert.Contains("ISVItem0: Carl 2,000 on 9\n", Show()); // A's reserve is still 0: 2,000 > 1,500
		c.Disconnect();
	}

	[Theory]
	[InlineData(50000L, "You win / 50,000 chips and 5 points", 50000, 1)]
	[InlineData(100000L, "You win / 25,000 chips", 25000, 0)] // a tie with A splits the reward
	[InlineData(150000L, "You lose", 0, 0)]
	public void ChallengeStartsWhenFullPlaysTenRoundsAndRewardsTheBest(long bChips, string result, int reward, int wins)
	{
		Enter(11);
		Assert.Contains("WaitingRoomTitle: Waiting for players (1/3)\n", Show());
		JoinB(11, false);
		Assert.Contains("WaitingRoomTitle: Waiting for players (2/3)\n", Show());
		RelayClient c = Other("901", "Cid", 2, 11, false);
		Settle();
		Assert.False(Active("PnWaitingRoom"));
		Assert.False(PhotonNetwork.room.IsOpen);
		Assert.Contains("PS1Chips: 100,000\n", Show());
		// Joining the challenge applied the fee to the account, while A plays with 100,000 table
		// chips.
		Assert.Equal(10000 + DataManager.feeChallenge1, AccountChips);
		for (int round = 1; round <= 10; round++)
		{
			At(0.5);
			Assert.Contains("ChallengeRound: " + round + "/10\n", Show());
			Open();
		}
		// B's final chips are compared with A's 100,000: below wins, equal splits the reward,
		// above loses.
		b.LocalPlayer.SetCustomProperties(new Hashtable { { "Chips", bChips } });
		Settle();
		Run("wait 2.1");
		Settle();
		Assert.Contains("ChallengeResult: " + result + "\n", Show());
		Assert.Equal(10000 + DataManager.feeChallenge1 + reward, AccountChips);
		Assert.Equal(wins, ObscuredInt.Decrypt(((CombuMyUser)CombuManager.localUser).winchallenge1, DataManager.actChipsKey2));
		c.Disconnect();
	}
}
