/*
 * Builds the Slot scene in code. A SlotGuiController object gets its window prefabs through Set:
 * popups come from PopUp and messages from Message, each an inactive child window, and the
 * level-XP popup is also wired to a LevelXPController. The reward, lobby, player, sound and
 * scene-loader objects follow.
 */
using System.Collections.Generic;
using System.Reflection;
using Mirelix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Slot scene: the objects and inspector values its scripts read.
/// </summary>
public static class SlotScene
{
	/// <summary>The daily rewards' coins, in turn.</summary>
	public static readonly int[] RewardCoins = { 100, 200, 500 };

	public static void Build()
	{
		GameObject gui = SceneKit.Obj("SlotGuiController");
		SlotGuiController guiController = gui.AddComponent<SlotGuiController>();
		foreach (string name in new[] { "MainMenuWindowPrefab", "SettingsWindowPrefab", "ShopWindowPrefab" })
			Set(guiController, name, PopUp(name, gui));
		PopUpsController levelXP = PopUp("LevelXPWindowPrefab", gui);
		levelXP.gameObject.AddComponent<LevelXPController>().XPValue = SceneKit.Text("XPValue", levelXP.gameObject);
		Set(guiController, "LevelXPWindowPrefab", levelXP);
		foreach (string name in new[] { "LevelUpCongratulationPrefab", "AboutPrefab", "BigDealPrefab", "BigWinPrefab", "DailyRewardPrefab", "MiniJackpotPrefab", "MaxiJackpotPrefab", "MegaJackpotPrefab" })
			Set(guiController, name, Message(name, gui));

		var rewards = new List<Reward>();
		foreach (int coins in RewardCoins) rewards.Add(new Reward { coins = coins });
		// Set matches the field by name, so "rewards" must equal the controller's private field.
		// Each entry of RewardCoins becomes one Reward, giving 100, 200 and then 500 coins.
		Set(SceneKit.Add<DailyRewardController>("DailyRewardController"), "rewards", rewards);
		SceneKit.Add<LobbyController>("LobbyController");
		SlotPlayer player = SceneKit.Add<SlotPlayer>("SlotPlayer");
		player.coinsText = SceneKit.Text("Coins", player.gameObject);
		SceneKit.Add<SlotSoundController>("SlotSoundController");
		SceneKit.Add<SceneLoader>("SceneLoader");
	}

	/// <summary>An inactive popup window with its picture.</summary>
	static PopUpsController PopUp(string name, GameObject parent)
	{
		Image window = SceneKit.Image(name, parent, name);
		window.gameObject.SetActive(false);
		return window.gameObject.AddComponent<PopUpsController>();
	}

	/// <summary>An inactive message window with its caption and message texts.</summary>
	static WarningMessController Message(string name, GameObject parent)
	{
		Image window = SceneKit.Image(name, parent, name);
		window.gameObject.SetActive(false);
		WarningMessController mess = window.gameObject.AddComponent<WarningMessController>();
		mess.caption = SceneKit.Text(name + "Caption", window.gameObject);
		mess.message = SceneKit.Text(name + "Message", window.gameObject);
		return mess;
	}

	/// <summary>Sets a private [SerializeField] field, as the scene file would.</summary>
	static void Set(object target, string field, object value)
	{
		// GetField finds only private instance fields declared on the target's own runtime type,
		// not those of a base class. An unknown name gives null, and SetValue on that throws
		// NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
