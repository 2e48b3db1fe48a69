using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace OneP.Samples
{
	/// <summary>
	/// The shrug panel's scrolling list: other players' bets to pick from (list type 1) or the
	/// shrugs and catches made this round (list type 2). Each row is a copy of itemPrefab under
	/// content named ISVItem0, ISVItem1, ...; clicking row i (OnItemClick i) selects or unselects
	/// that bet through GameManagerMP.UpdatePayListStatus.
	/// </summary>
	public class ISVManager : MonoBehaviour
	{
		public static ISVManager instance;
		public Transform content;
		public GameObject itemPrefab;
		int listType = 1;
		List<ChannelPay> payItems = new List<ChannelPay>();
		List<GameObject> items = new List<GameObject>();

		void Awake()
		{
			instance = this;
		}

		public void Reload(int type, List<ChannelPay> payList, List<ChannelShrug> shrugList, bool isShrug, bool isResetPosition)
		{
			listType = type;
			payItems = type == 1 ? new List<ChannelPay>(payList) : new List<ChannelPay>();
			int count = type == 1 ? payList.Count : shrugList.Count;
			for (int i = 0; i < count; i++)
			{
				if (i == items.Count)
				{
					GameObject go = Instantiate(itemPrefab);
					go.transform.SetParent(content);
					go.name = "ISVItem" + i;
					items.Add(go);
				}
				items[i].GetComponent<Text>().text = type == 1 ? PayText(payList[i]) : ShrugText(shrugList[i], isShrug);
				items[i].SetActive(true);
			}
			for (int i = count; i < items.Count; i++)
			{
				items[i].SetActive(false);
			}
		}

		public void OnItemClick(int index)
		{
			if (listType != 1 || index >= payItems.Count || !items[index].activeInHierarchy)
			{
				return;
			}
			ChannelPay cPay = payItems[index];
			GameManagerMP.instance.UpdatePayListStatus(cPay, !cPay.isSelect);
		}

		string PayText(ChannelPay cPay)
		{
			return cPay.playerName + " " + ((int)cPay.amount).ToString("N0") + " on " + cPay.channelId + (cPay.isSelect ? " (selected)" : "");
		}

		string ShrugText(ChannelShrug cShrug, bool isShrug)
		{
			string text = PlayerName(cShrug.playerIdShrug) + (isShrug ? " shrugs " : " catches ") + PlayerName(cShrug.playerIdOwn) + " " +
				((int)cShrug.amount).ToString("N0") + " on " + cShrug.channelIdFrom;
			return isShrug ? text + " to " + cShrug.channelIdTo : text;
		}

		string PlayerName(long pid)
		{
			PlayerManagerMP.PlayerSlot slot = GameManagerMP.instance.playerScript.FindPlayerSlotByPId(pid);
			return slot != null ? slot.player.name : pid.ToString();
		}
	}
}
