/*
 * Pairs a player id with a channel id and an obscured chip count, stored in public fields.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PlayerPayChip
{
	public long pid;

	public int cid;

	public ObscuredInt chips;

	public PlayerPayChip(long playerid, int channelid, ObscuredInt pchips)
	{
		pid = playerid;
		cid = channelid;
		chips = pchips;
	}
}
