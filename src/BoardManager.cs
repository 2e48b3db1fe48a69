/*
 * Settles a dice betting board in Unity. Each ChannelBoard entry holds a scene object, a chip
 * label and a stake, and AddChipsToChannel and RemoveChipsFromChannel show or hide that object as
 * chips change. CalculateResult takes the rolled values and tallies how many of each face appear
 * and their sum. It then picks a call text, covers the result blocks whose condition failed, and
 * walks every staked channel to mark it won or lost and total the payout. The face counts and the
 * sum are instance state written by CountDiceResult and CountPointResult, so the check methods
 * give correct answers only after those two have run. ClearChipsFromChannel resets stakes, labels,
 * colours and result blocks for the next round.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


using UnityEngine.SceneManagement;


public class BoardManager : MonoBehaviour {

	/// <summary>
	/// Label text written back into every channel when the board is cleared.
	/// </summary>
	public string defChannelChip = "BChips";

	/// <summary>
	/// Serializable so the channelBoard array can be filled in the Unity inspector.
	/// </summary>
	[System.Serializable]
	public class ChannelBoard
	{
		/// <summary>
		/// Matched by findChannelIndexById and findChannelById, and by the rule chain in
		/// CalculateResult to pick which win condition applies to this channel.
		/// </summary>
		public int id;
		public GameObject channelObj;
		public GameObject imageChips;
		public TextMesh textChips;
		/// <summary>
		/// Stake currently on the channel. A value of zero or less means no bet, and
		/// CalculateResult skips the channel.
		/// </summary>
		public int pChips;
		/// <summary>
		/// Payout multiplier. A win returns the stake plus pChips times xMultiply, times the face
		/// count for single-face channels.
		/// </summary>
		public int xMultiply;
		/// <summary>
		/// Set to true by CalculateResult on a win and reset to false by ClearChipsFromChannel.
		/// </summary>
		public bool isCorrect;

		/// <summary>
		/// A new channel starts with no chips and not won.
		/// </summary>
		public ChannelBoard(int channelId,GameObject obj, GameObject img, TextMesh txt, int multiply)
		{
			id = channelId;
			channelObj = obj;
			imageChips = img;
			textChips = txt;
			pChips = 0;
			xMultiply = multiply;
			isCorrect = false;
		}


	}
	public ChannelBoard[] channelBoard;

    /// <summary>
    /// These limits are copied from DataManager when the component is created. The channel rules
    /// use these copies, while the resultText branch in CalculateResult reads DataManager directly.
    /// </summary>
    private int maxLowPoint = DataManager.maxLowPoints;
    private int minHighPoint = DataManager.minHighPoints;
    /// <summary>
    /// A sum equal to this value wins channel id 11, sets flag 8 in CheckResultSprite and leaves
    /// the call text at "blank".
    /// </summary>
    private int hiloPoint = 11;
    /// <summary>
    /// Subtracted from xMultiply when channel 123 or 456 matches only two of its three faces.
    /// </summary>
    private int cutTos3Out2 = DataManager.cutTos3Out2;



    /// <summary>
    /// Hides every channel object, so no stake markers are visible at the start.
    /// </summary>
    private void Initialise()
	{
		for (int i = 0; i < channelBoard.Length; i++)
		{
			channelBoard[i].channelObj.SetActive(false);
		}
    }
    public MyDice[] allDice;

    /// <summary>
    /// Array.FindIndex returns -1 when no channel has the id. Callers that index with the result
    /// then throw.
    /// </summary>
    public int findChannelIndexById(int id)
	{
		return Array.FindIndex(channelBoard, c => c.id == id);
	}

	/// <summary>
	/// Returns null when no channel has the id.
	/// </summary>
	public ChannelBoard findChannelById(int id)
	{
		return Array.Find(channelBoard, c => c.id == id);
	}

	private void BoardSetup()
	{

	}

	/// <summary>
	/// BoardSetup has no body, so the visible effect of this call is that Initialise hides every
	/// channel.
	/// </summary>
	public void SetupScene()
	{
		BoardSetup();
		Initialise();
	}

	/// <summary>
	/// Adds chips to the channel with this id and refreshes its label in K/M form. For example,
	/// 9000 plus 2000 gives 11000, shown as "11K".
	/// </summary>
	public void AddChipsToChannel(int cId, int amount)
	{
		int index = findChannelIndexById(cId);
		int initChips = channelBoard[index].pChips;


		// The first chips on an empty channel also make its object visible. Both branches add the
		// amount and rewrite the label.
		if(initChips <= 0)
		{
			initChips = channelBoard[index].pChips += amount;
			channelBoard[index].channelObj.SetActive(true);
			channelBoard[index].textChips.text = GetBoardStringFormat(initChips);
		}
		else
		{
			initChips = channelBoard[index].pChips += amount;
			channelBoard[index].textChips.text = GetBoardStringFormat(initChips);
		}
	}

	/// <summary>
	/// Must run between rounds, because CalculateResult overwrites each label with a +/- amount,
	/// recolours it and sets isCorrect.
	/// </summary>
	public void ClearChipsFromChannel()
	{
		int count = channelBoard.Length;

		for (int i = 0; i < count; i++)
		{
			channelBoard[i].channelObj.SetActive(false);
			channelBoard[i].pChips = 0;
			channelBoard[i].textChips.text = defChannelChip;
			channelBoard[i].isCorrect = false;
			channelBoard[i].textChips.color = Color.black;
		}


		// CheckResultSprite only ever activates blocks, so hiding them here is what uncovers them
		// for the next round.
		int blockCount = spResultBlackBlocks.Length;
		for (int i = 0; i < blockCount; i++)
		{
			spResultBlackBlocks[i].SetActive(false);
		}
	}

	/// <summary>
	/// Takes chips off a channel and hides it once the stake reaches zero or below. If chips
	/// exceeds the stake, pChips goes negative and the channel is still hidden.
	/// </summary>
	public void RemoveChipsFromChannel(int cid, int chips)
	{
		int index = findChannelIndexById(cid);
		int initChips = channelBoard[index].pChips;
		if(initChips > 0)
		{
			initChips = channelBoard[index].pChips -= chips;
			// Writes the plain number here, not the K/M form used by AddChipsToChannel.
			channelBoard[index].textChips.text = initChips.ToString();

			if(initChips <= 0)
			{
				channelBoard[index].channelObj.SetActive(false);
			}
		}
		else
		{
			channelBoard[index].channelObj.SetActive(false);
		}
	}

	/// <summary>
	/// Shortens large amounts for the board labels. 2500000 becomes 2.5 plus "M", giving "2.5M".
	/// 15000 becomes "15K". Values under 10000, such as 9999, are shown as they are.
	/// </summary>
	string GetBoardStringFormat(int val)
	{
		string setStr = "";
		float convertVal = val;
		float formatChips = 0;

		if(val >= 1000000)
		{
			formatChips = convertVal / 1000000.0f;
			setStr = formatChips.ToString() + "M";
		}
		else if(val >= 10000)
		{
			formatChips = convertVal / 1000;
			setStr = formatChips.ToString()+ "K";
		}
		else {
			setStr = val.ToString();
		}

		return setStr;
	}

	/// <summary>
	/// Per-face tallies from the last CountDiceResult. Each settlement and check method reads them.
	/// </summary>
	int countD1 = 0;
	int countD2 = 0;
	int countD3 = 0;
	int countD4 = 0;
	int countD5 = 0;
	int countD6 = 0;
	/// <summary>
	/// Total of the last rolled values, written by CountPointResult.
	/// </summary>
	int sumPoints = 0;
	/// <summary>
	/// Total staked across all channels with chips in the last settlement.
	/// </summary>
	public int allPayChips;
	/// <summary>
	/// Sum of stake-back plus winnings over every winning channel.
	/// </summary>
	public int winChips;
	/// <summary>
	/// winChips minus allPayChips. It is negative when the losses outweigh the wins.
	/// </summary>
	public int profitChips;
	public int correctChips = 0;
	/// <summary>
	/// Sum of the stakes on channels that lost.
	/// </summary>
	public int wrongChips = 0;
	public string resultText;
	/// <summary>
	/// Indexed at positions 0, 1, 2, 3, 6, 7, 8 and 10 by CheckResultCallText, so it needs at least
	/// 11 entries.
	/// </summary>
	public string[] resultCallTextList;
	public string resultCallText;

	/// <summary>
	/// Block i pairs with flag i in CheckResultSprite. An active block marks a condition that did
	/// not occur.
	/// </summary>
	public GameObject[] spResultBlackBlocks;
	/// <summary>
	/// Resets the six face tallies and recounts them. For {3,3,6}, countD3 becomes 2 and countD6
	/// becomes 1.
	/// </summary>
	public void CountDiceResult(int[] vals)
	{
		countD1 = 0;
		countD2 = 0;
		countD3 = 0;
		countD4 = 0;
		countD5 = 0;
		countD6 = 0;

		// Values outside 1 to 6 match no branch and are ignored.
		int count = vals.Length;
		for (int i = 0; i < count; i++)
		{
			if (vals [i] == 1) 
			{
				countD1++;
			}
			else if (vals [i] == 2) 
			{
				countD2++;
			}
			else if (vals [i] == 3) 
			{
				countD3++;
			}
			else if (vals [i] == 4) 
			{
				countD4++;
			}
			else if (vals [i] == 5) 
			{
				countD5++;
			}
			else if (vals [i] == 6) 
			{
				countD6++;
			}
		}
	}

	/// <summary>
	/// Resets and recomputes sumPoints, so {1,1,4} gives 6.
	/// </summary>
	public void CountPointResult(int[] vals)
	{
		sumPoints = 0;

		int count = vals.Length;
		for (int i = 0; i < count; i++)
		{
			sumPoints += vals [i];
		}
	}

	/// <summary>
	/// The counts and the sum must be computed first, because CheckResultCallText,
	/// CheckResultSprite and the channel loop all read them.
	/// </summary>
	public void CalculateResult(int[] vals)
	{
		CountDiceResult (vals);
		CountPointResult (vals);
		CheckResultCallText ();
		CheckResultSprite ();

		// If the sum falls into none of the three ranges, resultText keeps its value from the
		// previous call.
		if(sumPoints <= DataManager.maxLowPoints)
		{
			resultText = DataManager.textLow;
		} 
		else if(sumPoints >= DataManager.minHighPoints)
		{
			resultText = DataManager.textHigh;
		}
	    else if (sumPoints == hiloPoint)
		{
			resultText = DataManager.textHilo;
		}

		// Settlement totals are reset here, so each call reflects only this roll.
		allPayChips = 0;
		profitChips = 0;
		winChips = 0;
		correctChips = 0;
		wrongChips = 0;

		int chnlCount = channelBoard.Length;
		for (int i = 0; i < chnlCount; i++)
		{
			// Unstaked channels are skipped entirely and add nothing to allPayChips or wrongChips.
			if (channelBoard [i].pChips > 0)
			{
				allPayChips += channelBoard [i].pChips;

				// Each id appears in exactly one branch of this chain. If that branch's condition
				// fails, no later branch matches the id, so the channel falls through to the final
				// else as a loss. Pair and range bets pay pChips times xMultiply once, however
				// many times the faces appear.
				if (channelBoard [i].id == 15 && countD1 >= 1 && countD5 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
					
				}
				else if (channelBoard [i].id == 50 && countD5 >= 1 && sumPoints <= maxLowPoint) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 11 && sumPoints == hiloPoint) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 60 && countD6 >= 1 && sumPoints <= maxLowPoint) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 62 && countD6 >= 1 && countD2 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 16 && countD1 >= 1 && countD6 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}


				else if (channelBoard [i].id == 1 && countD1 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply * countD1;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 0 && sumPoints <= maxLowPoint) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 9 && sumPoints >= minHighPoint) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 6 && countD6 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply * countD6;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 61 && countD6 >= 1 && countD1 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 25 && countD2 >= 1 && countD5 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 2 && countD2 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply * countD2;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 3 && countD3 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply * countD3;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 4 && countD4 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply * countD4;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 5 && countD5 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply * countD5;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 52 && countD5 >= 1 && countD2 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 123)  
				{
					if (countD1 >= 1 && countD2 >= 1 && countD3 >= 1) 
					{
						channelBoard [i].isCorrect = true;
						int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
						winChips = winChips + channelBoard [i].pChips + multiChips;
						channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
						channelBoard [i].textChips.color = Color.green;
					}
					else if (countD1 >= 1 && countD2 >= 1) 
					{
						channelBoard [i].isCorrect = true;
						int multiChips = channelBoard [i].pChips * (channelBoard [i].xMultiply - cutTos3Out2);
						winChips = winChips + channelBoard [i].pChips + multiChips;
						channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
						channelBoard [i].textChips.color = Color.green;
					}
					else if (countD1 >= 1 && countD3 >= 1) 
					{
						channelBoard [i].isCorrect = true;
						int multiChips = channelBoard [i].pChips * (channelBoard [i].xMultiply - cutTos3Out2);
						winChips = winChips + channelBoard [i].pChips + multiChips;
						channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
						channelBoard [i].textChips.color = Color.green;
					}
					else if (countD2 >= 1 && countD3 >= 1) 
					{
						channelBoard [i].isCorrect = true;
						int multiChips = channelBoard [i].pChips * (channelBoard [i].xMultiply - cutTos3Out2);
						winChips = winChips + channelBoard [i].pChips + multiChips;
						channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
						channelBoard [i].textChips.color = Color.green;
					}
					else 
					{
						wrongChips += channelBoard [i].pChips;
						channelBoard [i].textChips.text = "-"+GetBoardStringFormat (channelBoard [i].pChips);
						channelBoard [i].textChips.color = Color.red;
					}
				}
				else if (channelBoard [i].id == 36 && countD3 >= 1 && countD6 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 24 && countD2 >= 1 && countD4 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 35 && countD3 >= 1 && countD5 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 41 && countD4 >= 1 && countD1 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 456)  
				{
					if (countD4 >= 1 && countD5 >= 1 && countD6 >= 1) 
					{
						channelBoard [i].isCorrect = true;
						int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
						winChips = winChips + channelBoard [i].pChips + multiChips;
						channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
						channelBoard [i].textChips.color = Color.green;
					}
					else if (countD4 >= 1 && countD5 >= 1) 
					{
						channelBoard [i].isCorrect = true;
						int multiChips = channelBoard [i].pChips * (channelBoard [i].xMultiply - cutTos3Out2);
						winChips = winChips + channelBoard [i].pChips + multiChips;
						channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
						channelBoard [i].textChips.color = Color.green;
					}
					else if (countD4 >= 1 && countD6 >= 1) 
					{
						channelBoard [i].isCorrect = true;
						int multiChips = channelBoard [i].pChips * (channelBoard [i].xMultiply - cutTos3Out2);
						winChips = winChips + channelBoard [i].pChips + multiChips;
						channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
						channelBoard [i].textChips.color = Color.green;
					}
					else if (countD5 >= 1 && countD6 >= 1) 
					{
						channelBoard [i].isCorrect = true;
						int multiChips = channelBoard [i].pChips * (channelBoard [i].xMultiply - cutTos3Out2);
						winChips = winChips + channelBoard [i].pChips + multiChips;
						channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
						channelBoard [i].textChips.color = Color.green;
					}
					else 
					{
						wrongChips += channelBoard [i].pChips;
						channelBoard [i].textChips.text = "-"+GetBoardStringFormat (channelBoard [i].pChips);
						channelBoard [i].textChips.color = Color.red;
					}
				}
				else if (channelBoard [i].id == 12 && countD1 >= 1 && countD2 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 10 && countD1 >= 1 && sumPoints <= maxLowPoint) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 20 && countD2 >= 1 && sumPoints <= maxLowPoint) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 23 && countD2 >= 1 && countD3 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 31 && countD3 >= 1 && countD1 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 30 && countD3 >= 1 && sumPoints <= maxLowPoint) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 34 && countD3 >= 1 && countD4 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 39 && countD3 >= 1 && sumPoints >= minHighPoint) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 40 && countD4 >= 1 && sumPoints <= maxLowPoint) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 49 && countD4 >= 1 && sumPoints >= minHighPoint) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 45 && countD4 >= 1 && countD5 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 46 && countD4 >= 1 && countD6 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 59 && countD5 >= 1 && sumPoints >= minHighPoint) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 56 && countD5 >= 1 && countD6 >= 1) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}
				else if (channelBoard [i].id == 69 && countD6 >= 1 && sumPoints >= minHighPoint) 
				{
					channelBoard [i].isCorrect = true;
					int multiChips = channelBoard [i].pChips * channelBoard [i].xMultiply;
					winChips = winChips + channelBoard [i].pChips + multiChips;
					channelBoard [i].textChips.text = "+"+GetBoardStringFormat (multiChips);
					channelBoard [i].textChips.color = Color.green;
				}

				else 
				{
					wrongChips += channelBoard [i].pChips;
					channelBoard [i].textChips.color = Color.red;
					channelBoard [i].textChips.text = "-"+GetBoardStringFormat (channelBoard [i].pChips);
				}


			}
		}

		// Because winChips already includes the returned stakes, this is the net gain or loss for
		// the round. For example, 30 won on a 10 stake plus 20 lost elsewhere gives 30 − 30 = 0.
		profitChips = winChips - allPayChips;
	}


    /// <summary>
    /// Picks the first matching call text. It starts at "blank" and stays there when the sum equals
    /// hiloPoint or no rule matches. For {1,2,3}, the first rule matches and index 10 is used.
    /// </summary>
    public void CheckResultCallText()
	{
		resultCallText = "blank";
		if (sumPoints != hiloPoint) 
		{
			if (countD1 >= 1 && countD2 >= 1 && countD3 >= 1) 
			{
				resultCallText = resultCallTextList [10];
			}  
			else if (countD3 >= 1 && countD4 >= 1 && countD5 >= 1) 
			{
				resultCallText = resultCallTextList [0];
			}
			else if (countD4 >= 1 && countD5 >= 1 && countD6 >= 1) 
			{
				resultCallText = resultCallTextList [1];
			} 
			else if (countD6 >= 1 && countD5 >= 1 && countD3 >= 1) 
			{
				resultCallText = resultCallTextList [6];
			}
			else if (countD6 >= 1 && countD5 >= 1 && countD2 >= 1) 
			{
				resultCallText = resultCallTextList [7];
			}
			else if (countD1 >= 1 && sumPoints <= maxLowPoint || countD4 >= 1 && sumPoints <= maxLowPoint)
			{
				resultCallText = resultCallTextList [8];
			}
			else if (countD3 >= 1 && countD1 >= 1 || countD2 >= 1 && countD3 >= 1 || countD3 >= 1 && sumPoints <= maxLowPoint)
			{
				resultCallText = resultCallTextList [3];
			}
			else if (countD4 >= 1 && countD6 >= 1 || countD5 >= 1 && countD6 >= 1 || countD6 >= 1 && sumPoints >= minHighPoint || countD4 >= 1 && sumPoints >= minHighPoint) 
			{
				resultCallText = resultCallTextList [2];
			}
		}
	}

	/// <summary>
	/// Builds one flag per result block from the current counts and sum, then activates the blocks
	/// whose flag is false. It never deactivates a block, so ClearChipsFromChannel must run before
	/// the next roll.
	/// </summary>
	public void CheckResultSprite()
	{
		int count = spResultBlackBlocks.Length;
		// The loop below reads flags by block index, so spResultBlackBlocks can hold at most 23
		// entries without an out-of-range read.
		bool[] boolBlocks = new bool[23];

		if (countD1 >= 1 && countD5 >= 1) 
		{
			boolBlocks [0] = true;
		} else 
		{
			boolBlocks [0] = false;
		}

		if (countD1 >= 1 && countD6 >= 1) 
		{
			boolBlocks [1] = true;
		} else 
		{
			boolBlocks [1] = false;
		}

		if (countD2 >= 1 && countD5 >= 1) 
		{
			boolBlocks [2] = true;
		} else 
		{
			boolBlocks [2] = false;
		}

		// True whenever at least two of faces 1, 2 and 3 appear, matching the paying cases of
		// channel 123.
		if (countD1 >= 1 && countD2 >= 1 && countD3 >= 1 || countD1 >= 1 && countD2 >= 1 || countD2 >= 1 && countD3 >= 1 || countD1 >= 1 && countD3 >= 1) 
		{
			boolBlocks [3] = true;
		} else 
		{
			boolBlocks [3] = false;
		}

		if (countD5 >= 1 && sumPoints <= maxLowPoint) 
		{
			boolBlocks [4] = true;
		} else 
		{
			boolBlocks [4] = false;
		}

		if (countD1 >= 1) 
		{
			boolBlocks [5] = true;
		} else 
		{
			boolBlocks [5] = false;
		}

		if (countD2 >= 1) 
		{
			boolBlocks [6] = true;
		} else 
		{
			boolBlocks [6] = false;
		}

		if (countD3 >= 1 && countD6 >= 1) 
		{
			boolBlocks [7] = true;
		} else 
		{
			boolBlocks [7] = false;
		}

		// Flags 8, 9 and 12 track the sum alone: exactly hiloPoint, low and high. A sum of 11 sets
		// flag 8 only if 11 lies outside both limits.
		if (sumPoints == hiloPoint) 
		{
			boolBlocks [8] = true;
		} else 
		{
			boolBlocks [8] = false;
		}

		if (sumPoints <= maxLowPoint) 
		{
			boolBlocks [9] = true;
		} else 
		{
			boolBlocks [9] = false;
		}

		if (countD3 >= 1) 
		{
			boolBlocks [10] = true;
		} else 
		{
			boolBlocks [10] = false;
		}

		if (countD2 >= 1 && countD4 >= 1) 
		{
			boolBlocks [11] = true;
		} else 
		{
			boolBlocks [11] = false;
		}

		if (sumPoints >= minHighPoint) 
		{
			boolBlocks [12] = true;
		} else 
		{
			boolBlocks [12] = false;
		}

		if (countD4 >= 1) 
		{
			boolBlocks [13] = true;
		} else 
		{
			boolBlocks [13] = false;
		}

		if (countD3 >= 1 && countD5 >= 1) 
		{
			boolBlocks [14] = true;
		} else 
		{
			boolBlocks [14] = false;
		}

		if (countD6 >= 1 && sumPoints <= maxLowPoint) 
		{
			boolBlocks [15] = true;
		} else 
		{
			boolBlocks [15] = false;
		}

		if (countD6 >= 1) 
		{
			boolBlocks [16] = true;
		} else 
		{
			boolBlocks [16] = false;
		}

		if (countD5 >= 1) 
		{
			boolBlocks [17] = true;
		} else 
		{
			boolBlocks [17] = false;
		}

		if (countD4 >= 1 && countD1 >= 1) 
		{
			boolBlocks [18] = true;
		} else 
		{
			boolBlocks [18] = false;
		}

		if (countD6 >= 1 && countD2 >= 1) 
		{
			boolBlocks [19] = true;
		} else 
		{
			boolBlocks [19] = false;
		}

		if (countD6 >= 1 && countD1 >= 1) 
		{
			boolBlocks [20] = true;
		} else 
		{
			boolBlocks [20] = false;
		}

		if (countD5 >= 1 && countD2 >= 1) 
		{
			boolBlocks [21] = true;
		} else 
		{
			boolBlocks [21] = false;
		}

		// True whenever at least two of faces 4, 5 and 6 appear, matching the paying cases of
		// channel 456.
		if (countD4 >= 1 && countD5 >= 1 && countD6 >= 1 || countD4 >= 1 && countD5 >= 1 || countD5 >= 1 && countD6 >= 1 || countD4 >= 1 && countD6 >= 1) 
		{
			boolBlocks [22] = true;
		} else 
		{
			boolBlocks [22] = false;
		}

		// A false flag activates its block.
		for (int i = 0; i < count; i++) 
		{
			if (boolBlocks [i] == false) {
				spResultBlackBlocks [i].SetActive (true);
			}
		}
	}
}
