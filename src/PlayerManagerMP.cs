/*
 * Keeps the table's seat objects in step with who sits where. FillSlot and ClearSlot alone change
 * a seat's occupancy; Sit and SitChallenge reach them for the own player, and AnotherSit,
 * AnotherSitChallenge, AnotherRise and AnotherRiseByPid for the others. Chat, emotion, wordart and
 * round results appear through Show and vanish after showTime seconds. PlayerSetup empties every
 * seat and closes both panels.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The table's eight seats: who sits on each (the own player or another one), what each seat
/// shows (name, chips, level, the round's profit, chat, emotion, wordart) and the player info
/// and level-up panels. Seat ids run from 1 to 8: seat id n is players[n - 1].
/// </summary>
public class PlayerManagerMP : MonoBehaviour
{
	[Serializable]
	public class PlayerSlot
	{
		public int id;
		/// <summary>
		/// True while the seat is empty. Only FillSlot clears it and only ClearSlot sets it back,
		/// and IsSlotAvaliable reads it.
		/// </summary>
		public bool isAvaliable = true;
		public PlayerMP player;
		public GameObject goInfo; // shown while someone sits here
		public TextMesh txtPName, txtPChips, txtPLevel, txtResult, txtChat;
		public GameObject imgPlayer;
		public SpriteRenderer imgEmotion, imgWordart;
	}

	public long ownPid;
	public PlayerMP ownPlayer = new PlayerMP();
	public PlayerSlot ownPlayerSlot;
	public PlayerSlot[] players;
	public bool isSit = false;
	public GameObject pnPlayerInfoGO, pnLevelupBonusGO;
	public Text txtInfoName, txtInfoChips, txtInfoLevel, txtInfoPlayCount, txtInfoWinCount, txtInfoWinChallenge;
	public Text txtLevelupBonus;
	public Sprite[] spEmotions, spWordarts;
	public float showTime = 3f;

	public void PlayerSetup()
	{
		isSit = false;
		ownPlayerSlot = null;
		for (int i = 0; i < players.Length; i++)
		{
			ClearSlot(players[i]);
		}
		pnPlayerInfoGO.SetActive(false);
		pnLevelupBonusGO.SetActive(false);
	}

	/// <summary>
	/// Empties a seat and hides its info and every timed bubble. The name, chips and level texts
	/// keep their old values until the next FillSlot overwrites them.
	/// </summary>
	void ClearSlot(PlayerSlot slot)
	{
		slot.isAvaliable = true;
		slot.player = null;
		slot.goInfo.SetActive(false);
		slot.txtResult.gameObject.SetActive(false);
		slot.txtChat.gameObject.SetActive(false);
		slot.imgEmotion.gameObject.SetActive(false);
		slot.imgWordart.gameObject.SetActive(false);
	}

	/// <summary>
	/// chips is passed apart from the player so a seat can show a count other than the player's own
	/// balance, as SitChallenge and AnotherSitChallenge do.
	/// </summary>
	void FillSlot(PlayerSlot slot, PlayerMP player, long chips)
	{
		slot.isAvaliable = false;
		slot.player = player;
		slot.txtPName.text = player.name;
		slot.txtPChips.text = chips.ToString("N0");
		slot.txtPLevel.text = "Lv." + LevelManager.GetLevel(player.experience);
		slot.goInfo.SetActive(true);
	}

	public void Sit(int sid, long pid)
	{
		SitChallenge(sid, pid, ownPlayer.chips);
	}

	public void SitChallenge(int sid, long pid, long chips)
	{
		// Only the given seat is filled; a seat taken earlier stays filled until Rise or ClearSlot
		// empties it.
		ownPlayerSlot = players[sid - 1];
		FillSlot(ownPlayerSlot, ownPlayer, chips);
		isSit = true;
	}

	public void Rise()
	{
		if (ownPlayerSlot != null)
		{
			ClearSlot(ownPlayerSlot);
		}
		isSit = false;
	}

	public void AnotherSit(int sid, long pid, PlayerMP data)
	{
		if (data != null)
		{
			FillSlot(players[sid - 1], data, data.chips);
		}
	}

	public void AnotherSitChallenge(int sid, long pid, PlayerMP data, long chips)
	{
		if (data != null)
		{
			FillSlot(players[sid - 1], data, chips);
		}
	}

	public void AnotherRise(int sid)
	{
		ClearSlot(players[sid - 1]);
	}

	public void AnotherRiseByPid(long pid)
	{
		PlayerSlot slot = FindPlayerSlotByPId(pid);
		if (slot != null)
		{
			ClearSlot(slot);
		}
	}

	/// <summary>
	/// The own seat's player is the own player, whose chips GameManagerMP keeps: only its text changes.
	/// </summary>
	public void UpdatePlayerChip(int sid, long chips)
	{
		PlayerSlot slot = players[sid - 1];
		slot.txtPChips.text = chips.ToString("N0");
		if (slot.player != null && slot.player != ownPlayer)
		{
			slot.player.chips = chips;
		}
	}

	public void ShowResult(int sid, int profits)
	{
		TextMesh txt = players[sid - 1].txtResult;
		// 1500 gives "+1,500" in green, -200 gives "-200" in red and 0 gives "0" in white. N0 uses
		// the current culture's group separator.
		txt.text = (profits > 0 ? "+" : "") + profits.ToString("N0");
		txt.color = profits > 0 ? Color.green : (profits < 0 ? Color.red : Color.white);
		Show(txt.gameObject);
	}

	public void UpdatePlayerLevel(int sid, long exp)
	{
		PlayerSlot slot = players[sid - 1];
		if (slot.player != null)
		{
			slot.player.experience = exp;
		}
		slot.txtPLevel.text = "Lv." + LevelManager.GetLevel(exp);
	}

	public PlayerSlot FindPlayerSlotByPId(long pid)
	{
		// The first seat whose player has this id, or null when no seat has it; empty seats, whose
		// player is null, never match.
		return Array.Find(players, p => p.player != null && p.player.id == pid);
	}

	public int FindPlayerSlotIndexByPId(long pid)
	{
		return Array.FindIndex(players, p => p.player != null && p.player.id == pid);
	}

	public bool IsSlotAvaliable(int sid)
	{
		return players[sid - 1].isAvaliable;
	}

	/// <summary>
	/// Shows the seat's player as its Photon properties stand now (counts change after each round).
	/// </summary>
	public void ViewInfo(int sid)
	{
		PlayerSlot slot = players[sid - 1];
		if (slot.player == null)
		{
			return;
		}
		// Uses the latest Photon data when GetPlayerData finds it, else the copy stored on the
		// seat. Chips come from the seat's text, which holds whatever FillSlot or UpdatePlayerChip
		// last wrote.
		PlayerMP p = GameManagerMP.GetPlayerData(slot.player.id) ?? slot.player;
		txtInfoName.text = p.name;
		txtInfoChips.text = slot.txtPChips.text;
		txtInfoLevel.text = "Lv." + LevelManager.GetLevel(p.experience);
		txtInfoPlayCount.text = p.playCount.ToString("N0");
		txtInfoWinCount.text = p.winCount.ToString("N0");
		txtInfoWinChallenge.text = p.winchallenge1 + "/" + p.winchallenge2 + "/" + p.winchallenge3;
		pnPlayerInfoGO.SetActive(true);
	}

	public void ShowLevelUpBonus(int bonus)
	{
		txtLevelupBonus.text = bonus.ToString("N0");
		pnLevelupBonusGO.SetActive(true);
	}

	public void ShowChatMessage(int sid, string msg)
	{
		TextMesh txt = players[sid - 1].txtChat;
		txt.text = msg;
		Show(txt.gameObject);
	}

	public void ShowEmotion(int sid, int eid)
	{
		SpriteRenderer img = players[sid - 1].imgEmotion;
		img.sprite = spEmotions[eid];
		Show(img.gameObject);
	}

	public void ShowWordart(int sid, int wid)
	{
		SpriteRenderer img = players[sid - 1].imgWordart;
		img.sprite = spWordarts[wid];
		Show(img.gameObject);
	}

	void Show(GameObject go)
	{
		go.SetActive(true);
		// Each call starts its own timer, so a bubble shown again before the first timer ends is
		// hidden by that first timer. For example, with showTime 3, chat shown at 0 s and again at
		// 2 s disappears at 3 s.
		StartCoroutine(HideLater(go));
	}

	IEnumerator HideLater(GameObject go)
	{
		yield return new WaitForSeconds(showTime);
		go.SetActive(false);
	}
}
