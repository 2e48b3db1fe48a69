using UnityEngine;

public class LevelManager
{
	/// <summary>
	/// Levels grow by factor 1.5 from 100 exp: 300 exp gives log1.5(3)=2.71, floor 2, level 4,
	/// capped at 99.
	/// </summary>
	public static int GetLevel(long exp)
	{
		if (exp < 100)
		{
			return 1;
		}
		int level = 2 + (int)Mathf.Floor(Mathf.Log10(exp / 100f) / Mathf.Log10(1.5f));
		if (level > 99)
		{
			level = 99;
		}
		return level;
	}

	/// <summary>
	/// Level 4 gives 337; GetLastLevelExp(4) gives 225, the start of level 4.
	/// </summary>
	public static long GetNextLevelExp(int lv)
	{
		return (long)(100f * Mathf.Pow(1.5f, lv - 1));
	}

	public static long GetLastLevelExp(int lv)
	{
		return (long)(100f * Mathf.Pow(1.5f, lv - 2));
	}

	public static int CalculateScore(int profit)
	{
		return profit / 1000;
	}
}
