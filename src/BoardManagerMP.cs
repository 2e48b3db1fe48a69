/*
 * Tracks the chips staked on each betting channel of a dice board, shows the running totals and
 * settles a round from the rolled dice values. Stakes come in through AddChipsToChannel, which
 * updates the local player's amount (pChips), and AddChipsToChannelMP, which updates the amount
 * added for any seat (pChipsAll). Each stake can start a ChipMove animation between a seat tagged
 * PS0–PS8 and the channel. CalculateResult or CalculateResultShrugMode first fills shared per-face
 * counts and the dice sum, then tests every channel against them, adds up pay, win and profit
 * totals and recolours the channel texts. ClearChipsFromChannel resets the board between rounds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Board state for one table. The per-round results (resultText, resultCallText and the chip
/// totals) are fields, so callers read them only after CalculateResult or CalculateResultShrugMode
/// has run.
/// </summary>
public class BoardManagerMP : MonoBehaviour {

	/// <summary>
	/// One betting channel. Its id picks the winning rule in the result methods, its two stakes are
	/// shown in two TextMesh labels, and isCorrect marks a winning channel until
	/// ClearChipsFromChannel resets it.
	/// </summary>
	[System.Serializable]
	public class ChannelBoard
	{
		/// <summary>
		/// Key used by findChannelIndexById and findChannelById, and the value the result code
		/// switches on. Only the ids listed in CalculateResult and CalculateChannelResult can win;
		/// any other id always settles as a loss.
		/// </summary>
		public int id;
		public GameObject channelObj;
		public GameObject imageChips;
		/// <summary>
		/// Label for the local stake; it is shown or hidden as pChips moves above or below zero.
		/// </summary>
		public TextMesh textChips;
		/// <summary>
		/// Label for the multiplayer stake. It stays visible while channelObj is active.
		/// </summary>
		public TextMesh textChipsAll;
		/// <summary>
		/// Local player's stake. It adds to allPayChips, winChips and wrongChips.
		/// </summary>
		public ObscuredInt pChips = 0;
		/// <summary>
		/// Stake added through the multiplayer path. CalculateResult settles only channels where
		/// this is above zero, so a local stake on a channel whose pChipsAll is zero is skipped.
		/// </summary>
		public ObscuredInt pChipsAll = 0;
		/// <summary>
		/// Profit per staked chip. A winner returns its stake plus stake times this value, so a
		/// stake of 100 at 5 returns 600.
		/// </summary>
		public ObscuredInt xMultiply;
		/// <summary>
		/// Set only by the result methods and cleared only by ClearChipsFromChannel, so it stays
		/// true from settlement until the next clear.
		/// </summary>
		public bool isCorrect;
		// Constructors
		public ChannelBoard(int num, GameObject obj, GameObject img, TextMesh txt, TextMesh txtAll, int multiply)
		{
			// Both stakes start at zero, so the first AddChipsToChannel or AddChipsToChannelMP
			// call takes the branch that shows the channel's text or object.
			id = num;
			channelObj = obj;
			imageChips = img;
			textChips = txt;
			pChips = 0;
			textChipsAll = txtAll;
			pChipsAll = 0;
			xMultiply = multiply;
			isCorrect = false;
		}
	}

	/// <summary>
	/// Settlement walks this array in order, and the UI helpers take positions in it. Lookups by id
	/// return the first match. An id that is absent gives index -1, and indexing with -1 throws.
	/// </summary>
	public ChannelBoard[] channelBoard;
	/// <summary>
	/// Placeholder text that ClearChipsFromChannel writes back into both labels.
	/// </summary>
	public string defChannelChip = "BChips";
	/// <summary>
	///  Dice 
	/// </summary>
	public MyDice[] allDice;
	/// <summary>
	/// Count of each face value among the dice, rebuilt by CountDiceResult. Every rule test reads
	/// these counts, so they must be filled before any check runs.
	/// </summary>
	private ObscuredInt countD1 = 0;
	private ObscuredInt countD2 = 0;
	private ObscuredInt countD3 = 0;
	private ObscuredInt countD4 = 0;
	private ObscuredInt countD5 = 0;
	private ObscuredInt countD6 = 0;
	/// <summary>
	/// Total of all dice values, rebuilt by CountPointResult and compared against the low, high and
	/// 11 thresholds.
	/// </summary>
	private ObscuredInt sumPoints = 0;

	/// <summary>
	/// Copy of the low threshold taken when the component is created. Channel rules compare against
	/// this copy, but resultText compares against DataManager directly.
	/// </summary>
	private ObscuredInt maxLowPoint = DataManager.maxLowPoints;
	private ObscuredInt minHighPoint = DataManager.minHighPoints;
	/// <summary>
	/// Sum that wins channel 11 and, in CheckResultCallText, forces the "blank" call.
	/// </summary>
	private ObscuredInt hiloPoint = 11;
	/// <summary>
	/// Amount subtracted from xMultiply for channels 123 and 456 when only two of their three faces
	/// appear.
	/// </summary>
	private ObscuredInt cutTos3Out2 = DataManager.cutTos3Out2;
	/// <summary>
	/// Result
	/// </summary>
	public string resultText = "";
	/// <summary>
	/// Indexed by CheckResultCallText at 0, 1, 2, 3, 6, 7, 8 and 10, so it needs at least eleven
	/// entries.
	/// </summary>
	public string[] resultCallTextList;
	/// <summary>
	/// Reset to "blank" on every CheckResultCallText call and left at that value when no pattern
	/// matches.
	/// </summary>
	public string resultCallText = "";
	/// <summary>
	/// Entry i is shown when flag i of CheckResultSprite is false. Only ClearChipsFromChannel hides
	/// these again.
	/// </summary>
	public GameObject[] spResultBlackBlocks;
	/// <summary>
	///  Results 
	/// </summary>
	public ObscuredInt allPayChips = 0;
	/// <summary>
	/// Stakes plus profit returned on winning channels for the local player. In shrug mode it can
	/// be replaced by the recomputed exactWinChips.
	/// </summary>
	public ObscuredInt winChips = 0;
	/// <summary>
	/// winChips minus allPayChips, so it is negative when losses exceed returns.
	/// </summary>
	public ObscuredInt profitChips = 0;
	public ObscuredInt correctChips = 0;
	/// <summary>
	/// Local stakes on losing channels. Only CalculateResult adds to this.
	/// </summary>
	public ObscuredInt wrongChips = 0;
	/// <summary>
	/// All for shrug mode
	/// </summary>
	public ObscuredInt winChipsAll = 0;
	public ObscuredInt allPayChipsAll = 0;
	public ObscuredInt profitChipsAll = 0;
    /// <summary>
    /// Every winning channel found by CalculateResultShrugMode, whether or not anyone staked on it.
    /// The shrug and catch adjustments look channels up here.
    /// </summary>
    List<ChannelBoard> channelBoardCorrectList = new List<ChannelBoard>();
    /// <summary>
    ///  Effects
    /// </summary>
    public GameObject ChipMoveGO;
	/// <summary>
	/// Maps a seat id 0–8 to the tag of its seat object. An id outside that range throws.
	/// </summary>
	string[] pSlotTags = new string[]{"PS0","PS1","PS2","PS3","PS4","PS5","PS6","PS7","PS8"};
    /// <summary>
    /// Hand sprites for PayChipShrugEffect: index 0 for seats PS1–PS4, index 1 for PS5–PS8.
    /// </summary>
    public Sprite[] spHands;

	/// <summary>
	/// Hides every channel's board object and local stake text. This gives the starting board
	/// layout.
	/// </summary>
	void Initialise() {
		int channel_board_length = channelBoard.Length;
		for (int i = 0; i < channel_board_length; i++) {
			channelBoard[i].channelObj.SetActive(false);
			channelBoard[i].textChips.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Returns -1 when no channel has this id. Callers index channelBoard with the result directly.
	/// </summary>
	public int findChannelIndexById(int id) {
		return System.Array.FindIndex (channelBoard, c => c.id == id);
	}
	/// <summary>
	/// Returns null when no channel has this id.
	/// </summary>
	public ChannelBoard findChannelById(int id) {
		return System.Array.Find (channelBoard, c => c.id == id);
	}

	private void BoardSetup() {
	}


	/// <summary>
	/// Runs BoardSetup and then Initialise.
	/// </summary>
	public void SetupScene()
	{
		BoardSetup ();
		Initialise ();
	}
	/// <summary>
	/// Users click chips, then send chips to each boards. 
	/// And display chips on board. 
	/// </summary>

	//send
	public void AddChipsToChannel (int cId, int amount) {
		// Adds the local player's chips to a channel and refreshes its label.
		int indexCId = findChannelIndexById (cId);
		ObscuredInt peChips = channelBoard [indexCId].pChips;
		// The animation always starts from the local player's own seat, and it is launched before
		// the stake changes.
		PayChipEffect (cId, amount, GameManagerMP.instance.playerScript.ownPlayerSlot.id);
		// A stake of zero or less means the label is hidden, so this branch also shows it. For
		// example, a stake of 0 plus 500 shows "500".
		if (peChips <= 0) {
			peChips = channelBoard [indexCId].pChips += amount;

			channelBoard [indexCId].textChips.gameObject.SetActive (true);

			channelBoard [indexCId].textChips.text = GetBoardStringFormat (peChips);
		} else {
			peChips = channelBoard [indexCId].pChips += amount;

			channelBoard [indexCId].textChips.text = GetBoardStringFormat (peChips);
		}		
	}

	/// <summary>
	/// Returns every channel to its empty state. This clears both stakes, puts back the placeholder
	/// texts, resets isCorrect and restores the black colour that settlement turned green or red.
	/// </summary>
	public void ClearChipsFromChannel () {
		int channel_board_length = channelBoard.Length;
		for (int i = 0; i < channel_board_length; i++) {
			channelBoard [i].channelObj.SetActive (false);

			channelBoard [i].pChips = 0;
			channelBoard [i].textChips.text = defChannelChip;
			channelBoard [i].textChips.gameObject.SetActive (false);

			channelBoard [i].pChipsAll = 0;
			channelBoard [i].textChipsAll.text = defChannelChip;
			channelBoard [i].isCorrect = false;
			channelBoard [i].textChips.color = Color.black;
			channelBoard [i].textChipsAll.color = Color.black;
		}
		// Hides the result blocks that CheckResultSprite showed, so the next round's blocks start
		// hidden.
		int len = spResultBlackBlocks.Length;
		for (int i = 0; i < len; i++) {
			spResultBlackBlocks [i].SetActive (false);
		}
	}

	/// <summary>
	/// Takes chips off the local stake. The result is not clamped, so removing 300 from 200 stores
	/// -100 and hides the label. A later add then sees a stake of zero or less and shows the label
	/// again.
	/// </summary>
	public void RemoveChipsFromChannel (int cid, int chips) {
		int indexCId = findChannelIndexById (cid);
		ObscuredInt peChips = channelBoard [indexCId].pChips;
		// When the stake is already zero or less, only the label is hidden and the stored value is
		// left as it is.
		if (peChips > 0) {
			peChips = channelBoard [indexCId].pChips -= chips;
			channelBoard [indexCId].textChips.text = GetBoardStringFormat (peChips);
			if (peChips <= 0) {
				channelBoard [indexCId].textChips.gameObject.SetActive (false);
			}
		} else {
			channelBoard [indexCId].textChips.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Shortens large chip amounts for the board labels. For example, 2,500,000 becomes "2.5M",
	/// 15,000 becomes "15K" and 9,999 stays "9999". The K and M values are float divisions turned
	/// into strings, so 12,345 shows as "12.345K".
	/// </summary>
	private string GetBoardStringFormat(int val) {
		string formatted = "";
		float floatVal = val;
		float scaled = 0f;
		if (val >= 1000000) {
			scaled = (floatVal / 1000000f);
			formatted = scaled.ToString () + "M";
		} 
		else if (val >= 10000) {
			scaled = (floatVal / 1000f);
			formatted = scaled.ToString () + "K";
		} 
		else {
			formatted = val.ToString ();
		}
		return formatted;
	}
	/// <summary>
	/// end send chips
	/// </summary>

	/// <summary>
	/// start Dice result check
	/// </summary>
	public void CountDiceResult(int[] vals) {
		countD1 = 0;
		countD2 = 0;
		countD3 = 0;
		countD4 = 0;
		countD5 = 0;
		countD6 = 0;
		int len = vals.Length;
		for (int i = 0; i < len; i++) {
			if (vals [i] == 1) {
				countD1++;
			} else if (vals [i] == 2) {
				countD2++;
			} else if (vals [i] == 3) {
				countD3++;
			} else if (vals [i] == 4) {
				countD4++;
			} else if (vals [i] == 5) {
				countD5++;
			} else if (vals [i] == 6) {
				countD6++;
			}
		}
	}

	/// <summary>
	/// Adds up every value in the array, including any outside 1–6. An empty array gives 0.
	/// </summary>
	public void CountPointResult(int[] vals) {
		sumPoints = 0;
		int len = vals.Length;
		for (int i = 0; i < len; i++) {
			sumPoints += vals [i];
		}
	}

	/// <summary>
	/// Settles a normal round. The counts and sum must be filled first, because the call text,
	/// result blocks and every channel rule below read them.
	/// </summary>
	public void CalculateResult(int[] vals) {
        CountDiceResult (vals);
		CountPointResult (vals);
        CheckResultCallText ();
		CheckResultSprite ();
		// Low is tested first, then high, then exactly 11. A sum that matches none of the three
		// leaves resultText at its previous value.
		if (sumPoints <= DataManager.maxLowPoints) {
			resultText = DataManager.textLow;
		} else if (sumPoints >= DataManager.minHighPoints) {
			resultText = DataManager.textHigh;
		} else if (sumPoints == hiloPoint) {
			resultText = DataManager.textHilo;
		}

		// Clears the previous round's totals before any channel adds to them.
		allPayChips = 0;
		profitChips = 0;
		winChips = 0;
		correctChips = 0;
		wrongChips = 0;

		winChipsAll = 0;
		allPayChipsAll = 0;
		profitChipsAll = 0;

		int channel_board_length = channelBoard.Length;
		for (int i = 0; i < channel_board_length; i++) {
			// Channels with no multiplayer stake are skipped, so their labels and isCorrect are
			// left untouched.
			if (channelBoard [i].pChipsAll > 0) {
				allPayChips += channelBoard [i].pChips;
				allPayChipsAll += channelBoard [i].pChipsAll;
				// Each branch tests one id together with its winning condition. If a channel's id
				// matches but the condition fails, none of the later branches match its id, so it
				// ends in the final else as a loss.
				if (channelBoard [i].id == 15 && countD1 >= 1 && countD5 >= 1) {
					channelBoard [i].isCorrect = true;
					// Pair and range channels pay stake times xMultiply once. For example, pChips
					// 100 at xMultiply 5 gives calMul 500 and adds 600 to winChips.
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 50 && countD5 >= 1 && sumPoints <= maxLowPoint) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 11 && sumPoints == hiloPoint) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 60 && countD6 >= 1 && sumPoints <= maxLowPoint) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 62 && countD6 >= 1 && countD2 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 16 && countD1 >= 1 && countD6 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 1 && countD1 >= 1) {
					channelBoard [i].isCorrect = true;
					// Single-face channels scale by how many dice show that face. A stake of 100
					// at xMultiply 1 with two 1s gives calMul 200 and adds 300.
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply * countD1;
                    winChips += (channelBoard [i].pChips + calMul );
                    int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply * countD1;
                    winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 0 && sumPoints <= maxLowPoint) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 9 && sumPoints >= minHighPoint) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 6 && countD6 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply * countD6;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply * countD6;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 61 && countD6 >= 1 && countD1 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 25 && countD2 >= 1 && countD5 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 2 && countD2 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply * countD2;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply * countD2;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 3 && countD3 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply * countD3;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply * countD3;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI(i, calMul, calMulA);
				} else if (channelBoard [i].id == 4 && countD4 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply * countD4;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply * countD4;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 5 && countD5 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply * countD5;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply * countD5;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 52 && countD5 >= 1 && countD2 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 123) {
					if (countD1 >= 1 && countD2 >= 1 && countD3 >= 1) {
						channelBoard [i].isCorrect = true;
						int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
						winChips += (channelBoard [i].pChips + calMul);
						int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
						winChipsAll += (channelBoard [i].pChipsAll + calMulA);
						UpdateWinResultUI (i, calMul, calMulA);
					} else if (countD1 >= 1 && countD2 >= 1) {
						channelBoard [i].isCorrect = true;
						int calMul = channelBoard [i].pChips * (channelBoard [i].xMultiply - cutTos3Out2);
						winChips += (channelBoard [i].pChips + calMul);
						int calMulA = channelBoard [i].pChipsAll * (channelBoard [i].xMultiply - cutTos3Out2);
						winChipsAll += (channelBoard [i].pChipsAll + calMulA);
						UpdateWinResultUI (i, calMul, calMulA);
                    }
                    else if (countD1 >= 1 && countD3 >= 1)
                    {
                        channelBoard[i].isCorrect = true;
                        int calMul = channelBoard[i].pChips * (channelBoard[i].xMultiply - cutTos3Out2);
                        winChips += (channelBoard[i].pChips + calMul);
                        int calMulA = channelBoard[i].pChipsAll * (channelBoard[i].xMultiply - cutTos3Out2);
                        winChipsAll += (channelBoard[i].pChipsAll + calMulA);
                        UpdateWinResultUI(i, calMul, calMulA);
                    }
                    else if (countD2 >= 1 && countD3 >= 1)
                    {
                        channelBoard[i].isCorrect = true;
                        int calMul = channelBoard[i].pChips * (channelBoard[i].xMultiply - cutTos3Out2);
                        winChips += (channelBoard[i].pChips + calMul);
                        int calMulA = channelBoard[i].pChipsAll * (channelBoard[i].xMultiply - cutTos3Out2);
                        winChipsAll += (channelBoard[i].pChipsAll + calMulA);
                        UpdateWinResultUI(i, calMul, calMulA);
                    }
                    else {
                        // Channel 123 with fewer than two of its faces settles as a loss inside
                        // its own branch, because the outer final else is not reached for this id.
                        wrongChips += channelBoard[i].pChips;
                        UpdateLoseResultUI (i);
					}
				} else if (channelBoard [i].id == 36 && countD3 >= 1 && countD6 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 24 && countD2 >= 1 && countD4 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 35 && countD3 >= 1 && countD5 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 41 && countD4 >= 1 && countD1 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 456) {
					if (countD4 >= 1 && countD5 >= 1 && countD6 >= 1) {
						channelBoard [i].isCorrect = true;
						int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
						winChips += (channelBoard [i].pChips + calMul);
						int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
						winChipsAll += (channelBoard [i].pChipsAll + calMulA);
						UpdateWinResultUI (i, calMul, calMulA);
					} else if (countD4 >= 1 && countD5 >= 1) {
						channelBoard [i].isCorrect = true;
						int calMul = channelBoard [i].pChips * (channelBoard [i].xMultiply - cutTos3Out2);
						winChips += (channelBoard [i].pChips + calMul);
						int calMulA = channelBoard [i].pChipsAll * (channelBoard [i].xMultiply - cutTos3Out2);
						winChipsAll += (channelBoard [i].pChipsAll + calMulA);
						UpdateWinResultUI (i, calMul, calMulA);
					} else if (countD4 >= 1 && countD6 >= 1) {
						channelBoard [i].isCorrect = true;
						int calMul = channelBoard [i].pChips * (channelBoard [i].xMultiply - cutTos3Out2);
						winChips += (channelBoard [i].pChips + calMul);
						int calMulA = channelBoard [i].pChipsAll * (channelBoard [i].xMultiply - cutTos3Out2);
						winChipsAll += (channelBoard [i].pChipsAll + calMulA);
						UpdateWinResultUI (i, calMul, calMulA);
					} else if (countD5 >= 1 && countD6 >= 1) {
						channelBoard [i].isCorrect = true;
						int calMul = channelBoard [i].pChips * (channelBoard [i].xMultiply - cutTos3Out2);
						winChips += (channelBoard [i].pChips + calMul);
						int calMulA = channelBoard [i].pChipsAll * (channelBoard [i].xMultiply - cutTos3Out2);
						winChipsAll += (channelBoard [i].pChipsAll + calMulA);
						UpdateWinResultUI (i, calMul, calMulA);
					} else {
						wrongChips += channelBoard [i].pChips;
						UpdateLoseResultUI (i);
					}
				} else if (channelBoard [i].id == 12 && countD1 >= 1 && countD2 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 10 && countD1 >= 1 && sumPoints <= maxLowPoint) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 20 && countD2 >= 1 && sumPoints <= maxLowPoint) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 23 && countD2 >= 1 && countD3 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 31 && countD3 >= 1 && countD1 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 30 && countD3 >= 1 && sumPoints <= maxLowPoint) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 34 && countD3 >= 1 && countD4 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 39 && countD3 >= 1 && sumPoints >= minHighPoint) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 40 && countD4 >= 1 && sumPoints <= maxLowPoint) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 49 && countD4 >= 1 && sumPoints >= minHighPoint) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 45 && countD4 >= 1 && countD5 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 46 && countD4 >= 1 && countD6 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 59 && countD5 >= 1 && sumPoints >= minHighPoint) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 56 && countD5 >= 1 && countD6 >= 1) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else if (channelBoard [i].id == 69 && countD6 >= 1 && sumPoints >= minHighPoint) {
					channelBoard [i].isCorrect = true;
					int calMul = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips += (channelBoard [i].pChips + calMul);
					int calMulA = channelBoard [i].pChipsAll * channelBoard [i].xMultiply;
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					UpdateWinResultUI (i, calMul, calMulA);
				} else {
					wrongChips += channelBoard [i].pChips;
					UpdateLoseResultUI (i);
				}
			}
		}

		// Losing stakes are part of allPayChips, so an all-losing round gives a profit equal to
		// minus the total stake.
		profitChips = winChips - allPayChips;
		profitChipsAll = winChipsAll - allPayChipsAll;
	}

	/// <summary>
	/// Shrug mode codes
	/// </summary>
	public void CalculateResultShrugMode(int[] vals) {
		// Emptied first so that winners from an earlier round cannot match the lookups below.
		channelBoardCorrectList.Clear ();
		CountDiceResult (vals);
		CountPointResult (vals);
		CheckResultCallText ();
		CheckResultSprite ();

		if (sumPoints <= DataManager.maxLowPoints) {
			resultText = DataManager.textLow;
		} else if (sumPoints >= DataManager.minHighPoints) {
			resultText = DataManager.textHigh;
		} else if (sumPoints == hiloPoint) {
			resultText = DataManager.textHilo;
		}

		allPayChips = 0;
		profitChips = 0;
		winChips = 0;
		correctChips = 0;
		wrongChips = 0;

		winChipsAll = 0;
		allPayChipsAll = 0;
		profitChipsAll = 0;

		int channel_board_length = channelBoard.Length;
		for (int i = 0; i < channel_board_length; i++) {
			// isCorrect is set for every winning channel, even one with no stake. The labels
			// change only when pChipsAll is above zero.
			bool isCorrect = CalculateChannelResult (channelBoard [i]);
			if (isCorrect) {
				channelBoard [i].isCorrect = true;
				if (channelBoard [i].pChipsAll > 0) {
					allPayChips += channelBoard [i].pChips;
					allPayChipsAll += channelBoard [i].pChipsAll;
					int calMulA = CalculateChannelProfit (channelBoard [i], channelBoard [i].pChipsAll);
					winChipsAll += (channelBoard [i].pChipsAll + calMulA);
					// calMul stays 0 when the local stake is zero, so the winning label then shows
					// "+0".
					int calMul = 0;
					if (channelBoard [i].pChips > 0) {
						calMul = CalculateChannelProfit (channelBoard [i], channelBoard [i].pChips);
						winChips += (channelBoard [i].pChips + calMul);
					}
					UpdateWinResultUI (i, calMul, calMulA);
				}
                // Winners are listed whether or not they were staked, so shrug and catch moves
                // onto any winning channel can still be found.
                channelBoardCorrectList.Add (channelBoard [i]);
			} else {
				if (channelBoard [i].pChipsAll > 0) {
					allPayChips += channelBoard [i].pChips;
					allPayChipsAll += channelBoard [i].pChipsAll;
					UpdateLoseResultUI (i);
				}
			}
		}

		// Local player id, this player's own pays, and the board's shrug and catch moves, all read
		// from GameManagerMP.
		long playerId = GameManagerMP.instance.GetLocalPlayerId ();
		List<PlayerPayChip> myPayList = GameManagerMP.instance.GetMyPayChip ();
		List<ChannelShrug> shrugList = GameManagerMP.instance.GetShrugList ();
		List<ChannelShrug> catchList = GameManagerMP.instance.GetCatchList ();
		// The recomputation runs only when at least one move exists. Otherwise the plain totals
		// from the loop above stand.
		if (catchList.Count > 0 || shrugList.Count > 0) {
			ObscuredInt exactWinChips = 0;
			ObscuredInt payChip = 0;

			int myPayCount = myPayList.Count;
			// payChip adds up every own pay. A pay on a winning channel adds its stake plus
			// profit, so 100 on a winner at xMultiply 1 adds 200, while a pay on a loser adds
			// nothing.
			for (int i = 0; i < myPayCount; i++) {
				payChip += myPayList [i].chips;
				// The lambda reads the copy _i rather than the loop variable i.
				ObscuredInt _i = i;
				ChannelBoard cBoard = channelBoardCorrectList.Find (c => c.id == myPayList [_i].cid);
				if (cBoard != null) {
					exactWinChips += (myPayList [i].chips + CalculateChannelProfit (cBoard, myPayList [i].chips));
				}
			}

			int shrugCount = shrugList.Count;
			// For moves made by this player, the profit the amount would earn on the source
			// channel is removed if that channel won, and the destination's profit is added if it
			// won. Moving 100 from a winner at xMultiply 1 to a loser therefore subtracts 100.
			for (int i = 0; i < shrugCount; i++) {
				if (shrugList [i].playerIdShrug == playerId) {
					ObscuredInt _i = i;
					ChannelBoard cBoardShfFrom = channelBoardCorrectList.Find (c => c.id == shrugList [_i].channelIdFrom);
					ChannelBoard cBoardShfTo = channelBoardCorrectList.Find (c => c.id == shrugList [_i].channelIdTo);
					if (cBoardShfFrom != null) {
						exactWinChips -= CalculateChannelProfit (cBoardShfFrom, shrugList [i].amount);
					}
					if (cBoardShfTo != null) {
						exactWinChips += CalculateChannelProfit (cBoardShfTo, shrugList [i].amount);
					}
				}
			}

			int catchCount = catchList.Count;
			for (int i = 0; i < catchCount; i++) {
				// For catches made by this player, the source channel's profit on the amount is
				// removed if that channel won. Otherwise the amount itself is added.
				if (catchList [i].playerIdShrug == playerId) {
					ObscuredInt _i = i;
					ChannelBoard cBoardCatch = channelBoardCorrectList.Find (c => c.id == catchList [_i].channelIdFrom);
					if (cBoardCatch != null) {
						exactWinChips -= CalculateChannelProfit (cBoardCatch, catchList [i].amount);
					}
					else{
						exactWinChips += catchList [i].amount;
					}
				}
			}

			// winChips and profitChips are replaced by the rebuilt values. profitChipsAll keeps
			// the zero set at the start of this method on this path.
			profitChips = exactWinChips - payChip;
			winChips = exactWinChips;
		} else {
			profitChips = winChips - allPayChips;
			profitChipsAll = winChipsAll - allPayChipsAll;
		}
	}

	/// <summary>
	/// Decides whether a channel wins from the current counts and sum. The id ranges split the
	/// tests into four switches (11 and below, above 51, 32 to 51, and 12 to 31). An id missing
	/// from its range's cases returns false.
	/// </summary>
	private bool CalculateChannelResult(ChannelBoard cBoard) {
		bool isCorrect = false;
		if (cBoard.id <= 11) {
			switch (cBoard.id) {
			case 0:
				if (sumPoints <= maxLowPoint) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 9:
				if (sumPoints >= minHighPoint) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 11:
				if (sumPoints == hiloPoint) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 1:
				if (countD1 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 2:
				if (countD2 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 3:
				if (countD3 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 4:
				if (countD4 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 5:
				if (countD5 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 6:
				if (countD6 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 10:
				if (countD1 >= 1 && sumPoints <= maxLowPoint) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			}
		} else if (cBoard.id > 51) {
			switch (cBoard.id) {
			case 59:
				if (countD5 >= 1 && sumPoints >= minHighPoint) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 69:
				if (countD6 >= 1 && sumPoints >= minHighPoint) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			// Channel 123 wins whenever at least two of faces 1, 2 and 3 appear. The separate
			// branches give the same answer here and differ only in CalculateChannelProfit.
			case 123:
				if (countD1 >= 1 && countD2 >= 1 && countD3 >= 1) {
					isCorrect = true;
				} else if (countD1 >= 1 && countD2 >= 1) {
					isCorrect = true;
				} else if (countD1 >= 1 && countD3 >= 1) {
					isCorrect = true;
				} else if (countD2 >= 1 && countD3 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			// Channel 456 wins whenever at least two of faces 4, 5 and 6 appear.
			case 456:
				if (countD4 >= 1 && countD5 >= 1 && countD6 >= 1) {
					isCorrect = true;
				} else if (countD4 >= 1 && countD5 >= 1) {
					isCorrect = true;
				} else if (countD4 >= 1 && countD6 >= 1) {
					isCorrect = true;
				} else if (countD5 >= 1 && countD6 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 52:
				if (countD5 >= 1 && countD2 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 56:
				if (countD5 >= 1 && countD6 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 60:
				if (countD6 >= 1 && sumPoints <= maxLowPoint) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 61:
				if (countD6 >= 1 && countD1 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 62:
				if (countD6 >= 1 && countD2 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			}
		} else if (cBoard.id > 31) {
			switch (cBoard.id) {
			case 49:
				if (countD4 >= 1 && sumPoints >= minHighPoint) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 34:
				if (countD3 >= 1 && countD4 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 45:
				if (countD4 >= 1 && countD5 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 50:
				if (countD5 >= 1 && sumPoints <= maxLowPoint) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 36:
				if (countD3 >= 1 && countD6 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 35:
				if (countD3 >= 1 && countD5 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 39:
				if (countD3 >= 1 && sumPoints >= minHighPoint) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 40:
				if (countD4 >= 1 && sumPoints <= maxLowPoint) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 41:
				if (countD4 >= 1 && countD1 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 46:
				if (countD4 >= 1 && countD6 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			}
		} else {
			switch (cBoard.id) {
			case 30:
				if (countD3 >= 1 && sumPoints <= maxLowPoint) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 12:
				if (countD1 >= 1 && countD2 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 20:
				if (countD2 >= 1 && sumPoints <= maxLowPoint) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 15:
				if (countD1 >= 1 && countD5 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 16:
				if (countD1 >= 1 && countD6 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 23:
				if (countD2 >= 1 && countD3 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 24:
				if (countD2 >= 1 && countD4 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 25:
				if (countD2 >= 1 && countD5 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			case 31:
				if (countD3 >= 1 && countD1 >= 1) {
					isCorrect = true;
				} else {
					isCorrect = false;
				}
				break;
			}
		}
		return isCorrect;
	}

	/// <summary>
	/// Profit, without the stake, that amount earns on a channel, assuming the channel won. Ids 1–6
	/// scale by their face count, 123 and 456 use the tiered multiplier, and every other id above 6
	/// and below 101 pays amount times xMultiply.
	/// </summary>
	private int CalculateChannelProfit(ChannelBoard cBoard, int amount) {
		int profit = 0;
		// Ids below 7 that are not 0–6 (negative ids) match no case and return 0.
		if (cBoard.id < 7) {
			switch (cBoard.id) {
			case 0:
				profit += amount * cBoard.xMultiply;
				break;
			case 1:
				profit += amount * cBoard.xMultiply * countD1;
				break;
			case 2:
				profit += amount * cBoard.xMultiply * countD2;
				break;
			case 3:
				profit += amount * cBoard.xMultiply * countD3;
				break;
			case 4:
				profit += amount * cBoard.xMultiply * countD4;
				break;
			case 5:
				profit += amount * cBoard.xMultiply * countD5;
				break;
			case 6:
				profit += amount * cBoard.xMultiply * countD6;
				break;
			}
		} else if (cBoard.id > 100) {
			// When fewer than two of the three faces appear, none of the tiers match and the
			// result is 0. Ids above 100 other than 123 and 456 also return 0.
			switch (cBoard.id) {
			case 123:
				if (countD1 >= 1 && countD2 >= 1 && countD3 >= 1) {
					profit += amount * cBoard.xMultiply;
				} else if (countD1 >= 1 && countD2 >= 1) {
					profit += amount * (cBoard.xMultiply - cutTos3Out2);
				} else if (countD1 >= 1 && countD3 >= 1) {
					profit += amount * (cBoard.xMultiply - cutTos3Out2);
				} else if (countD2 >= 1 && countD3 >= 1) {
					profit += amount * (cBoard.xMultiply - cutTos3Out2);
				}
				break;
			case 456:
				if (countD4 >= 1 && countD5 >= 1 && countD6 >= 1) {
					profit += amount * cBoard.xMultiply;
				} else if (countD4 >= 1 && countD5 >= 1) {
					profit += amount * (cBoard.xMultiply - cutTos3Out2);
				} else if (countD4 >= 1 && countD6 >= 1) {
					profit += amount * (cBoard.xMultiply - cutTos3Out2);
				} else if (countD5 >= 1 && countD6 >= 1) {
					profit += amount * (cBoard.xMultiply - cutTos3Out2);
				}
				break;
			}
		} else {
			profit += amount * cBoard.xMultiply;
		}
		return profit;
	}
	/// <summary>
	/// end shrug mode codes
	/// </summary>

	public void WinChipEffect(Vector2 pos, int sid){
        GameObject seatGO = GameObject.FindGameObjectWithTag(pSlotTags[sid]);
        if (seatGO != null){
            GameObject cmGO = Instantiate(ChipMoveGO);
            cmGO.transform.position = pos;
            Vector2 target = seatGO.transform.position;
            Sprite SpriteObj = channelBoard[0].imageChips.GetComponent<SpriteRenderer>().sprite;
            cmGO.GetComponent<ChipMove>().SetImageAndDirection(SpriteObj, target);
        }
    }

	/// <summary>
	/// Adds to a channel's multiplayer stake and shows the channel's board object when the stake
	/// was zero or less. The animation from seat sid plays only when isNewPay is true.
	/// </summary>
	public void AddChipsToChannelMP (int cId, int amount, int sid, bool isNewPay) {
		int indexCId = findChannelIndexById (cId);
		ObscuredInt peChips = channelBoard [indexCId].pChipsAll;
		if (isNewPay) {
			PayChipEffect (cId, amount, sid);
		}
		if (peChips <= 0) {
			peChips = channelBoard [indexCId].pChipsAll += amount;

			channelBoard [indexCId].channelObj.SetActive (true);
			channelBoard [indexCId].textChipsAll.text = GetBoardStringFormat (peChips);
		} else {
			peChips = channelBoard [indexCId].pChipsAll += amount;
			channelBoard [indexCId].textChipsAll.text = GetBoardStringFormat (peChips);
		}
	}

	/// <summary>
	/// Takes chips off the multiplayer stake and hides the channel object once the stake reaches
	/// zero or less. As with the local version, the stake can go below zero.
	/// </summary>
	public void RemoveChipsFromChannelMP (int cid, int chips) {
		int indexCId = findChannelIndexById (cid);
		ObscuredInt peChips = channelBoard [indexCId].pChipsAll;
		if (peChips > 0) {
			peChips = channelBoard [indexCId].pChipsAll -= chips;
			channelBoard [indexCId].textChipsAll.text = GetBoardStringFormat (peChips);
			if (peChips <= 0) {
				channelBoard [indexCId].channelObj.SetActive (false);
			}
		} else {
			channelBoard [indexCId].channelObj.SetActive (false);
		}
	}

    /// <summary>
    /// Picks one call text from a priority chain, and the first match wins. A sum of exactly 11
    /// gives "blank" before any face test. For example, dice 1, 2, 3 (sum 6) give index 10, and
    /// dice 3, 4, 5 give index 0.
    /// </summary>
    public void CheckResultCallText () {
        resultCallText = "blank";
        if (sumPoints == hiloPoint)
        {
            resultCallText = "blank";
        }
        else
        if (countD1 >= 1 && countD2 >= 1 && countD3 >= 1)
        {
            resultCallText = resultCallTextList[10];
        }
        else if (countD3 >= 1 && countD4 >= 1 && countD5 >= 1)
        {
            resultCallText = resultCallTextList[0];
        }
        else if (countD4 >= 1 && countD5 >= 1 && countD6 >= 1)
        {
            resultCallText = resultCallTextList[1];
        }
        else if (countD6 >= 1 && countD5 >= 1 && countD3 >= 1)
        {
            resultCallText = resultCallTextList[6];
        }
        else if (countD6 >= 1 && countD5 >= 1 && countD2 >= 1)
        {
            resultCallText = resultCallTextList[7];
        }
        else if ((countD1 >= 1 && sumPoints <= maxLowPoint) || (countD4 >= 1 && sumPoints <= maxLowPoint))
        {
            resultCallText = resultCallTextList[8];
        }
        else if (countD3 >= 1 && countD1 >= 1 || countD2 >= 1 && countD3 >= 1 || countD3 >= 1 && sumPoints <= maxLowPoint)
        {
            resultCallText = resultCallTextList[3];
        }
        else if ((countD4 >= 1 && countD6 >= 1) || (countD5 >= 1 && countD6 >= 1) || (countD6 >= 1 && sumPoints >= minHighPoint) || (countD4 >= 1 && sumPoints >= minHighPoint))
        {
            resultCallText = resultCallTextList[2];
        }
    }

    /// <summary>
    /// Builds 23 pass flags, one per result block, and shows the block of each flag that failed. It
    /// only ever shows blocks, so ClearChipsFromChannel must hide them between rounds. A
    /// spResultBlackBlocks array longer than 23 would index past checkResult and throw.
    /// </summary>
    public void CheckResultSprite()
    {
        int len = spResultBlackBlocks.Length;
        bool[] checkResult = new bool[23];
        if (countD1 >= 1 && countD5 >= 1)
        { checkResult[0] = true; } else { checkResult[0] = false; }
        if (countD1 >= 1 && countD6 >= 1)
        { checkResult[1] = true; } else { checkResult[1] = false; }
        if (countD2 >= 1 && countD5 >= 1)
        { checkResult[2] = true; } else { checkResult[2] = false; }
        // Flag 3 is true whenever any two of faces 1, 2 and 3 appear, which makes the three-face
        // test redundant. It matches the rule for channel 123.
        if ((countD1 >= 1 && countD2 >= 1 && countD3 >= 1) || (countD1 >= 1 && countD2 >= 1) || (countD2 >= 1 && countD3 >= 1) || (countD1 >= 1 && countD3 >= 1))
        { checkResult[3] = true; } else { checkResult[3] = false; }
        if (countD5 >= 1 && sumPoints <= maxLowPoint)
        { checkResult[4] = true; } else { checkResult[4] = false; }
        if (countD1 >= 1)
        { checkResult[5] = true; } else { checkResult[5] = false; }
        if (countD2 >= 1)
        { checkResult[6] = true; } else { checkResult[6] = false; }
        if (countD3 >= 1 && countD6 >= 1)
        { checkResult[7] = true; } else { checkResult[7] = false; }
        if (sumPoints == hiloPoint)
        { checkResult[8] = true; } else { checkResult[8] = false; }
        if (sumPoints <= maxLowPoint)
        { checkResult[9] = true; } else { checkResult[9] = false; }
        if (countD3 >= 1)
        { checkResult[10] = true; } else { checkResult[10] = false; }
        if (countD2 >= 1 && countD4 >= 1)
        { checkResult[11] = true; } else { checkResult[11] = false; }
        if (sumPoints >= minHighPoint)
        { checkResult[12] = true; } else { checkResult[12] = false; }
        if (countD4 >= 1)
        { checkResult[13] = true; } else { checkResult[13] = false; }
        if (countD3 >= 1 && countD5 >= 1)
        { checkResult[14] = true; } else { checkResult[14] = false; }
        if (countD6 >= 1 && sumPoints <= maxLowPoint)
        { checkResult[15] = true; } else { checkResult[15] = false; }
        if (countD6 >= 1)
        { checkResult[16] = true; } else { checkResult[16] = false; }
        if (countD5 >= 1)
        { checkResult[17] = true; } else { checkResult[17] = false; }
        if (countD4 >= 1 && countD1 >= 1)
        { checkResult[18] = true; } else { checkResult[18] = false; }
        if (countD6 >= 1 && countD2 >= 1)
        { checkResult[19] = true; } else { checkResult[19] = false; }
        if (countD6 >= 1 && countD1 >= 1)
        { checkResult[20] = true; } else { checkResult[20] = false; }
        if (countD5 >= 1 && countD2 >= 1)
        { checkResult[21] = true; } else { checkResult[21] = false; }
        // Flag 22 matches the rule for channel 456: any two of faces 4, 5 and 6.
        if ((countD4 >= 1 && countD5 >= 1 && countD6 >= 1) || (countD4 >= 1 && countD5 >= 1) || (countD5 >= 1 && countD6 >= 1) || (countD4 >= 1 && countD6 >= 1))
        { checkResult[22] = true; } else { checkResult[22] = false; }

        for (int i = 0; i < len; i++) {
            if (!checkResult[i]) {
                spResultBlackBlocks[i].SetActive(true);
            }
        }
    }

	/// <summary>
	/// World position of a channel's chip image, used as the start or end of chip animations.
	/// </summary>
	public Vector2 GetChannelBoardPosition(int cid){
		int itemIndex = findChannelIndexById (cid);
		return channelBoard [itemIndex].imageChips.transform.position;
	}

	/// <summary>
	/// Animates chips from seat slotId to channel cid. The sprite comes from the highest myChips
	/// entry whose value the amount reaches, checked from index 3 down. If those values were 10, 50
	/// and 100, an amount of 75 would use myChips[2]. myChips needs at least four entries.
	/// </summary>
	public void PayChipEffect (int cid, int chips, int slotId) {
		Sprite SpriteObj = GameManagerMP.instance.myChips[0].imageEffect;

		if (chips >= GameManagerMP.instance.myChips[3].value) {
			SpriteObj = GameManagerMP.instance.myChips[3].imageEffect;
		} else if (chips >= GameManagerMP.instance.myChips[2].value) {
			SpriteObj = GameManagerMP.instance.myChips[2].imageEffect;
        } else if (chips >= GameManagerMP.instance.myChips[1].value) {
			SpriteObj = GameManagerMP.instance.myChips[1].imageEffect;
		}

		GameObject seatGO = GameObject.FindGameObjectWithTag(pSlotTags[slotId]);
		if (seatGO != null) {
			GameObject cmGO = Instantiate (ChipMoveGO);
			cmGO.transform.position = seatGO.transform.position;
			Vector2 target = GetChannelBoardPosition (cid);
			cmGO.GetComponent<ChipMove> ().SetImageAndDirection (SpriteObj, target);
		} 
	}

	/// <summary>
	/// Plays one of three move animations. With isMovehand, a hand flies from the seat to the
	/// source channel. With isShrug, chips fly from the source channel to the destination channel.
	/// Otherwise chips fly from the source channel back to the seat. isMovehand is checked before
	/// isShrug.
	/// </summary>
	public void PayChipShrugEffect (int cidFrom, int cidTo, int chips, int slotId, bool isMovehand, bool isShrug) {
		Sprite SpriteObj = GameManagerMP.instance.myChips[0].imageEffect;

		if (chips >= GameManagerMP.instance.myChips[3].value) {
			SpriteObj = GameManagerMP.instance.myChips[3].imageEffect;
		} else if (chips >= GameManagerMP.instance.myChips[2].value) {
			SpriteObj = GameManagerMP.instance.myChips[2].imageEffect;
		} else if (chips >= GameManagerMP.instance.myChips[1].value) {
			SpriteObj = GameManagerMP.instance.myChips[1].imageEffect;
		}

		GameObject seatGO = GameObject.FindGameObjectWithTag(pSlotTags[slotId]);
		if (seatGO != null) {
			GameObject cmGO = Instantiate (ChipMoveGO);
			// Placeholder that each branch below overwrites before the animation starts.
			Vector2 target = new Vector2 (0f, 0f);
			if (isMovehand) {
				// The hand sprite and its tilt depend on the seat tag. Seat PS0 has no case, so it
				// keeps the chip sprite and gets no rotation.
				switch (pSlotTags [slotId]) {
				case "PS1":
				case "PS2":
				case "PS3":
					SpriteObj = spHands [0];
					cmGO.transform.Rotate (0f, 0f, 30f);
					break;
				case "PS4":
					SpriteObj = spHands [0];
					cmGO.transform.Rotate (0f, 0f, 48f);
					break;
				case "PS5":
					SpriteObj = spHands [1];
					cmGO.transform.Rotate (0f, 0f, -48f);
					break;
				case "PS6":
				case "PS7":
					SpriteObj = spHands [1];
					cmGO.transform.Rotate (0f, 0f, -30f);
					break;
				case "PS8":
					SpriteObj = spHands [1];
					cmGO.transform.Rotate (0f, 0f, -18f);
					break;
				}
				cmGO.transform.position = seatGO.transform.position;
				target = GetChannelBoardPosition (cidFrom);
			} else if (isShrug) {
				cmGO.transform.position = GetChannelBoardPosition (cidFrom);
				target = GetChannelBoardPosition (cidTo);
			} else {
				cmGO.transform.position = GetChannelBoardPosition (cidFrom);
				target = seatGO.transform.position;
			}
			cmGO.GetComponent<ChipMove> ().SetImageAndDirection (SpriteObj, target);
		}
	}

	/// <summary>
	/// Winning channels show their profit, not their returned total, in green. profit is calMul
	/// from the settlement, which is 0 for an unstaked local side.
	/// </summary>
	private void UpdateWinResultUI(int index, int profit, int profitAll) {
		channelBoard [index].textChips.text = "+" + GetBoardStringFormat(profit);
		channelBoard [index].textChips.color = Color.green;

		channelBoard [index].textChipsAll.text = "+" + GetBoardStringFormat(profitAll);
		channelBoard [index].textChipsAll.color = Color.green;
	}

	/// <summary>
	/// Losing channels show each stake with a "-" in red. It reads the stakes directly, so it must
	/// run before ClearChipsFromChannel sets them to zero.
	/// </summary>
	private void UpdateLoseResultUI(int index) {
        channelBoard[index].textChips.color = Color.red;
        channelBoard [index].textChips.text = "-" + GetBoardStringFormat(channelBoard[index].pChips);
		channelBoard [index].textChipsAll.color = Color.red;
		channelBoard [index].textChipsAll.text = "-" + GetBoardStringFormat(channelBoard[index].pChipsAll);
	}
}
