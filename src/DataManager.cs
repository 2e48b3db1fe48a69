using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The game's fixed values and the settings it keeps in PlayerPrefs.
/// </summary>
public static class DataManager
{
	public static ObscuredInt startChip = 10000;
	public static ObscuredLong actChipsKey = 7823651L;
	public static ObscuredInt actChipsKey2 = 4417;
	public static ObscuredString photonUsingSetting = "1.0";
	public static string unityAdsId = "1000000";
	public static string unityDefaultZone = "video";

	/// <summary>
	/// The four chip buttons of each level: their labels and values, ascending within a level.
	/// </summary>
	public static string[] chipLv1Arr = { "1K", "5K", "10K", "50K" };
	public static string[] chipLv2Arr = { "10K", "50K", "100K", "500K" };
	public static string[] chipLv3Arr = { "100K", "500K", "1M", "5M" };
	public static string[] chipLv4Arr = { "1M", "5M", "10M", "50M" };
	public static ObscuredInt[] valChipLv1Arr = { 1000, 5000, 10000, 50000 };
	public static ObscuredInt[] valChipLv2Arr = { 10000, 50000, 100000, 500000 };
	public static ObscuredInt[] valChipLv3Arr = { 100000, 500000, 1000000, 5000000 };
	public static ObscuredInt[] valChipLv4Arr = { 1000000, 5000000, 10000000, 50000000 };

	/// <summary>
	/// A total up to 10 is low, from 12 high; 11 is its own result.
	/// </summary>
	public static ObscuredInt maxLowPoints = 10;
	public static ObscuredInt minHighPoints = 12;
	/// <summary>
	/// Taken off the rate of fields 123 and 456 when only two of their three faces show.
	/// </summary>
	public static ObscuredInt cutTos3Out2 = 20;

	public static string textLow = "LOW";
	public static string textHigh = "HIGH";
	public static string textHilo = "HI-LO";

	public static int gameTimeNormal = 20;
	public static int gameTimeShrug = 30;

	/// <summary>
	/// Challenge entry fees (negative: CustomDataPost adds them to the balance) and rewards
	/// ([0] chips, [1] leaderboard score) of the three challenge levels.
	/// </summary>
	public static ObscuredInt feeChallenge1 = -10000;
	public static ObscuredInt feeChallenge2 = -50000;
	public static ObscuredInt feeChallenge3 = -100000;
	public static ObscuredInt[] rewardChallenge1 = { 50000, 5 };
	public static ObscuredInt[] rewardChallenge2 = { 250000, 25 };
	public static ObscuredInt[] rewardChallenge3 = { 500000, 50 };

	public static string[] leaderboardIds = { "1" };

	public static int GetPlayerCoin()
	{
		return PlayerPrefs.GetInt("PlayerCoin", 10000);
	}

	public static void SavePlayerCoin(int coin)
	{
		PlayerPrefs.SetInt("PlayerCoin", coin);
		PlayerPrefs.Save();
	}

	public static int GetChipLevel()
	{
		return PlayerPrefs.GetInt("ChipLevel", 1);
	}

	public static void SaveChipLevel(int level)
	{
		PlayerPrefs.SetInt("ChipLevel", level);
		PlayerPrefs.Save();
	}

	public static int GetHighScore()
	{
		return PlayerPrefs.GetInt("HighScore", 0);
	}

	public static void SaveHighScore(int score)
	{
		PlayerPrefs.SetInt("HighScore", score);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 1 is the manual mode (the player opens and closes the bowl); anything else the timer mode.
	/// </summary>
	public static int GetIsManual()
	{
		return PlayerPrefs.GetInt("IsManual", 0);
	}

	/// <summary>
	/// Length in seconds of one single-player timer round.
	/// </summary>
	public static int GetOpenTimer()
	{
		return PlayerPrefs.GetInt("OpenTimer", 10);
	}

	public static int GetIsRegisterGuest()
	{
		return PlayerPrefs.GetInt("IsRegisterGuest", 0);
	}

	public static void SaveIsRegisterGuest(int isRegister)
	{
		PlayerPrefs.SetInt("IsRegisterGuest", isRegister);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The day the news panel was last closed, as DateTime.ToBinary text; "" when never.
	/// </summary>
	public static string GetDayCloseNew()
	{
		return PlayerPrefs.GetString("DayCloseNew", "");
	}
}
