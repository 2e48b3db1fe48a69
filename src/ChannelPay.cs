/*
 * Data records for chips paid onto channels, one per payment, holding payer, channel, amount,
 * multiplier, selection flags, origin player and channel, and a list of ChannelShrug entries.
 * Every property is publicly settable, so any caller can change a payment after it is built.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[System.Serializable]
public class ChannelPay
{
	public long id { get; set; }

	public long playerId { get; set; }

	public Sprite spAvatar { get; set; }

	public string playerName { get; set; }

	public int channelId { get; set; }

	public ObscuredInt amount { get; set; }

	public int xMultiply { get; set; }

	public bool isSelect { get; set; }

	public long playerIdSelect { get; set; }

	public long playerIdOrigin { get; set; }

	public int channelIdOrigin { get; set; }

	public List<ChannelShrug> shrugedList { get; set; }

	public bool isCatched { get; set; }

	/// <summary>
	/// Copies each argument straight into its property without checks; the shrug list is kept by
	/// reference, so null stays null and later edits to that list show here.
	/// </summary>
	public ChannelPay(long id, long pid, Sprite avatar, string pname, int cid, ObscuredInt chips, int xMtp, bool isSelect, long pidSelect, long pidOrigin, int cidOrigin, List<ChannelShrug> shrugedListCPay, bool isCatch)
	{
		this.id = id;
		playerId = pid;
		spAvatar = avatar;
		playerName = pname;
		channelId = cid;
		amount = chips;
		xMultiply = xMtp;
		this.isSelect = isSelect;
		playerIdSelect = pidSelect;
		playerIdOrigin = pidOrigin;
		channelIdOrigin = cidOrigin;
		shrugedList = shrugedListCPay;
		isCatched = isCatch;
	}
}
