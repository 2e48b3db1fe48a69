/*
 * Records a chip amount moved from one channel to another, with owner, shrug player, origin player
 * and an own flag.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ChannelShrug
{
	public long playerIdOwn { get; set; }

	public long playerIdShrug { get; set; }

	public int channelIdFrom { get; set; }

	public int channelIdTo { get; set; }

	public ObscuredInt amount { get; set; }

	public long playerIdOrigin { get; set; }

	public bool isOwn { get; set; }

	public long channelPayId { get; set; }

	/// <summary>
	/// Assigns arguments to properties in parameter order; channelPayId takes cPayId unchanged and
	/// nothing is validated.
	/// </summary>
	public ChannelShrug(long pidOwn, long pidShrug, int cidFrom, int cidTo, ObscuredInt chips, long pidOrigin, bool isOwnShrug, long cPayId)
	{
		playerIdOwn = pidOwn;
		playerIdShrug = pidShrug;
		channelIdFrom = cidFrom;
		channelIdTo = cidTo;
		amount = chips;
		playerIdOrigin = pidOrigin;
		isOwn = isOwnShrug;
		channelPayId = cPayId;
	}
}
