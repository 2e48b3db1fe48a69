/*
 * Plays the Hilo table through host command strings: taps at board coordinates, waits, calls of
 * GameManager methods and "show" dumps, then checks the printed state and the saved PlayerPrefs.
 * Each test starts with Open, which resets the engine, seeds coins, chip level and manual mode in
 * a fresh prefs file, loads the scene and sets every die to 1 so results are fixed. The waits are
 * placed around the phases of the scene's round cycle. Payout and result-text tests skip the
 * timing and call BoardManager directly.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The single-player table's jobs as a player runs them, and the rules they rest on.</summary>
public class HiloTests : TestWorld
{
	/// <summary>A fresh start of the Hilo scene with these saved settings; every die shows 1.</summary>
	GameManager Open(int coin = 10000, int level = 1, int manual = 0)
	{
		// Clears the previous scene's objects first, since some tests call Open twice.
		Engine.Reset();
		// A new prefs file on every Open, so a second Open in the same test sees only the three
		// values set below, not the coins left by the first.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(dir, "prefs-" + Guid.NewGuid().ToString("N")));
		PlayerPrefs.SetInt("PlayerCoin", coin);
		PlayerPrefs.SetInt("ChipLevel", level);
		PlayerPrefs.SetInt("IsManual", manual);
		// Called outside a frame, so the scene is built at once and its dice exist for the next
		// line.
		SceneManager.LoadScene("Hilo");
		foreach (MyDice d in Board.allDice) d.value = 1;
		return Engine.Find("GameManager").GetComponent<GameManager>();
	}


	/// <summary>A click inside the board field with this id.</summary>
	static string Tap(int id)
	{
		// Looks for the id in column 0 of each Fields row; columns 2 and 3 give the click point,
		// formatted with invariant culture so the decimal point stays a dot. An unknown id throws.
		for (int i = 0; i < HiloScene.Fields.GetLength(0); i++)
			if ((int)HiloScene.Fields[i, 0] == id)
				return string.Format(CultureInfo.InvariantCulture, "click {0} {1}", HiloScene.Fields[i, 2], HiloScene.Fields[i, 3]);
		throw new ArgumentException("no field " + id);
	}

	/// <summary>
	/// Looked up again on each use, because every Open builds a new scene.
	/// </summary>
	static BoardManager Board { get { return Engine.Find("GameManager").GetComponent<BoardManager>(); } }

	[Fact]
	public void TapOnFieldStakesTheSelectedChip()
	{
		Open();
		Assert.DoesNotContain("Field0Bet", Run(Tap(0), "wait 0.2", "show"));   // the closed first second
		// After the first second, each tap stakes the selected 1,000 chip: 2,000 on the field and
		// 10,000 − 2,000 = 8,000 left.
		string s = Run("wait 1", Tap(0), "wait 0.2", Tap(0), "wait 0.2", "show");
		Assert.Contains("Field0Bet: 2000", s);
		Assert.Contains("PlayerCoin: 8,000", s);

		Open(coin: 500);                                                      // no chip affordable
		s = Run("wait 1.2", Tap(0), "wait 0.2", "show");
		Assert.DoesNotContain("Field0Bet", s);
		Assert.Contains("PlayerCoin: 500", s);
	}

	[Fact]
	public void TimerRoundCountsDownOpensSettlesSavesAndClears()
	{
		Open();
		Assert.Contains("Timer: 4", Run("wait 1.1", "show"));
		// dice 1,1,1: low wins 1:1, single 1 wins three times, high loses
		string s = Run(Tap(0), "wait 0.2", Tap(9), "wait 0.2", Tap(1), "wait 4", "show");
		Assert.Contains("KratipOpen: [kratipOpen]", s);
		Assert.Contains("Field0Bet: +1000", s);
		Assert.Contains("Field9Bet: -1000", s);
		Assert.Contains("Field1Bet: +3000", s);
		Assert.Contains("Result: Low One-Four(LOW)", s);
		// Three 1,000 stakes leave 7,000; low returns 2,000 and single 1 returns 4,000, so 6,000
		// comes back, the profit is 6,000 − 3,000 = +3,000 and the balance 13,000.
		Assert.Contains("Profit: WIN +3,000", s);
		Assert.Contains("PlayerCoin: 13,000", s);
		Assert.Contains("History1Dice1: [dice", s);
		// Settlement saves the balance and the high score before the round is cleared.
		Assert.Equal(13000, PlayerPrefs.GetInt("PlayerCoin"));
		Assert.Equal(13000, PlayerPrefs.GetInt("HighScore"));

		// Five seconds later the bowl is closed, bets and result texts are gone, and the history
		// row stays.
		s = Run("wait 5", "show");
		Assert.Contains("KratipClose: [kratipClose]", s);
		Assert.DoesNotContain("Field0Bet", s);
		Assert.DoesNotContain("Result:", s);
		Assert.DoesNotContain("Profit:", s);
		Assert.Contains("History1Dice1: [dice", s);
	}

	[Fact]
	public void ManualModeOpensClosesAndTiltsOnlyWithAnEmptyBoard()
	{
		Open(manual: 1);
		Assert.Contains("OpenButtonText: Open", Run("wait 2", "show"));
		Transform bowl = Engine.Find("Kratip").transform;
		// With a bet on the board, starting the shake leaves the bowl flat.
		Run(Tap(0), "wait 0.1", "call GameManager StartRinKratip", "wait 0.3");
		Assert.Equal(0f, bowl.eulerAngles.x);
		// Once the board is cleared, the same call tilts it.
		Run("call GameManager ClearBoard", "call GameManager StartRinKratip", "wait 0.3");
		Assert.True(bowl.eulerAngles.x > 0);

		// Opening by hand settles the dice and removes the Open button.
		string s = Run("wait 2", "call GameManager ManualOpenKratip", "wait 3.5", "show");
		Assert.Contains("KratipOpen: [kratipOpen]", s);
		Assert.Contains("Result: Low One-Four(LOW)", s);
		Assert.DoesNotContain("OpenButtonText", s);
		s = Run("wait 4", "show");
		Assert.Contains("CloseButtonText: Close", s);
		Assert.Contains("KratipOpen: [kratipOpen]", s);                      // held open until closed
		// Closing clears the result and brings the Open button back.
		s = Run("call GameManager MNCloseKratip", "wait 4", "show");
		Assert.Contains("KratipClose: [kratipClose]", s);
		Assert.DoesNotContain("Result:", s);
		Assert.Contains("OpenButtonText: Open", s);
	}

	[Fact]
	public void RepeatClearAndResetGiveStakesBack()
	{
		Open();
		Run("wait 1.1", Tap(0), "wait 9.5", "wait 1");                        // low won: 11,000; next round's bets open
		// Repeat stakes last round's 1,000 on field 0 again, taking it from the 11,000.
		string s = Run("call GameManager RepeatPayChips", "wait 0.1", "show");
		Assert.Contains("Field0Bet: 1000", s);
		Assert.Contains("PlayerCoin: 10,000", s);
		// Clearing and then resetting together return the 1,000 just once.
		s = Run("call GameManager ClearBoard", "call GameManager ResetPayChip", "wait 0.1", "show");
		Assert.DoesNotContain("Field0Bet", s);
		Assert.Contains("PlayerCoin: 11,000", s);                             // given back once
		s = Run("call GameManager RepeatPayChips", "call GameManager ResetPayChip", "wait 0.1", "show");
		Assert.DoesNotContain("Field0Bet", s);
		Assert.Contains("PlayerCoin: 11,000", s);
	}

	[Fact]
	public void ChipChoiceAndChipLevelFallWithTheBalance()
	{
		Open(coin: 15000, level: 3);                                          // below the first level-3 chip
		Assert.Equal(2, PlayerPrefs.GetInt("ChipLevel"));
		string s = Run("call GameManager ChangeSelectedChipsByBtn 2", "wait 0.1", "show");
		Assert.Contains("Chip1: [chip1Selected]", s);                         // 50K not affordable
		Assert.Contains("Chip2: [chip2]", s);
		Assert.Contains("Chip1Text: 10K", s);

		s = Run("wait 1", Tap(9), "wait 9", "show");                          // 10K lost: 5,000 left
		// With 5,000 left the level drops to 1, whose first chip is 1K.
		Assert.Equal(1, PlayerPrefs.GetInt("ChipLevel"));
		Assert.Contains("Chip1Text: 1K", s);
		Assert.Contains("Chip2: [chip2Selected]", s);                         // largest affordable: 5K
		s = Run("call GameManager ChangeSelectedChipsByBtn 3", "call GameManager ChangeSelectedChipsByBtn 1", "wait 0.1", "show");
		Assert.Contains("Chip1: [chip1Selected]", s);
	}

	[Fact]
	public void StandUpAndSitByTappingASeat()
	{
		Open();
		// After Separator the player has left the seat: no name, no Repeat button, and taps on the
		// board stake nothing.
		string s = Run("call GameManager Separator", "wait 1.1", Tap(0), "wait 0.2", "show");
		Assert.DoesNotContain("Seat1Name", s);
		Assert.DoesNotContain("RepeatButtonText", s);
		Assert.DoesNotContain("Field0Bet", s);
		// A click at this point sits the player back down in seat 3 and restores the Repeat button
		// and the chip choice.
		s = Run("click -5 -1.5", "wait 0.1", "show");
		Assert.Contains("Seat3Name: Player 1", s);
		Assert.Contains("RepeatButtonText: Repeat", s);
		Assert.Contains("Chip1: [chip1Selected]", s);
	}

	[Fact]
	public void HistoryToggles()
	{
		Open();
		// Six seconds cover one settlement, so the history has a row.
		Run("wait 6");
		Assert.NotNull(Engine.Find("History1Dice1"));
		Run("call GameManager SetShowHideStatic", "wait 0.1");
		Assert.Null(Engine.Find("History1Dice1"));
		Run("call GameManager SetShowHideStatic", "wait 0.1");
		Assert.NotNull(Engine.Find("History1Dice1"));
	}

	[Fact]
	public void GameOverResetsTheBalanceAndGoesToTheMenu()
	{
		Open(coin: 1000);
		string s = Run("wait 1.1", Tap(9), "wait 5.3", "show");               // lost the last chip
		Assert.Contains("GameOverText: Game Over", s);
		Assert.DoesNotContain("RepeatButtonText", s);
		// Losing the last chip resets the saved balance to 10,000 while the Game Over text shows.
		Assert.Equal(10000, PlayerPrefs.GetInt("PlayerCoin"));
		// 3.2 s later MainScene is loaded, as its login buttons show.
		s = Run("wait 3.2", "show");
		Assert.Contains("scene MainScene", s);
		Assert.Contains("BtnGuestLoginText: Play as Guest", s);
		Assert.Contains("BtnFacebookLoginText: Login with Facebook", s);
	}

	[Fact]
	public void BackToLobby()
	{
		Open();
		Run("wait 0.5", "call GameManager BackToLobby", "wait 0.1");
		Assert.Equal("lobbyScene", SceneManager.GetActiveScene().name);
		Assert.Null(Engine.Find("GameManager"));
	}

	[Theory]
	[InlineData(1, "1,1,4", 3000, "+2000")]        // a single pays once per die showing it
	[InlineData(0, "1,2,4", 2000, "+1000")]        // low: total up to 10
	[InlineData(9, "1,2,4", 0, "-1000")]           // high: from 12
	[InlineData(11, "2,4,5", 6000, "+5000")]       // exactly 11
	[InlineData(12, "1,2,6", 6000, "+5000")]       // two faces
	[InlineData(10, "1,3,4", 3000, "+2000")]       // a face with low
	[InlineData(123, "1,2,3", 26000, "+25K")]      // all three faces
	[InlineData(123, "1,2,6", 6000, "+5000")]      // two of three: rate cut by cutTos3Out2
	[InlineData(456, "4,6,1", 6000, "+5000")]
	[InlineData(456, "1,2,3", 0, "-1000")]
	public void Settlement(int field, string dice, int win, string text)
	{
		// Skips the round timing: stakes 1,000 on the field directly and settles the given dice.
		Open();
		BoardManager board = Board;
		board.AddChipsToChannel(field, 1000);
		board.CalculateResult(dice.Split(',').Select(int.Parse).ToArray());
		// winChips is the total handed back, stake included, and profitChips is that minus the
		// 1,000 stake; for single 1 on 1,1,4 that is 1,000 + 2 × 1,000 = 3,000, shown as +2000,
		// while a 25,000 profit is shown as +25K.
		Assert.Equal(win, board.winChips);
		Assert.Equal(win - 1000, board.profitChips);
		Assert.Equal(text, board.findChannelById(field).textChips.text);
	}

	[Theory]
	[InlineData("1,2,4", "LOW", "Low One-Four")]
	[InlineData("2,4,5", "HI-LO", "blank")]
	[InlineData("4,5,6", "HIGH", "4-5-6")]
	public void ResultTextAndCall(string dice, string result, string call)
	{
		Open();
		BoardManager board = Board;
		// The total picks the class: 7 gives LOW, 11 gives HI-LO with the call "blank", 15 gives
		// HIGH with the call for 4-5-6.
		board.CalculateResult(dice.Split(',').Select(int.Parse).ToArray());
		Assert.Equal(result, board.resultText);
		Assert.Equal(call, board.resultCallText);
	}

	[Fact]
	public void HistoryShiftsOnceFull()
	{
		GameManager gm = Open();
		for (int round = 1; round <= 11; round++)
		{
			foreach (MyDice d in Board.allDice) d.imgShow = SceneKit.Sprite("r" + round);
			gm.RandomAndOpen();
		}
		// Ten rows are kept: after round 11, row 0 holds round 2 and row 9 holds round 11, so the
		// oldest row is dropped and the rest move up.
		KratipManagerMP.ResultDice[] rows = Engine.Find("GameManager").GetComponent<KratipManagerMP>().historyResults;
		Assert.Equal("r2", rows[0].rstDice1.GetComponent<SpriteRenderer>().sprite.name);   // round 1 dropped
		Assert.Equal("r10", rows[8].rstDice2.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("r11", rows[9].rstDice3.GetComponent<SpriteRenderer>().sprite.name);
	}
}
