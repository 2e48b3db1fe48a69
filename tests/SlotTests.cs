/*
 * Plays the Slot scene: each Open resets the engine and loads Slot with the same prefs file, so a
 * second Open acts as a restart with saved coins and rewards. Host commands call scene methods and
 * "show" dumps objects as lines like "Name(Clone): [sprite]". Gui reaches SlotGuiController
 * methods the host cannot call, passing callbacks, and the tests check both the popups and when
 * the callbacks run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Mirelix;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The Slot scene's jobs as a player runs them, and the rules they rest on.</summary>
public class SlotTests : TestWorld
{
	/// <summary>A new start of the game: fresh engine, the Slot scene (PlayerPrefs kept in this test's file).</summary>
	void Open()
	{
		Engine.Reset();
		// The same file on each Open, unlike a fresh one, is what lets saved coins survive the
		// restart below.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(dir, "prefs.txt"));
		SceneManager.LoadScene("Slot");
		Run("wait 0.1");
	}


	/// <summary>The game's own call of a SlotGuiController method (internal ones too, with callbacks).</summary>
	static void Gui(string method, params object[] args)
	{
		// Picks the first method with this name and argument count, public or not, so the two- and
		// four-argument ShowMessageJackpot are told apart only by count.
		typeof(SlotGuiController).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(SlotGuiController.Instance, args);
	}

	[Fact]
	public void DailyRewardAddsKeptCoinsAtOnceThenShowsMessage()
	{
		Open();
		// At 1.4 s the coins are already added and saved, but the message is not yet shown.
		Run("call DailyRewardController GetReward", "wait 1.4");
		string shown = Show();
		Assert.DoesNotContain("Your reward", shown);
		Assert.Contains("Coins: 100", shown); // kept before the message, so leaving now loses nothing
		Run("wait 0.2");
		shown = Show();
		Assert.Contains("DailyRewardPrefabCaption: Daily Reward!!!", shown);
		Assert.Contains("DailyRewardPrefabMessage: Your reward: 100", shown);
		// The first three characters of the printed line are cut before parsing; the rest must be
		// just under a day.
		TimeSpan rest = TimeSpan.Parse(Run("call DailyRewardController GetTimeRest").Trim().Substring(3));
		Assert.InRange(rest.TotalHours, 23.9, 24.0);
		Run("wait 3");
		Assert.DoesNotContain("Your reward", Show());

		Open();
		Assert.Contains("Coins: 100", Show());
	}

	[Fact]
	public void RewardsWrapRoundResetStartsAgainAndNoRewardsDoNothing()
	{
		Open();
		PlayerPrefs.SetInt("last_reward", 4);
		string log = Run("call DailyRewardController GetReward", "call DailyRewardController GetReward", "call DailyRewardController GetReward",
			"call DailyRewardController ResetReward", "call DailyRewardController GetReward", "wait 2.5");
		// Rewards wrap from index 2 back to 0, and ResetReward starts again at 0: 200 + 500 + 100
		// + 100 = 900 coins.
		Assert.Equal(new[] { "1 : 200", "2 : 500", "0 : 100", "0 : 100" },
			log.Split('\n').Where(l => l.StartsWith("get reward: ")).Select(l => l.Substring(12).Trim()));
		Assert.Contains("Coins: 900", Show());

		DailyRewardController daily = Engine.Find("DailyRewardController").GetComponent<DailyRewardController>();
		// Swaps the private rewards list for an empty one: GetReward then prints nothing and
		// changes neither last_reward nor the coins.
		typeof(DailyRewardController).GetField("rewards", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(daily, new List<Reward>());
		Assert.Equal("", Run("call DailyRewardController GetReward", "wait 2.5"));
		Assert.Equal(1, PlayerPrefs.GetInt("last_reward"));
		Assert.Contains("Coins: 900", Show());
	}

	[Fact]
	public void PopupsOpenAndBigWinShowsItsMessage()
	{
		Open();
		Run("call SlotGuiController ShowMainMenu", "call SlotGuiController ShowSettings", "call SlotGuiController ShowShop",
			"call LobbyController Slider_Click", "call SlotGuiController ShowLevelXP 7");
		bool done = false;
		Gui("ShowMessageBigWin", "Big", "Win", 3f, (Action)(() => done = true));
		string shown = Show();
		foreach (string popUp in new[] { "MainMenuWindowPrefab", "SettingsWindowPrefab", "LevelXPWindowPrefab", "BigWinPrefab" })
			Assert.Contains(popUp + "(Clone): [" + popUp + "]", shown);
		// The dump has two lines starting with the shop window's clone name.
		Assert.Equal(2, shown.Split('\n').Count(l => l.StartsWith("ShopWindowPrefab(Clone)")));
		Assert.Contains("XPValue: 07.0", shown);
		Assert.Contains("BigWinPrefabMessage: Win", shown);
		// The 3-second big win has ended: its callback ran and the popup is gone.
		Run("wait 3.1");
		Assert.True(done);
		Assert.DoesNotContain("BigWinPrefab", Show());
	}

	[Fact]
	public void MessagesWaitForAButtonAndRunItsCallback()
	{
		Open();
		var ran = new List<string>();
		Gui("ShowMessageBigDeal", "Caption", "Text", (Action)(() => ran.Add("yes")), (Action)(() => ran.Add("cancel")), (Action)(() => ran.Add("no")));
		// Five seconds pass without a button press: the message stays and no callback runs.
		Run("wait 5");
		Assert.Contains("BigDealPrefabCaption: Caption", Show());
		Assert.Empty(ran);
		// Pressing No runs only its own callback and closes the message.
		Run("call BigDealPrefab(Clone) NoButton_Click", "wait 0.1");
		Assert.Equal(new[] { "no" }, ran);
		Assert.DoesNotContain("BigDealPrefab", Show());
	}

	[Theory]
	[InlineData(JackPotType.None)]
	[InlineData(JackPotType.Mini)]
	[InlineData(JackPotType.Maxi)]
	[InlineData(JackPotType.Mega)]
	[InlineData((JackPotType)7)]
	public void JackpotTiersShowTheirPrefabNoneOnlyCallsBack(JackPotType type)
	{
		// Mini to Mega are the tiers; None and 7 are not.
		bool tier = type >= JackPotType.Mini && type <= JackPotType.Mega;
		Open();
		bool done = false;
		Gui("ShowMessageJackpot", 2f, "Jackpot!", type, (Action)(() => done = true));
		Run("wait 0.1");
		Assert.Equal(tier, Show().Contains(type + "JackpotPrefabMessage: Jackpot!"));
		// None calls back at once without a popup; a tier calls back when its 2 seconds end; 7
		// never calls back.
		Assert.Equal(type == JackPotType.None, done);
		Run("wait 2");
		Assert.Equal(tier || type == JackPotType.None, done);
		Assert.DoesNotContain("Jackpot", Show());

		// The two-argument form still shows a tier's message 5 seconds later.
		Gui("ShowMessageJackpot", "Again", type);
		Run("wait 5");
		Assert.Equal(tier, Show().Contains(type + "JackpotPrefabMessage: Again"));
	}

	[Fact]
	public void SceneLoadLoadsTheSceneOfThatBuildIndex()
	{
		Open();
		// Build index 2 is the third scene registered, here Hilo; the Slot objects are gone.
		Run("call LobbyController SceneLoad 2", "wait 0.1");
		Assert.Equal("Hilo", SceneManager.GetActiveScene().name);
		Assert.Null(Engine.Find("SlotGuiController"));
	}

	[Fact]
	public void SecondSlotGuiControllerDestroysItself()
	{
		Open();
		SlotGuiController first = SlotGuiController.Instance;
		// The second controller destroys its own object within a frame and leaves the first as the
		// Instance.
		SceneKit.Add<SlotGuiController>("SecondGui");
		Run("wait 0.1");
		Assert.True(first != null);
		Assert.Same(first, SlotGuiController.Instance);
		Assert.Null(Engine.Find("SecondGui"));
	}
}
