/*
 * Runs the client side of a networked three-dice betting table built on Unity and Photon. It
 * covers seating, chip bets, a shared round clock, dice results, payouts and saved player stats,
 * plus a challenge variant and a shrug variant where players move or catch each other's bets. Each
 * frame, Update calls AutoRandomDice, which derives the round phase from the room's start time and
 * closes, rocks, opens and settles the kratip. It then calls GetPlayerInput, which turns board
 * clicks into PayChips and seat clicks into sitting. The master client draws the dice and
 * publishes them with the start time in room custom properties, while other clients read them
 * back. Bets, seats, profits and shrug actions travel by PunRPC, profiles travel in player custom
 * properties, and balances are saved encrypted on the Combu user by CustomDataPost.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Combu;
using OneP.Samples;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManagerMP: MonoBehaviour
{
	/// <summary>
	/// Set in Awake; a second instance destroys its own GameObject, so static callers reach the
	/// surviving table.
	/// </summary>
	public static GameManagerMP instance;
	BoardManagerMP boardScript;
	KratipManagerMP kratipScript;
	public PlayerManagerMP playerScript;
	/// <summary>
	/// Indexes into dices, not face values; SetupBoardValue turns them into values and sprites.
	/// Non-master clients overwrite them from the room properties d1 to d3.
	/// </summary>
	int numRnd1 = 3, numRnd2 = 3, numRnd3 = 3;
	MyDice[] dices;
	public Text txtPlayerCoin, txtTimer, txtProfit, txt20, txt50, txt75, txt100;
	public GameObject btnRiseObject, pnPlayObject, pnChatObject, historyGroup;
	bool isShowHistory = true;
	public PlayerMP ownPlayer;
	bool isSit = false;
	bool isOpenKT = false;
	/// <summary>
	/// Round length in seconds; InitGame replaces the default 30 with DataManager's normal or shrug
	/// time. gameCount counts opened rounds and picks the history slot that SetupBoardValue fills.
	/// </summary>
	int maxTime = 30, gameCount = 0;
	int[] resultValues = new int[3];
	/// <summary>
	/// Board geometry in world units: six columns of 1.3 span minX to maxX (7.8 wide) and four rows
	/// span minY to maxY (5.2 high). GetPlayerInput maps clicks inside this box to channel ids and
	/// sends other clicks to a raycast.
	/// </summary>
	float channelSize = 1.3f;
	float minX = -3.9f, maxX = 3.9f, minY = -3.1f, maxY = 2.1f;
	/// <summary>
	/// Seconds into the current round, (PhotonNetwork.time − StartTime) modulo maxTime, so 31.5 s
	/// after the start of a 30 s cycle gives 1.5. AutoRandomDice and FixForPreventCheater write it;
	/// PayChips and GetPlayerInput read it to open and close betting.
	/// </summary>
	public double countTimer = 0; // For variable Time
	public string winString, loseString, drawString;
	public GameObject panelMDGameOver;
	/// <summary>
	/// Inspector-editable data for one chip button. SetSelectChipTextAndValue overwrites text and
	/// value of the first four entries from the room's chip level; value becomes selectedChips when
	/// the chip is picked, and myChips[0].value is the smallest balance that keeps a player in the
	/// game.
	/// </summary>
	[Serializable]
	public class MyChip
	{
		public int id;
		public Button btnChip;
		public Sprite image, imageSelected, imageEffect;
		public ObscuredInt perVal, value;
		public string text;

		public MyChip(int cid, Button btn, Sprite img, Sprite imgsl, Sprite imgef, int percent, int val, string txt)
		{
			id = cid;
			btnChip = btn;
			image = img;
			imageSelected = imgsl;
			imageEffect = imgef;
			perVal = percent;
			value = val;
			text = txt;
		}
	}
	public MyChip[] myChips;
	/// <summary>
	/// selectedChips is the stake each board click places; totalPayChips is what the local player
	/// has on the board this round. CloseAndClear resets the total, and a positive total decides
	/// whether a profit is shown and posted.
	/// </summary>
	ObscuredInt selectedChips = 1000, totalPayChips = 0;
	public AudioClip[] audioShakes;
	public AudioClip audioPayCoin;
	/// <summary>
	/// Half-width of the thin hit zones along grid lines, which GetPlayerInput tests before the
	/// whole cells.
	/// </summary>
	float miniCSize = 0.4f;
	/// <summary>
	/// Rocking state for KratipEffect(10): timerShake limits the rocking to one second and is reset
	/// when the kratip is lowered; shakeDirection flips at each turn.
	/// </summary>
	float timerShake = 0f;
	int shakeDirection = 1;
	/// <summary>
	/// Manual-mode flags; InitGame sets isManual false, so AutoRandomDice follows the shared timed
	/// round.
	/// </summary>
	bool isClickOpen = false, isManual = true;
	float mnTimer = 0f;
	public Button btnMNOpen, btnMNClose;
	bool isClickClose = false;
	int levelChip = 1;
	public Button btnMNRin;
	public AudioClip[] audioRins;
	float timerRin = 0f;
	float rinSpeed = 90f;
	Vector3 euler = Vector3.zero;
	float xLimit = 46f;
	bool canRinKratip = false;
	/// <summary>
	/// Last whole-second timer value at which this client tried SwitchHost, so one second cannot
	/// trigger it twice; CloseAndClear resets it to 99 each round.
	/// </summary>
	int oldNumTimer = 99;
	public AudioClip[] audioGameOvers;
	public AudioClip audioWin;
	/// <summary>
	/// pPayChipList holds this round's local bets merged per channel. SetupBoardValue moves it,
	/// together with pPayChipListDB, into pPayChipListTemp, which RepeatPayChips replays in the
	/// next round.
	/// </summary>
	List<PlayerPayChip> pPayChipList = new List<PlayerPayChip>();
	List<PlayerPayChip> pPayChipListTemp = new List<PlayerPayChip>();
	List<PlayerPayChip> pPayChipListDB = new List<PlayerPayChip>();
	PhotonView m_PhotonView;
	bool isRepeated = false, isDoubled = false;
	/// <summary>
	/// frameCount throttles board clicks in GetPlayerInput. The other two count frames between the
	/// master's dice publishes and a non-master's dice checks, each done every 10 frames.
	/// </summary>
	int frameCount = 10, frameCountPostDV = 0, frameCountGetDV = 0;
	public Button btnRepeat, btnDouble;
	public GameObject pnChatGO;
	public GameObject pnEmotionGO;
	public GameObject pnWordartGO;
	public InputField inputChatMessage;
	public double StartTime = 0;
	/// <summary>
	/// Room property keys: st holds the round start time, d1 to d3 the dice indexes and ird whether
	/// the master has drawn for the coming open.
	/// </summary>
	private const string StartTimeKey = "st";
	private const string Dice1Key = "d1";
	private const string Dice2Key = "d2";
	private const string Dice3Key = "d3";
	private const string IsRandomDiceKey = "ird";
	private const string HostIndexKey = "hi";
	/// <summary>
	/// Player property keys. CustomDataLoad writes them, and GetPlayersData, GetPlayerData and
	/// GetPlayersDataChallenge read them back with matching casts (long for chips and experience,
	/// int for the counters), so changing a type on one side breaks the other.
	/// </summary>
	private const string NameKey = "Name";
	private const string ChipKey = "Chips";
	private const string DiamondKey = "Diamonds";
	private const string PlaycountKey = "Playcount";
	private const string WincountKey = "Wincount";
	private const string ExperienceKey = "Experience";
	private const string SlotIDKey = "SlotID";
	private const string FbIdKey = "FacebookId";
	private const string WinRank1Key = "WinRank1";
	private const string WinRank2Key = "WinRank2";
	private const string WinRank3Key = "WinRank3";
	private const string WinChallenge1Key = "WinChallenge1";
	private const string WinChallenge2Key = "WinChallenge2";
	private const string WinChallenge3Key = "WinChallenge3";
	/// <summary>
	/// isRandomDice means this client holds a draw for the coming open; isPauseGame stops Update
	/// once the player is leaving.
	/// </summary>
	bool isRandomDice = false, isPauseGame = false;
	/// <summary>
	/// Locks betting and leaving for the last seconds before the open; FixForPreventCheater sets it
	/// and RandomAndOpen clears it.
	/// </summary>
	bool isStopGetPlayerInput = false;
	/// <summary>
	/// Limits GetRoundNow to one delayed retry; nothing clears it afterwards.
	/// </summary>
	bool isRecallRoundNow = false;
	bool isLevelUp = false;
	int levelUpBonus = 0; // what CustomDataPost paid, shown by CustomDataLoad
	public GameObject pnAlertCheaterGO;
	/// <summary>
	/// Set by GetPlayersData once existing seats are loaded; until then seat clicks open info
	/// instead of sitting.
	/// </summary>
	ObscuredBool isReadytoSit = false;
	/// <summary>
	/// Seat order for AutoSit and SitAllPlayers, alternating from the two ends of the seat array:
	/// 0, 7, 1, 6, 2, 5, 3, 4.
	/// </summary>
	int[] slotNo = { 0, 7, 1, 6, 2, 5, 3, 4 };
	/// <summary>
	/// chlChips is the challenge-only balance, shown and staked instead of the saved one. numRound
	/// counts settled rounds toward maxRound, and maxPlayer is the lobby size that starts the
	/// match.
	/// </summary>
	private ObscuredLong chlChips = 100000; // For Challenge
	private ObscuredInt numRound = 0, maxRound = 10; // For Challenge
	private ObscuredBool isChallengeReady = false, isChallenge = false; // For Challenge
	private ObscuredInt maxPlayer = 3; // For Challenge
	public GameObject[] playerSlots;

	/// <summary>
	/// Chosen in InitGame from roomtype: below 10 is Normal, 11 to 19 is Challenge, and 21 to 29 is
	/// Shrug.
	/// </summary>
	private enum GameMode
	{
		Normal = 1,
		Shrug = 2,
		Challenge = 3
	}
	GameMode gameMode = GameMode.Normal;
	/// <summary>
	/// Read once at construction; InitGame copies the one for the chosen mode into maxTime.
	/// </summary>
	int gameTimeShrug = DataManager.gameTimeShrug;
	int gameTimeNormal = DataManager.gameTimeNormal;

	// Shrug Region
	private enum ShrugState
	{
		/// <summary>
		/// Flow: None → ShrugFrom → ShrugSelect → ShrugTo → ShrugFinish for a shrug, and None →
		/// CatchFrom → CatchSelect for a catch. ControlShrugState advances on numbered actions, and
		/// action 0 returns most states to None.
		/// </summary>
		None = 0,
		ShrugFrom = 1,
		ShrugSelect = 2,
		ShrugTo = 3,
		ShrugFinish = 4,
		CatchFrom = 5,
		CatchSelect = 6,
		CatchFinish = 7
	}
	/// <summary>
	/// In shrug mode payList mirrors every bet on the table as ChannelPay records built in
	/// PayChipMP, and selectedList holds the ones some player has selected. payListShruging is this
	/// client's copy shown in the selection list, while shrugList and catchList record completed
	/// moves. ResetShrugData empties all of them each round.
	/// </summary>
	List<ChannelPay> selectedList = new List<ChannelPay>();
	List<ChannelPay> payList = new List<ChannelPay>();
	List<ChannelPay> payListShruging = new List<ChannelPay>();
	List<ChannelShrug> shrugList = new List<ChannelShrug>();
	List<ChannelShrug> catchList = new List<ChannelShrug>();
	ObscuredInt shrugedOrCatchedChips = 0; // Chips For Keep Reserved For Shrug
	ShrugState shrugState = ShrugState.None;
	public GameObject pnShrugPlayGO, pnShrugListGO;
	public GameObject[] pnActionShrugsGO;
	public GameObject pnShrugSuggestionGO;
	public Text txtShrugSuggestion;
	public Button btnShrug, btnCatch, btnCancelShrug, btnCancelCatch;
	public string[] textShowSuggession;
	// End Region

	void Awake()
	{
		// The first instance keeps itself and a later one destroys its GameObject; the survivor
		// persists across scene loads.
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
		boardScript = GetComponent<BoardManagerMP>();
		kratipScript = GetComponent<KratipManagerMP>();
		playerScript = GetComponent<PlayerManagerMP>();
		// Without a Photon connection there is no room to read, so the table is torn down and the
		// lobby reloaded before InitGame touches room properties.
		if (!PhotonNetwork.connected)
		{
			Destroy(gameObject);
			SceneManager.LoadScene("lobbyScene");
			return;
		}
		m_PhotonView = GetComponent<PhotonView>();
		InitGame();
		// Unity Ads is initialised once when supported; the interstitial request is deferred by
		// half a second.
		if (Advertisement.isSupported && !Advertisement.isInitialized)
		{
			Advertisement.Initialize(Advertisement.gameId, Advertisement.testMode);
		}
		Invoke("LoadInterstitialAds", 0.5f);
	}

	void InitGame()
	{
		int i;

		// The board, kratip and player managers must be set up before dices is read and before any
		// chip or seat code runs.
		boardScript.SetupScene();
		dices = boardScript.allDice;
		kratipScript.KratipSetup();
		playerScript.PlayerSetup();
		// On handheld devices whose screen is at least 3.1 inches tall (pixel height divided by
		// dpi), the first four seat objects move 0.5 right and the rest 0.5 left.
		if (SystemInfo.deviceType == DeviceType.Handheld && !(Screen.height / Screen.dpi < 3.1f))
		{
			int playerCount = playerSlots.Length;
			Vector3 tempPos = new Vector3(0.5f, 0f, 0f);
			for (i = 0; i < playerCount; i++)
			{
				if (i < 4)
				{
					playerSlots[i].transform.position += tempPos;
				}
				else
				{
					playerSlots[i].transform.position -= tempPos;
				}
			}
		}

		// SlotID 0 means not seated; publishing it first keeps other clients from seating this
		// player from stale properties.
		ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
		setCustomProp[SlotIDKey] = 0;
		PhotonNetwork.player.SetCustomProperties(setCustomProp);
		// Fills playerScript.ownPlayer from the Combu user and publishes the profile as player
		// properties, so chip text below has a balance to show.
		CustomDataLoad();

		txtPlayerCoin.text = playerScript.ownPlayer.chips.ToString("N0");

		// roomtype from the room's properties selects mode and chip level. For example, 2 gives
		// Normal at level 2, and 23 gives Shrug with level 23 % 10 = 3. The values 10, 20 and 30
		// or more match no branch, which leaves Normal mode with the default 30-second round.
		var roomtype = (ObscuredInt)(int)PhotonNetwork.room.CustomProperties["roomtype"];
		ApplicationModelMP.roomType = roomtype;
		if (roomtype < 10)
		{
			// Seats players already in the room, then waits and auto-sits this one; challenge
			// rooms skip this and seat everyone in SitAllPlayers when the lobby fills.
			StartCoroutine(GetPlayersData());

			levelChip = roomtype;
			SetSelectChipTextAndValue(roomtype);

			gameMode = GameMode.Normal;
			maxTime = gameTimeNormal;
		}
		else if (roomtype > 10 && roomtype < 20)
		{
			gameMode = GameMode.Challenge;
			// Only 11, 12 and 13 set up a challenge; 12 and 13 use chip level 1.
			if (roomtype == 11) // Level 1
			{
				levelChip = roomtype - 10;
				SetSelectChipTextAndValue(levelChip);

				InitChallenge();
			}
			else if (roomtype == 12) // Level 2 Multiplayer
			{
				levelChip = 1;
				SetSelectChipTextAndValue(levelChip);

				InitChallenge();
			}
			else if (roomtype == 13) // Level 3 Multiplayer
			{
				levelChip = 1;
				SetSelectChipTextAndValue(levelChip);

				InitChallenge();
			}
		}
		else if (roomtype > 20 && roomtype < 30)
		{
			StartCoroutine(GetPlayersData());

			levelChip = roomtype % 10;
			SetSelectChipTextAndValue(roomtype % 10);

			gameMode = GameMode.Shrug;
			maxTime = gameTimeShrug;
		}
		UpdatePlayUI();

		panelMDGameOver.SetActive(false);

		// Set Manual
		isManual = false;
		// isManual is forced false just above, so the manual-button block below is skipped and the
		// shared timer drives every round.
		txtProfit.enabled = false;
		btnMNOpen.gameObject.SetActive(false);
		btnMNRin.gameObject.SetActive(false);
		btnMNClose.gameObject.SetActive(false);
		if (isManual == true)
		{
			Invoke("ShowBtnManual", 1.5f);
			Invoke("PlayShakeSound", 0.2f);
		}

		// Draw local dice now, so numRnd1 to numRnd3 hold valid indexes before any round opens.
		RandomDice();

		// The master starts the round clock only when the room has none; every other case reads
		// the existing start time.
		if (PhotonNetwork.isMasterClient)
		{
			if (PhotonNetwork.room.CustomProperties.ContainsKey(StartTimeKey))
			{
				GetRoundNow();
			}
			else
			{
				// First Game Round
				StartRoundNow();
			}
		}
		else
		{
			GetRoundNow();
		}
		// Keeps the device screen awake while at the table.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start()
	{
		// Clears shrug lists and hides their panels after Awake has finished InitGame.
		InitialShrug();
	}

	void LoadInterstitialAds()
	{
		if (GoogleAdsManagerMP.admobinstance != null)
		{
			GoogleAdsManagerMP.admobinstance.RequestInterstitial();
		}
	}

	void Update()
	{
		// Challenge rooms stay frozen until StartChallengeGame sets isChallengeReady; isPauseGame
		// freezes the table while leaving.
		if (isChallenge == true && isChallengeReady == false)
		{
			return;
		}
		if (isPauseGame == true)
		{
			return;
		}
		// AutoRandomDice runs first because it updates countTimer, which GetPlayerInput uses for
		// the betting window; FixForPreventCheater then locks input late in the round.
		AutoRandomDice();
		GetPlayerInput();
		FixForPreventCheater();
		if (isManual == true)
		{
			if (totalPayChips > 0)
			{
				btnMNRin.gameObject.SetActive(false);
			}
			RinKratip();
		}
	}

	public void RandomDice()
	{
		// Three independent indexes, each in 0 to dices.Length − 1, so two or three dice can
		// repeat.
		int numOfDice = dices.Length;
		numRnd1 = UnityEngine.Random.Range(0, numOfDice);
		numRnd2 = UnityEngine.Random.Range(0, numOfDice);
		numRnd3 = UnityEngine.Random.Range(0, numOfDice);
	}

	public void SetupBoardValue()
	{
		int historyLength;

		// Turns the drawn indexes into face values for the result calculation and sprites for the
		// dice under the kratip.
		resultValues[0] = dices[numRnd1].value;
		resultValues[1] = dices[numRnd2].value;
		resultValues[2] = dices[numRnd3].value;
		kratipScript.goDiceShow1.GetComponent<SpriteRenderer>().sprite = dices[numRnd1].image;
		kratipScript.goDiceShow2.GetComponent<SpriteRenderer>().sprite = dices[numRnd2].image;
		kratipScript.goDiceShow3.GetComponent<SpriteRenderer>().sprite = dices[numRnd3].image;

		// Closing the shrug panels first ends any half-finished selection before payouts.
		if (gameMode == GameMode.Shrug)
		{
			ControlShrugState(0);
		}
		// The shrug result calculation is used only when at least one shrug or catch happened this
		// round.
		if (gameMode == GameMode.Shrug && (catchList.Count > 0 || shrugList.Count > 0))
		{
			boardScript.CalculateResultShrugMode(resultValues);
		}
		else
		{
			boardScript.CalculateResult(resultValues);
		}

		// A call text of "blank" means none; otherwise the call text is shown with the result in
		// brackets.
		if (boardScript.resultCallText != "blank")
		{
			Debug.Log(boardScript.resultCallText);
			kratipScript.txtResult.text = boardScript.resultCallText + "(" + boardScript.resultText + ")";
		}
		else
		{
			kratipScript.txtResult.text = boardScript.resultText;
		}

		kratipScript.currentResult.rstDice1.GetComponent<SpriteRenderer>().sprite = dices[numRnd1].imgShow;
		kratipScript.currentResult.rstDice2.GetComponent<SpriteRenderer>().sprite = dices[numRnd2].imgShow;
		kratipScript.currentResult.rstDice3.GetComponent<SpriteRenderer>().sprite = dices[numRnd3].imgShow;
		// History slots fill in order while gameCount is at most the slot count; afterwards every
		// entry shifts one left and the newest goes last. With 10 slots, round 3 writes slot 2,
		// and round 11 copies slots 1–9 into 0–8 and writes slot 9.
		historyLength = kratipScript.historyResults.Length;
		if (gameCount <= historyLength)
		{
			// RandomAndOpen increments gameCount before calling here, so it is at least 1 and the
			// index is at least 0.
			int displayIndex = gameCount - 1;
			kratipScript.historyResults[displayIndex].rstDice1.GetComponent<SpriteRenderer>().sprite = dices[numRnd1].imgShow;
			kratipScript.historyResults[displayIndex].rstDice2.GetComponent<SpriteRenderer>().sprite = dices[numRnd2].imgShow;
			kratipScript.historyResults[displayIndex].rstDice3.GetComponent<SpriteRenderer>().sprite = dices[numRnd3].imgShow;
		}
		else
		{
			int moveEnd = historyLength - 1;
			int i;
			for (i = 0; i < moveEnd; i++)
			{
				int nextIndex = i + 1;
				kratipScript.historyResults[i].rstDice1.GetComponent<SpriteRenderer>().sprite =
					kratipScript.historyResults[nextIndex].rstDice1.GetComponent<SpriteRenderer>().sprite;
				kratipScript.historyResults[i].rstDice2.GetComponent<SpriteRenderer>().sprite =
					kratipScript.historyResults[nextIndex].rstDice2.GetComponent<SpriteRenderer>().sprite;
				kratipScript.historyResults[i].rstDice3.GetComponent<SpriteRenderer>().sprite =
					kratipScript.historyResults[nextIndex].rstDice3.GetComponent<SpriteRenderer>().sprite;
			}
			int lastIndex = historyLength - 1;
			kratipScript.historyResults[lastIndex].rstDice1.GetComponent<SpriteRenderer>().sprite = dices[numRnd1].imgShow;
			kratipScript.historyResults[lastIndex].rstDice2.GetComponent<SpriteRenderer>().sprite = dices[numRnd2].imgShow;
			kratipScript.historyResults[lastIndex].rstDice3.GetComponent<SpriteRenderer>().sprite = dices[numRnd3].imgShow;
		}
		kratipScript.ShowRstAndHistory(gameCount);

		// When the player bet this round, the bets become the replay list for RepeatPayChips and
		// pPayChipList starts empty. Without a bet, the previous replay list is kept.
		if (totalPayChips > 0)
		{
			int i;

			pPayChipListTemp.Clear();
			int tempListCount = pPayChipList.Count;
			for (i = 0; i < tempListCount; i++)
			{
				pPayChipListTemp.Add(pPayChipList[i]);
			}
			pPayChipList.Clear();
			int DBListCount = pPayChipListDB.Count;
			int j;
			for (j = 0; j < DBListCount; j++)
			{
				pPayChipListTemp.Add(pPayChipListDB[j]);
			}
			pPayChipListDB.Clear();
		}
	}

	public void UpdatePlayUI()
	{
		// A seated player gets the play and chat panels, the balance in play (chlChips in
		// challenge rooms) and chip id 1 selected. Unseated players lose both panels and the chip
		// highlight, and UpdateShrugUI resets the shrug panels in both cases.
		if (isSit == true)
		{
			ownPlayer = playerScript.ownPlayer;
			if (isChallenge == false)
			{
				txtPlayerCoin.text = ownPlayer.chips.ToString("N0");
			}
			else // For Challenge
			{
				txtPlayerCoin.text = chlChips.ToString("N0");
			}
			pnPlayObject.SetActive(true);
			pnChatObject.SetActive(true);
			ChangeSelectedChipsByBtn(1);
		}
		else
		{
			txtProfit.enabled = false;
			pnPlayObject.SetActive(false);
			pnChatObject.SetActive(false);
			ClearChipTypeUI();
		}
		UpdateShrugUI();
	}

	public void RandomAndOpen()
	{
		// AutoRandomDice calls this when intTimer reaches 5; isOpenKT prevents a second call until
		// CloseAndClear runs.
		gameCount++;
		SetupBoardValue();
		kratipScript.OpenKratip();
		isOpenKT = true;
		// Lifts the lock set by FixForPreventCheater; betting still stays refused while isOpenKT
		// is true.
		isStopGetPlayerInput = false;
		// Snaps the kratip to its open pose so the later raise effect starts from a known place.
		kratipScript.kratipObj.transform.position = new Vector3(0f, 0.17f, 0f);
		kratipScript.kratipObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		kratipScript.kratipObj.transform.localScale = new Vector3(1.02f, 1.02f, 1.02f);
		if (isSit == true)
		{
			// In shrug mode a player who shrugged or caught has a result even without own bets.
			bool isPaidInShrugMode = false;
			if (gameMode == GameMode.Shrug)
			{
				long localPid = CombuManager.localUser.idLong;
				bool isInShrugList = shrugList.Exists(s => s.playerIdShrug == localPid);
				bool isInCatchList = catchList.Exists(c => c.playerIdShrug == localPid);
				if (isInShrugList || isInCatchList)
				{
					isPaidInShrugMode = true;
				}
			}
			if (totalPayChips > 0 || isPaidInShrugMode == true)
			{
				// The sign of profitChips picks the win, lose or draw line; a loss of −2500 shows
				// loseString followed by 2500 formatted with N0.
				if (boardScript.profitChips > 0)
				{
					txtProfit.text = winString + boardScript.profitChips.ToString("N0");
					txtProfit.color = Color.green;
					txtProfit.enabled = true;
					if (SoundManager.instance != null)
					{
						SoundManager.instance.PlaySingle(audioWin);
					}
				}
				else if (boardScript.profitChips < 0)
				{
					txtProfit.text = loseString + ((boardScript.profitChips * -1).ToString("N0"));
					txtProfit.color = Color.red;
					txtProfit.enabled = true;
				}
				else
				{
					txtProfit.text = drawString;
					txtProfit.color = Color.white;
					txtProfit.enabled = true;
				}
			}

			// The board's winChips goes to whichever balance is in play, and both chip labels are
			// refreshed.
			if (isChallenge == false)
			{
				ownPlayer.chips += boardScript.winChips;
				playerScript.ownPlayerSlot.txtPChips.text = ownPlayer.chips.ToString("N0");
				txtPlayerCoin.text = ownPlayer.chips.ToString("N0");
			}
			else // For Challenge
			{
				chlChips += boardScript.winChips;
				playerScript.ownPlayerSlot.txtPChips.text = chlChips.ToString("N0");
				txtPlayerCoin.text = chlChips.ToString("N0");
			}
			if (totalPayChips > 0 || isPaidInShrugMode == true)
			{
				// ShowProfitMP runs on every client, including this one, and updates the seat's
				// result and shown balance.
				if (isChallenge == false)
				{
					// Post to all Clients
					m_PhotonView.RPC("ShowProfitMP", PhotonTargets.All, playerScript.ownPlayerSlot.id, (int)boardScript.profitChips, (long)ownPlayer.chips);
				}
				else
				{
					// Post to all Clients
					m_PhotonView.RPC("ShowProfitMP", PhotonTargets.All, playerScript.ownPlayerSlot.id, (int)boardScript.profitChips, (long)chlChips);
				}

				// Save Score to Custom Data (Use m_PhotonView for send to update on all client too.)
				ObscuredInt score = LevelManager.CalculateScore(boardScript.profitChips);
				// Challenge rounds post a profit of 0, so only the play count changes in saved
				// data; CustomDataPost also skips experience and wins there.
				if (isChallenge == false)
				{
					CustomDataPost(boardScript.profitChips, score);
				}
				else
				{
					CustomDataPost(0, score);
				}

				// Save Score to Leaderboard
				LeaderboardsPost(score);
			}
			// Every settled round counts toward maxRound while seated, with or without a bet; at
			// maxRound CheckWinner runs two seconds later.
			if (isChallenge == true) // For Challenge
			{
				numRound++;
				if (numRound >= maxRound)
				{
					Invoke("CheckWinner", 2f);
				}
			}

			/* Active GameOver */
			if (isChallenge == false && ownPlayer.chips < myChips[0].value)
			{
				// A balance below the smallest chip value can no longer bet, so the game-over
				// panel opens after one second. In challenge rooms this happens only before the
				// last round, after which CheckWinner takes over.
				Invoke("ActivateGameOver", 1f);
			}
			if (isChallenge == true && chlChips < myChips[0].value && numRound < maxRound) // For Challenge
			{
				Invoke("ActivateGameOver", 1f);
			}
			/* End Active GameOver */
		}
		if (isManual == true)
		{
			isClickClose = false;
			Invoke("ShowBtnMNClose", 4f);
		}
	}

	public void ClearBoard()
	{
		// Returns every chip staked this round to ownPlayer.chips and empties the board; unseated
		// players have nothing to return.
		if (isSit == false)
		{
			return;
		}
		ownPlayer.chips += totalPayChips;
		txtPlayerCoin.text = ownPlayer.chips.ToString("N0");
		boardScript.ClearChipsFromChannel();
		totalPayChips = 0;
	}

	public void PlayShakeSound()
	{
		if (SoundManager.instance != null)
		{
			// Plays a random shake clip and draws fresh local dice, marking them drawn so
			// AutoRandomDice does not draw again.
			SoundManager.instance.RandomizeSfx(audioShakes);
		}
		RandomDice();
		isRandomDice = true;
	}

	public void CloseAndClear()
	{
		// Runs when the timer wraps to a new round. Clearing the local flag and the room's ird
		// lets the master publish a new draw and shows other clients that none exists yet.
		isRandomDice = false;
		ResetIsRandomDiceValue();
		// Lets SwitchHost be tried again during the new round.
		oldNumTimer = 99;
		Invoke("PlayShakeSound", 0.2f);
		kratipScript.CloseKratip();
		kratipScript.HideResult();
		boardScript.ClearChipsFromChannel();
		totalPayChips = 0;
		txtProfit.text = "0";
		txtProfit.enabled = false;
		// Parks the kratip raised at y 2.95 with scale 0.7, the pose KratipEffect(1) moves toward.
		kratipScript.kratipObj.transform.position = new Vector3(0f, 2.95f, 0f);
		kratipScript.kratipObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		kratipScript.kratipObj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		isRepeated = false;
		isDoubled = false;
		btnRepeat.image.color = Color.white;
		btnDouble.image.color = Color.white;
		// If the selected chip now exceeds the balance, the selection switches to the last chip
		// whose value fits. When FindChipIdByValue returns 0 because none fits, the selection is
		// left unchanged.
		if (isSit == true && selectedChips > ownPlayer.chips) // selected chip > chip at hand
		{
			int chipId = FindChipIdByValue(ownPlayer.chips);
			if (chipId != 0)
			{
				ChangeSelectedChipsByBtn(chipId);
			}
			else
			{
				chipId = FindChipIdByValue(ownPlayer.chips);
				if (chipId != 0)
				{
					ChangeSelectedChipsByBtn(chipId);
				}
			}
		}
		isOpenKT = false;
		if (isManual == true)
		{
			isClickOpen = false;
			Invoke("ShowBtnManual", 1.5f);
		}
		if (isChallenge == true) // For Think Time
		{
			// Shows the coming round number; after 3 settled rounds of 10 it reads 4/10.
			txtChallengeRound.text = (numRound + 1) + "/" + maxRound;
		}
		// Shrug data lasts one round, so all pays, selections, shrugs, catches and the reserve are
		// dropped here.
		ResetShrugData();
	}

	public void KratipEffect(int direction)
	{
		// Direction −1 lowers the kratip toward y 0 while growing it toward scale 1; 1 raises it
		// toward y 2.95 while shrinking it toward 0.7; 10 rocks it. Each call is one frame's step,
		// moving 0.1 × 14 = 1.4 units per second and changing scale by 0.006 per frame.
		float ktLimit = 14f;
		float movementSpeed = 0.006f;
		float rollingSpeed = 100f;
		float shakeTime = 1f;
		Vector3 ktPosition;
		Vector3 movementTo;
		Vector3 ktLocalScale;
		Vector3 movementScale;

		if (direction == -1)
		{
			// Lowering resets the rocking timer, so the next rock lasts its full second.
			timerShake = 0f;
			kratipScript.kratipObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			ktPosition = kratipScript.kratipObj.transform.position;
			movementTo = new Vector3(0f, -0.1f, 0f);
			ktLocalScale = kratipScript.kratipObj.transform.localScale;
			movementScale = new Vector3(ktLocalScale.x + movementSpeed, ktLocalScale.y + movementSpeed, ktLocalScale.z + movementSpeed);
			if (ktPosition.y >= 0f)
			{
				kratipScript.kratipObj.transform.Translate(movementTo * ktLimit * Time.deltaTime);
			}
			if (ktLocalScale.x <= 1f)
			{
				kratipScript.kratipObj.transform.localScale = movementScale;
			}
		}
		else if (direction == 1)
		{
			ktPosition = kratipScript.kratipObj.transform.position;
			movementTo = new Vector3(0f, 0.1f, 0f);
			ktLocalScale = kratipScript.kratipObj.transform.localScale;
			movementScale = new Vector3(ktLocalScale.x - movementSpeed, ktLocalScale.y - movementSpeed, ktLocalScale.z - movementSpeed);
			if (ktPosition.y <= 2.95f)
			{
				kratipScript.kratipObj.transform.Translate(movementTo * ktLimit * Time.deltaTime);
			}
			if (ktLocalScale.x >= 0.7f)
			{
				kratipScript.kratipObj.transform.localScale = movementScale;
			}
		}
		else if (direction == 10)
		{
			timerShake += Time.deltaTime;
			if (timerShake < shakeTime)
			{
				Vector3 localRotation = kratipScript.kratipObj.transform.localEulerAngles;
				// localEulerAngles reports z in 0 to 360, so a rotation taken below 0 reads near
				// 360 and lands in the else branch, just like passing 30. Both cases set z to 29.9
				// and reverse shakeDirection.
				if (localRotation.z < 30 && shakeDirection == 1)
				{
					kratipScript.kratipObj.transform.localEulerAngles = new Vector3(localRotation.x, localRotation.y, localRotation.z + (rollingSpeed * Time.deltaTime));
				}
				else if (localRotation.z < 30 && shakeDirection == -1)
				{
					kratipScript.kratipObj.transform.localEulerAngles = new Vector3(localRotation.x, localRotation.y, localRotation.z - (rollingSpeed * Time.deltaTime));
				}
				else
				{
					kratipScript.kratipObj.transform.localEulerAngles = new Vector3(localRotation.x, localRotation.y, 29.9f);
					shakeDirection = shakeDirection * -1;
				}
			}
			else
			{
				// After one second the kratip is held upright for the rest of the phase.
				kratipScript.kratipObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			}
		}
	}

	public void AutoRandomDice()
	{
		int gameDuration = maxTime;
		
		if (StartTime > PhotonNetwork.time)
		{
			// Host Disconnected
			StartRoundNow();
		}
		// Elapsed time since the shared start, wrapped into the round; intTimer then counts down
		// from maxTime to 1. With maxTime 30, 0.4 s elapsed gives intTimer 30 and 26.5 s gives 4.
		double timer = PhotonNetwork.time - StartTime;
		countTimer = timer % gameDuration;
		int intTimer = gameDuration - (int)countTimer;

		if (isManual == true)
		{
			intTimer = 8 - (int)mnTimer;
			if (intTimer > 2 || isClickClose == true)
			{
				mnTimer += Time.deltaTime;
			}

			if (isClickOpen == false)
			{
				intTimer = 99999;
			}
		}

		// The visible countdown is intTimer − 5, so it reads 0 for the last five seconds, which
		// are the open-and-settle phase.
		if (intTimer > 5 && isManual == false)
		{
			txtTimer.text = (intTimer - 5).ToString();
		}
		else
		{
			txtTimer.text = "0";
		}

		// While closed, the kratip rocks at intTimer maxTime − 2 and maxTime − 1 (28 and 29 for
		// 30) and lowers at intTimer 7 and 6. While open, it rises while intTimer % maxTime is
		// below 4: at intTimer 1 to 3 and in the first second of the next round, where intTimer
		// equals maxTime.
		if (isOpenKT == false)
		{
			if (isManual == false)
			{
				if (intTimer % gameDuration < gameDuration && intTimer % gameDuration > gameDuration - 3)
				{
					KratipEffect(10);
				}
				else if (intTimer % gameDuration < 8 && intTimer % gameDuration > 5)
				{
					KratipEffect(-1);
				}
			}
			else
			{
				// The manual path uses its own 8-second timer in steps of 10 instead of the shared
				// clock.
				if (intTimer % 10 < 10 && intTimer % 10 > 7)
				{
					KratipEffect(10);
				}
				else if (intTimer % 10 < 8 && intTimer % 10 > 5)
				{
					KratipEffect(-1);
				}
			}
		}
		else
		{
			if (intTimer % gameDuration < 4)
			{
				KratipEffect(1);
			}
		}

		// Random Dice
		if (isRandomDice == false)
		{
			// A client without a draw makes one locally, so it always has indexes even before the
			// master's arrive.
			RandomDice();
			isRandomDice = true;
		}
		// The master republishes its draw every 10 frames, keeping d1 to d3 current and ird true
		// in room properties.
		if (PhotonNetwork.isMasterClient)
		{
			if (isRandomDice == true)
			{
				// Per 10 Frame
				frameCountPostDV++;
				if (frameCountPostDV >= 10)
				{
					SetIsRandomDiceValue();
					SetRandomDiceValue();
					frameCountPostDV = 0;
				}
			}
		}
		else
		{
			// Non-masters check every 10 frames, on whole seconds that are multiples of 5 and at
			// least 10 seconds into the round; with maxTime 30 these are intTimer 20, 15, 10 and
			// 5. Without a flagged draw this client may take over through SwitchHost once per such
			// second; with one, it copies the dice.
			frameCountGetDV++;
			if (frameCountGetDV >= 10)
			{
				frameCountGetDV = 0;
				if (intTimer % 5 == 0 && intTimer <= gameDuration - 10)
				{
					bool isDiceOpened = GetIsRandomDiceValue();
					if (isDiceOpened == false && oldNumTimer != intTimer)
					{
						SwitchHost();
						oldNumTimer = intTimer;
					}
					else if (isDiceOpened == true)
					{
						GetRandomDiceValue();
					}
				}
			}
		}

		// intTimer 5 opens and settles (the intTimer < 10 test keeps only that 5), and intTimer 1
		// shows dices[3]'s image on the three hidden dice. A remainder of 0 (intTimer equal to
		// maxTime) closes and clears, and that branch is reached on each frame of that second.
		int moduleCalc = intTimer % gameDuration;
		if (moduleCalc == 5 && intTimer < 10)
		{
			if (isOpenKT == false)
			{
				RandomAndOpen();
			}
		}
		else if (moduleCalc == 1)
		{
			kratipScript.goDiceShow1.GetComponent<SpriteRenderer>().sprite = dices[3].image;
			kratipScript.goDiceShow2.GetComponent<SpriteRenderer>().sprite = dices[3].image;
			kratipScript.goDiceShow3.GetComponent<SpriteRenderer>().sprite = dices[3].image;
		}
		else if (moduleCalc == 0)
		{
			CloseAndClear();
		}
	}

	public void PayChips(int cid, int chips)
	{
		// Guards in order: seated and not locked; not in the round's first second ((int)countTimer
		// % maxTime == 0); outside challenge, a non-zero stake that fits the balance; no shrug
		// list panel open.
		if (isSit == false || isStopGetPlayerInput == true)
		{
			return;
		}
		if ((int)countTimer % maxTime == 0)
		{
			return;
		}
		if (isChallenge == false)
		{
			if (ownPlayer.chips < chips || chips == 0)
			{
				return;
			}
		}
		if (pnShrugListGO.activeSelf == true)
		{
			return;
		}
		// In shrug mode with a flow started, a board click picks a channel instead of betting.
		// ShrugFrom and CatchFrom need a channel holding another player's unselected, uncaught
		// bet, and then open its list; ShrugTo makes the clicked channel the shrug target. Other
		// states swallow the click.
		if (gameMode == GameMode.Shrug && shrugState != ShrugState.None)
		{
			if (shrugState == ShrugState.ShrugFrom) // Select Player Pay
			{
				if (CheckChannelReadyToShrug(cid))
				{
					ControlShrugState(2);
					LoadAndShowChannelPayList(cid);
				}
			}
			else if (shrugState == ShrugState.ShrugTo) // Shrug To Target Channel
			{
				ControlShrugState(4);
				Shrug(cid);
			}
			else if (shrugState == ShrugState.CatchFrom) // Select Player Pay
			{
				if (CheckChannelReadyToShrug(cid))
				{
					ControlShrugState(6);
					LoadAndShowChannelPayList(cid);
				}
			}
			return;
		}

		if (SoundManager.instance != null)
		{
			SoundManager.instance.PlaySingle(audioPayCoin);
		}

		// The stake and the round total must also fit the decrypted saved balance. A saved 5000
		// with 4000 already staked allows a 1000 chip (5000 is not above 5000) but refuses 2000.
		ObscuredLong actChips = ObscuredLong.Decrypt(((CombuMyUser)CombuManager.localUser).chips, DataManager.actChipsKey);
		if (isChallenge == false)
		{
			if (chips > (long)actChips || (int)totalPayChips + chips > (long)actChips)
			{
				return;
			}
		}
		else // For Challenge
		{
			// Challenge stakes are checked against and taken from chlChips only.
			if (chips > (long)chlChips)
			{
				return;
			}
			chlChips -= chips;
		}
		// ownPlayer.chips is lowered in both modes; only the label shows the balance in play.
		ownPlayer.chips -= chips;

		if (isChallenge == false)
		{
			playerScript.ownPlayerSlot.txtPChips.text = ownPlayer.chips.ToString("N0");
			txtPlayerCoin.text = ownPlayer.chips.ToString("N0");
		}
		else // For Challenge
		{
			playerScript.ownPlayerSlot.txtPChips.text = chlChips.ToString("N0");
			txtPlayerCoin.text = chlChips.ToString("N0");
		}
		// The local board tally is updated first. The RPC to All then runs PayChipMP here and on
		// every other client to draw the chips, update the seat balance and, in shrug mode, record
		// the pay with this player as both holder and original bettor on this channel.
		boardScript.AddChipsToChannel(cid, chips);
		if (isChallenge == false)
		{
			m_PhotonView.RPC("PayChipMP", PhotonTargets.All, cid, chips, playerScript.ownPlayerSlot.id, (long)ownPlayer.chips, true,
				ownPlayer.id, ownPlayer.id, cid);
		}
		else
		{
			m_PhotonView.RPC("PayChipMP", PhotonTargets.All, cid, chips, playerScript.ownPlayerSlot.id, (long)chlChips, true,
				ownPlayer.id, ownPlayer.id, cid);
		}
		// Merged per channel: two 500 chips on channel 4 make one 1000 entry, so Repeat replays
		// one stake per channel.
		totalPayChips += chips;
		PlayerPayChip ppc = pPayChipList.Find(c => c.cid == cid);
		if (ppc != null)
		{
			ppc.chips += chips;
		}
		else
		{
			pPayChipList.Add(new PlayerPayChip(ownPlayer.id, cid, chips));
		}
	}

	public void RepeatPayChips()
	{
		if (isOpenKT == true)
		{
			return;
		}
		if (isStopGetPlayerInput == true)
		{
			return;
		}
		if (isRepeated == true)
		{
			return;
		}
		// Repeat works once per round, before the open and only when a previous round left a
		// replay list.
		if (pPayChipListTemp.Count <= 0)
		{
			return;
		}
		isRepeated = true;
		btnRepeat.image.color = Color.gray;

		// Current bets come back first, so the table ends holding the previous round's stakes.
		// Each one goes through PayChips with all its checks, so a stake that no longer fits is
		// skipped without notice.
		PayBackChip();
		int tempListCount = pPayChipListTemp.Count;
		int i;
		for (i = 0; i < tempListCount; i++)
		{
			PayChips(pPayChipListTemp[i].cid, pPayChipListTemp[i].chips);
		}
	}

	public void DoublePayChips()
	{
		if (isOpenKT == true)
		{
			return;
		}
		if (isStopGetPlayerInput == true)
		{
			return;
		}
		if (isDoubled == true)
		{
			return;
		}
		if (pPayChipList.Count <= 0)
		{
			return;
		}
		// Only the first entry's amount is checked against both balances. Each entry is then paid
		// again, and PayChips adds to the same entry, so 1000 on channel 4 becomes 2000. The entry
		// count does not grow because every channel already has one.
		ObscuredLong actChips = ObscuredLong.Decrypt(((CombuMyUser)CombuManager.localUser).chips, DataManager.actChipsKey);
		if (ownPlayer.chips < pPayChipList[0].chips || actChips < pPayChipList[0].chips)
		{
			return;
		}

		int listCount = pPayChipList.Count;
		int i;
		for (i = 0; i < listCount; i++)
		{
			PayChips(pPayChipList[i].cid, pPayChipList[i].chips);
		}
		isDoubled = true;
		btnDouble.image.color = Color.gray;
	}

	public void Separator()
	{
		// Stakes are returned first. The buffered RPC then frees the seat for other clients,
		// including later joiners, and SlotID 0 keeps GetPlayersData on other clients from seating
		// this player.
		if (isSit == false || isStopGetPlayerInput == true)
		{
			return;
		}
		// Return All Bet Chip of Player
		PayBackChip();

		m_PhotonView.RPC("AnotherRise", PhotonTargets.OthersBuffered, playerScript.ownPlayerSlot.id);
		playerScript.Rise();
		isSit = playerScript.isSit;

		UpdatePlayUI();

		// Set Custom Properties
		ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
		setCustomProp[SlotIDKey] = 0;
		PhotonNetwork.player.SetCustomProperties(setCustomProp);
	}

	public void PayBackChip()
	{
		if (isSit == false)
		{
			return;
		}
		// The loop walks backwards so that RemoveAt does not skip the next entry.
		for (int i = pPayChipList.Count - 1; i >= 0; i--)
		{
			if (pPayChipList[i].pid == ownPlayer.id)
			{
				ownPlayer.chips += pPayChipList[i].chips;
				// The refund goes to both balances, and the labels show the one in play.
				chlChips += pPayChipList[i].chips; // For Challenge
				if (isChallenge == false)
				{
					playerScript.ownPlayerSlot.txtPChips.text = ownPlayer.chips.ToString("N0");
					txtPlayerCoin.text = ownPlayer.chips.ToString("N0");
				}
				else // For Challenge
				{
					playerScript.ownPlayerSlot.txtPChips.text = chlChips.ToString("N0");
					txtPlayerCoin.text = chlChips.ToString("N0");
				}
				// In shrug mode the board chips are not removed here; CancelAllShrugOrCatchMP,
				// sent below to every client, removes them together with any shrugs, catches and
				// selections built on these bets.
				if (gameMode != GameMode.Shrug)
				{
					boardScript.RemoveChipsFromChannel(pPayChipList[i].cid, pPayChipList[i].chips);
					if (isChallenge == false)
					{
						m_PhotonView.RPC("RemoveChipMP", PhotonTargets.All, pPayChipList[i].cid, (int)pPayChipList[i].chips,
							playerScript.ownPlayerSlot.id, (long)ownPlayer.chips);
					}
					else
					{
						m_PhotonView.RPC("RemoveChipMP", PhotonTargets.All, pPayChipList[i].cid, (int)pPayChipList[i].chips,
							playerScript.ownPlayerSlot.id, (long)chlChips);
					}
				}
				totalPayChips -= pPayChipList[i].chips;
				pPayChipList.RemoveAt(i);
			}
		}
		long ownPid = CombuManager.localUser.idLong;
		if (gameMode == GameMode.Shrug)
		{
			m_PhotonView.RPC("CancelAllShrugOrCatchMP", PhotonTargets.All, ownPid);
		}
	}

	public void ResetPayChip()
	{
		if (isStopGetPlayerInput == true)
		{
			return;
		}
		// Besides returning stakes, a manual reset also unlocks Repeat and Double for this round.
		PayBackChip();
		isRepeated = false;
		isDoubled = false;
		btnRepeat.image.color = Color.white;
		btnDouble.image.color = Color.white;
	}

	public void GetPlayerInput()
	{
		// GetKey fires on every frame the key is held, so BackToMenu can be called repeatedly
		// while Escape is down.
		if (Input.GetKey(KeyCode.Escape))
		{
			BackToMenu();
		}
		// Counts frames since the last accepted board click; a click within 3 frames of it is
		// dropped.
		frameCount++;
		if (Input.GetMouseButtonDown(0))
		{
			Debug.Log("Clicked");
			Vector2 clickPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			Vector2 worldPos = Camera.main.ScreenToWorldPoint(clickPosition);
			if (worldPos.x > minX && worldPos.x < maxX && worldPos.y > minY && worldPos.y < maxY)
			{

				// Board clicks are refused in the last five seconds, in the first second and while
				// the kratip is open, and below, while an info, level-up bonus, chat, emotion or
				// wordart panel covers the table.
				if (countTimer > maxTime - 5 || countTimer < 1 || isOpenKT == true)
				{
					return;
				}
				if (frameCount < 3)
				{
					return;
				}
				frameCount = 0;
				if (playerScript.pnPlayerInfoGO.activeSelf == true || playerScript.pnLevelupBonusGO.activeSelf == true ||
					pnChatGO.activeSelf == true || pnEmotionGO.activeSelf == true || pnWordartGO.activeSelf == true)
				{
					return;
				}
				/*======= Select Chip =Start= */
				if (worldPos.x > (minX + channelSize) && worldPos.x < (minX + channelSize * 2 - miniCSize) && // 12
					worldPos.y > (minY + channelSize * 2 - miniCSize) && worldPos.y < (minY + channelSize * 2 + miniCSize))
				{
					// Thin zones along the row line y = minY + 2.6 = −0.5 are tested before whole
					// cells, so they win where they overlap. This strip, x −2.6 to −1.7 and y −0.9
					// to −0.1, is channel 12.
					PayChips(12, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 2 - miniCSize) && worldPos.x < (minX + channelSize * 2 + miniCSize) && //10
					worldPos.y > (minY + channelSize * 2 + miniCSize) && worldPos.y < (minY + channelSize * 3))
				{
					PayChips(10, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 2 - miniCSize) && worldPos.x < (minX + channelSize * 2 + miniCSize) && // 23
					worldPos.y > (minY + channelSize) && worldPos.y < (minY + channelSize * 2 - miniCSize))
				{
					PayChips(23, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 2 + miniCSize) && worldPos.x < (minX + channelSize * 3 - miniCSize) && //30
					   worldPos.y > (minY + channelSize * 2 - miniCSize) && worldPos.y < (minY + channelSize * 2 + miniCSize))
				{
					PayChips(30, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 3 - miniCSize) && worldPos.x < (minX + channelSize * 3 + miniCSize) && // 34
					   worldPos.y > (minY + channelSize) && worldPos.y < (minY + channelSize * 2 - miniCSize))
				{
					PayChips(34, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 3 + miniCSize) && worldPos.x < (minX + channelSize * 4 - miniCSize) && //49
					   worldPos.y > (minY + channelSize * 2 - miniCSize) && worldPos.y < (minY + channelSize * 2 + miniCSize))
				{
					PayChips(49, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 4 - miniCSize) && worldPos.x < (minX + channelSize * 4 + miniCSize) && // 45
					   worldPos.y > (minY + channelSize) && worldPos.y < (minY + channelSize * 2 - miniCSize))
				{
					PayChips(45, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 4 + miniCSize) && worldPos.x < (minX + channelSize * 5 - miniCSize) && //56
					   worldPos.y > (minY + channelSize * 2 - miniCSize) && worldPos.y < (minY + channelSize * 2 + miniCSize))
				{
					PayChips(56, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 4 - miniCSize) && worldPos.x < (minX + channelSize * 4 + miniCSize) && //69
						 worldPos.y > (minY + channelSize * 2 + miniCSize) && worldPos.y < (minY + channelSize * 3))
				{
					PayChips(69, selectedChips);
				}
				else if ((worldPos.x > (minX + channelSize * 2 - miniCSize) && worldPos.x < (minX + channelSize * 2) && // 20
					worldPos.y > (minY + channelSize * 2 - miniCSize) && worldPos.y < (minY + channelSize * 2)) ||
					(worldPos.x > (minX + channelSize * 2) && worldPos.x < (minX + channelSize * 2 + miniCSize) &&
					worldPos.y > (minY + channelSize * 2) && worldPos.y < (minY + channelSize * 2 + miniCSize)))
				{
					// The 0.8 × 0.8 square around the grid crossing at (−1.3, −0.5) is split by
					// quadrant: lower-left and upper-right give 20, and the other two give 31. 39
					// and 40, then 46 and 59, repeat this at the next two crossings.
					PayChips(20, selectedChips);
				}
				else if ((worldPos.x > (minX + channelSize * 2) && worldPos.x < (minX + channelSize * 2 + miniCSize) && // 31
					worldPos.y > (minY + channelSize * 2 - miniCSize) && worldPos.y < (minY + channelSize * 2)) ||
					(worldPos.x > (minX + channelSize * 2 - miniCSize) && worldPos.x < (minX + channelSize * 2) &&
					worldPos.y > (minY + channelSize * 2) && worldPos.y < (minY + channelSize * 2 + miniCSize)))
				{
					PayChips(31, selectedChips);
				}
				else if ((worldPos.x > (minX + channelSize * 3 - miniCSize) && worldPos.x < (minX + channelSize * 3) && // 39
					worldPos.y > (minY + channelSize * 2 - miniCSize) && worldPos.y < (minY + channelSize * 2)) ||
					(worldPos.x > (minX + channelSize * 3) && worldPos.x < (minX + channelSize * 3 + miniCSize) &&
					worldPos.y > (minY + channelSize * 2) && worldPos.y < (minY + channelSize * 2 + miniCSize)))
				{
					PayChips(39, selectedChips);
				}
				else if ((worldPos.x > (minX + channelSize * 3) && worldPos.x < (minX + channelSize * 3 + miniCSize) && // 40
					worldPos.y > (minY + channelSize * 2 - miniCSize) && worldPos.y < (minY + channelSize * 2)) ||
					(worldPos.x > (minX + channelSize * 3 - miniCSize) && worldPos.x < (minX + channelSize * 3) &&
					worldPos.y > (minY + channelSize * 2) && worldPos.y < (minY + channelSize * 2 + miniCSize)))
				{
					PayChips(40, selectedChips);
				}
				else if ((worldPos.x > (minX + channelSize * 4 - miniCSize) && worldPos.x < (minX + channelSize * 4) && // 46
					worldPos.y > (minY + channelSize * 2 - miniCSize) && worldPos.y < (minY + channelSize * 2)) ||
					(worldPos.x > (minX + channelSize * 4) && worldPos.x < (minX + channelSize * 4 + miniCSize) &&
					worldPos.y > (minY + channelSize * 2) && worldPos.y < (minY + channelSize * 2 + miniCSize)))
				{
					PayChips(46, selectedChips);
				}
				else if ((worldPos.x > (minX + channelSize * 4) && worldPos.x < (minX + channelSize * 4 + miniCSize) && // 59
					worldPos.y > (minY + channelSize * 2 - miniCSize) && worldPos.y < (minY + channelSize * 2)) ||
					(worldPos.x > (minX + channelSize * 4 - miniCSize) && worldPos.x < (minX + channelSize * 4) &&
					worldPos.y > (minY + channelSize * 2) && worldPos.y < (minY + channelSize * 2 + miniCSize)))
				{
					PayChips(59, selectedChips);
				}
				else if (worldPos.x > minX && worldPos.x < (minX + channelSize) && // 123
					worldPos.y > minY && worldPos.y < (minY + channelSize))
				{
					// Whole cells from the bottom row up: the row from y −3.1 to −1.8 maps columns
					// to 123, 36, 24, 35, 41 and 456. The rows above follow the same column
					// layout, and channel 11 spans two columns of the top row.
					PayChips(123, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize) && worldPos.x < (minX + channelSize * 2) && // 36
					worldPos.y > minY && worldPos.y < (minY + channelSize))
				{
					PayChips(36, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 2) && worldPos.x < (minX + channelSize * 3) && // 24
					worldPos.y > minY && worldPos.y < (minY + channelSize))
				{
					PayChips(24, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 3) && worldPos.x < (minX + channelSize * 4) && // 35
					worldPos.y > minY && worldPos.y < (minY + channelSize))
				{
					PayChips(35, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 4) && worldPos.x < (minX + channelSize * 5) && // 41
					worldPos.y > minY && worldPos.y < (minY + channelSize))
				{
					PayChips(41, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 5) && worldPos.x < (minX + channelSize * 6) && // 456
					worldPos.y > minY && worldPos.y < (minY + channelSize))
				{
					PayChips(456, selectedChips);
				}
				else if (worldPos.x > minX && worldPos.x < (minX + channelSize) && // 25
					worldPos.y > (minY + channelSize) && worldPos.y < (minY + channelSize * 2))
				{
					PayChips(25, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize) && worldPos.x < (minX + channelSize * 2) && // 2
					worldPos.y > (minY + channelSize) && worldPos.y < (minY + channelSize * 2))
				{
					PayChips(2, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 2) && worldPos.x < (minX + channelSize * 3) && // 3
					worldPos.y > (minY + channelSize) && worldPos.y < (minY + channelSize * 2))
				{
					PayChips(3, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 3) && worldPos.x < (minX + channelSize * 4) && // 4
					worldPos.y > (minY + channelSize) && worldPos.y < (minY + channelSize * 2))
				{
					PayChips(4, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 4) && worldPos.x < (minX + channelSize * 5) && // 5
					worldPos.y > (minY + channelSize) && worldPos.y < (minY + channelSize * 2))
				{
					PayChips(5, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 5) && worldPos.x < (minX + channelSize * 6) && // 52
					worldPos.y > (minY + channelSize) && worldPos.y < (minY + channelSize * 2))
				{
					PayChips(52, selectedChips);
				}
				else if (worldPos.x > (minX) && worldPos.x < (minX + channelSize) && // 16
					worldPos.y > (minY + channelSize * 2) && worldPos.y < (minY + channelSize * 3))
				{
					PayChips(16, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize) && worldPos.x < (minX + channelSize * 2) && // 1
					worldPos.y > (minY + channelSize * 2) && worldPos.y < (minY + channelSize * 3))
				{
					PayChips(1, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 2) && worldPos.x < (minX + channelSize * 3) && // 0
					worldPos.y > (minY + channelSize * 2) && worldPos.y < (minY + channelSize * 3))
				{
					PayChips(0, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 3) && worldPos.x < (minX + channelSize * 4) && // 9
					worldPos.y > (minY + channelSize * 2) && worldPos.y < (minY + channelSize * 3))
				{
					PayChips(9, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 4) && worldPos.x < (minX + channelSize * 5) && // 6
					worldPos.y > (minY + channelSize * 2) && worldPos.y < (minY + channelSize * 3))
				{
					PayChips(6, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 5) && worldPos.x < (minX + channelSize * 6) && // 61
					worldPos.y > (minY + channelSize * 2) && worldPos.y < (minY + channelSize * 3))
				{
					PayChips(61, selectedChips);
				}
				else if (worldPos.x > (minX) && worldPos.x < (minX + channelSize) && // 15
					worldPos.y > (minY + channelSize * 3) && worldPos.y < (minY + channelSize * 4))
				{
					PayChips(15, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize) && worldPos.x < (minX + channelSize * 2) && // 50
					worldPos.y > (minY + channelSize * 3) && worldPos.y < (minY + channelSize * 4))
				{
					PayChips(50, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 2) && worldPos.x < (minX + channelSize * 4) && // 11
					worldPos.y > (minY + channelSize * 3) && worldPos.y < (minY + channelSize * 4))
				{
					PayChips(11, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 4) && worldPos.x < (minX + channelSize * 5) && // 60
					worldPos.y > (minY + channelSize * 3) && worldPos.y < (minY + channelSize * 4))
				{
					PayChips(60, selectedChips);
				}
				else if (worldPos.x > (minX + channelSize * 5) && worldPos.x < (minX + channelSize * 6) && // 62
					worldPos.y > (minY + channelSize * 3) && worldPos.y < (minY + channelSize * 4))
				{
					PayChips(62, selectedChips);
				}
				/*======= Select Chip =End= */
			}
			else
			{
				// Outside the board box, a 2D raycast at the click point finds the tagged seat
				// objects PS1 to PS8.
				RaycastHit2D hit = Physics2D.Raycast(worldPos, Vector2.zero);
				if (hit)
				{
					Debug.Log(hit.transform.gameObject.tag);
					string clickedTag = hit.transform.gameObject.tag;
					// An unseated, ready player sits in the clicked free seat, with the nickname
					// parsed as the numeric player id. Every other case, including not yet ready,
					// opens the seat's info instead unless a shrug panel is up.
					if (isSit == false && isReadytoSit == true)
					{
						long myPid = Int64.Parse(PhotonNetwork.player.NickName);
						if (clickedTag.Equals("PS1"))
						{
							if (!playerScript.IsSlotAvaliable(1))
							{
								return;
							}
							if (isChallenge == false)
							{
								// Buffered, so players who join later also see the seat taken; the
								// challenge variant also carries the challenge balance.
								m_PhotonView.RPC("AnotherSit", PhotonTargets.OthersBuffered, 1, myPid);
								playerScript.Sit(1, myPid);
							}
							else // For Challenge
							{
								m_PhotonView.RPC("AnotherSitChallenge", PhotonTargets.OthersBuffered, 1, myPid, (long)chlChips);
								playerScript.SitChallenge(1, myPid, chlChips);
							}
							isSit = playerScript.isSit;
							UpdatePlayUI();

							// Set Custom Properties
							ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
							setCustomProp[SlotIDKey] = 1;
							PhotonNetwork.player.SetCustomProperties(setCustomProp);
						}
						else if (clickedTag.Equals("PS2"))
						{
							if (!playerScript.IsSlotAvaliable(2))
							{
								return;
							}
							if (isChallenge == false)
							{
								m_PhotonView.RPC("AnotherSit", PhotonTargets.OthersBuffered, 2, myPid);
								playerScript.Sit(2, myPid);
							}
							else // For Challenge
							{
								m_PhotonView.RPC("AnotherSitChallenge", PhotonTargets.OthersBuffered, 2, myPid, (long)chlChips);
								playerScript.SitChallenge(2, myPid, chlChips);
							}
							isSit = playerScript.isSit;
							UpdatePlayUI();

							// Set Custom Properties
							ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
							setCustomProp[SlotIDKey] = 2;
							PhotonNetwork.player.SetCustomProperties(setCustomProp);
						}
						else if (clickedTag.Equals("PS3"))
						{
							if (!playerScript.IsSlotAvaliable(3))
							{
								return;
							}
							if (isChallenge == false)
							{
								m_PhotonView.RPC("AnotherSit", PhotonTargets.OthersBuffered, 3, myPid);
								playerScript.Sit(3, myPid);
							}
							else // For Challenge
							{
								m_PhotonView.RPC("AnotherSitChallenge", PhotonTargets.OthersBuffered, 3, myPid, (long)chlChips);
								playerScript.SitChallenge(3, myPid, chlChips);
							}
							isSit = playerScript.isSit;
							UpdatePlayUI();

							// Set Custom Properties
							ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
							setCustomProp[SlotIDKey] = 3;
							PhotonNetwork.player.SetCustomProperties(setCustomProp);
						}
						else if (clickedTag.Equals("PS4"))
						{
							if (!playerScript.IsSlotAvaliable(4))
							{
								return;
							}
							if (isChallenge == false)
							{
								m_PhotonView.RPC("AnotherSit", PhotonTargets.OthersBuffered, 4, myPid);
								playerScript.Sit(4, myPid);
							}
							else // For Challenge
							{
								m_PhotonView.RPC("AnotherSitChallenge", PhotonTargets.OthersBuffered, 4, myPid, (long)chlChips);
								playerScript.SitChallenge(4, myPid, chlChips);
							}
							isSit = playerScript.isSit;
							UpdatePlayUI();

							// Set Custom Properties
							ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
							setCustomProp[SlotIDKey] = 4;
							PhotonNetwork.player.SetCustomProperties(setCustomProp);
						}
						else if (clickedTag.Equals("PS5"))
						{
							if (!playerScript.IsSlotAvaliable(5))
							{
								return;
							}
							if (isChallenge == false)
							{
								m_PhotonView.RPC("AnotherSit", PhotonTargets.OthersBuffered, 5, myPid);
								playerScript.Sit(5, myPid);
							}
							else // For Challenge
							{
								m_PhotonView.RPC("AnotherSitChallenge", PhotonTargets.OthersBuffered, 5, myPid, (long)chlChips);
								playerScript.SitChallenge(5, myPid, chlChips);
							}
							isSit = playerScript.isSit;
							UpdatePlayUI();

							// Set Custom Properties
							ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
							setCustomProp[SlotIDKey] = 5;
							PhotonNetwork.player.SetCustomProperties(setCustomProp);
						}
						else if (clickedTag.Equals("PS6"))
						{
							if (!playerScript.IsSlotAvaliable(6))
							{
								return;
							}
							if (isChallenge == false)
							{
								m_PhotonView.RPC("AnotherSit", PhotonTargets.OthersBuffered, 6, myPid);
								playerScript.Sit(6, myPid);
							}
							else // For Challenge
							{
								m_PhotonView.RPC("AnotherSitChallenge", PhotonTargets.OthersBuffered, 6, myPid, (long)chlChips);
								playerScript.SitChallenge(6, myPid, chlChips);
							}
							isSit = playerScript.isSit;
							UpdatePlayUI();

							// Set Custom Properties
							ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
							setCustomProp[SlotIDKey] = 6;
							PhotonNetwork.player.SetCustomProperties(setCustomProp);
						}
						else if (clickedTag.Equals("PS7"))
						{
							if (!playerScript.IsSlotAvaliable(7))
							{
								return;
							}
							if (isChallenge == false)
							{
								m_PhotonView.RPC("AnotherSit", PhotonTargets.OthersBuffered, 7, myPid);
								playerScript.Sit(7, myPid);
							}
							else // For Challenge
							{
								m_PhotonView.RPC("AnotherSitChallenge", PhotonTargets.OthersBuffered, 7, myPid, (long)chlChips);
								playerScript.SitChallenge(7, myPid, chlChips);
							}
							isSit = playerScript.isSit;
							UpdatePlayUI();

							// Set Custom Properties
							ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
							setCustomProp[SlotIDKey] = 7;
							PhotonNetwork.player.SetCustomProperties(setCustomProp);
						}
						else if (clickedTag.Equals("PS8"))
						{
							if (!playerScript.IsSlotAvaliable(8))
							{
								return;
							}
							if (isChallenge == false)
							{
								m_PhotonView.RPC("AnotherSit", PhotonTargets.OthersBuffered, 8, myPid);
								playerScript.Sit(8, myPid);
							}
							else // For Challenge
							{
								m_PhotonView.RPC("AnotherSitChallenge", PhotonTargets.OthersBuffered, 8, myPid, (long)chlChips);
								playerScript.SitChallenge(8, myPid, chlChips);
							}
							isSit = playerScript.isSit;
							UpdatePlayUI();

							// Set Custom Properties
							ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
							setCustomProp[SlotIDKey] = 8;
							PhotonNetwork.player.SetCustomProperties(setCustomProp);
						}
					}
					else
					{
						Debug.Log("You had already sit");
						if (clickedTag.Equals("PS1"))
						{
							if (pnShrugListGO.activeSelf == true || pnShrugSuggestionGO.activeSelf == true)
							{
								return;
							}
							playerScript.ViewInfo(1);
						}
						else if (clickedTag.Equals("PS2"))
						{
							if (pnShrugListGO.activeSelf == true || pnShrugSuggestionGO.activeSelf == true)
							{
								return;
							}
							playerScript.ViewInfo(2);
						}
						else if (clickedTag.Equals("PS3"))
						{
							if (pnShrugListGO.activeSelf == true || pnShrugSuggestionGO.activeSelf == true)
							{
								return;
							}
							playerScript.ViewInfo(3);
						}
						else if (clickedTag.Equals("PS4"))
						{
							if (pnShrugListGO.activeSelf == true || pnShrugSuggestionGO.activeSelf == true)
							{
								return;
							}
							playerScript.ViewInfo(4);
						}
						else if (clickedTag.Equals("PS5"))
						{
							if (pnShrugListGO.activeSelf == true || pnShrugSuggestionGO.activeSelf == true)
							{
								return;
							}
							playerScript.ViewInfo(5);
						}
						else if (clickedTag.Equals("PS6"))
						{
							if (pnShrugListGO.activeSelf == true || pnShrugSuggestionGO.activeSelf == true)
							{
								return;
							}
							playerScript.ViewInfo(6);
						}
						else if (clickedTag.Equals("PS7"))
						{
							if (pnShrugListGO.activeSelf == true || pnShrugSuggestionGO.activeSelf == true)
							{
								return;
							}
							playerScript.ViewInfo(7);
						}
						else if (clickedTag.Equals("PS8"))
						{
							if (pnShrugListGO.activeSelf == true || pnShrugSuggestionGO.activeSelf == true)
							{
								return;
							}
							playerScript.ViewInfo(8);
						}
					}
				}
			}
		}
	}

	public int FindChipIndexById(int id)
	{
		// Returns −1 when no chip has that id.
		return Array.FindIndex(myChips, c => c.id == id);
	}

	public int FindChipIdByValue(long val)
	{
		// Scans every chip and keeps the last one whose value fits, or 0 if none does. With values
		// 100, 500, 1000 and 5000 and val 700 it returns the 500 chip's id.
		int foundId = 0;
		int tempListCount = myChips.Length;
		int i;
		for (i = 0; i < tempListCount; i++)
		{
			if (myChips[i].value <= val)
			{
				foundId = myChips[i].id;
			}
		}

		return foundId;
	}

	void UpdateChipTypeUI(int index)
	{
		// An unaffordable chip leaves the current selection and sprites untouched. Otherwise the
		// chosen chip gets its selected sprite and becomes selectedChips, and every other chip
		// reverts.
		if (isChallenge == false && myChips[index].value > ownPlayer.chips)
		{
			return;
		}
		else if (isChallenge == true && myChips[index].value > chlChips) // For Challenge
		{
			return;
		}
		int totalChips = myChips.Length;
		int i;
		for (i = 0; i < totalChips; i++)
		{
			if (i == index)
			{
				myChips[i].btnChip.image.sprite = myChips[i].imageSelected;
				selectedChips = myChips[i].value;
			}
			else
			{
				myChips[i].btnChip.image.sprite = myChips[i].image;
			}
		}
	}

	void ClearChipTypeUI()
	{
		int totalChips = myChips.Length;
		int i;
		for (i = 0; i < totalChips; i++)
		{
			myChips[i].btnChip.image.sprite = myChips[i].image;
		}
	}

	public void ChangeSelectedChipsByBtn(int id)
	{
		int index = FindChipIndexById(id);
		UpdateChipTypeUI(index);
	}

	void PayMoney(Vector2 position)
	{
	}

	public void BackToLobby()
	{
		// Leave the room only if still in it; the table object is destroyed either way before the
		// lobby loads.
		if (PhotonNetwork.inRoom)
		{
			PhotonNetwork.LeaveRoom(true);
		}
		Destroy(gameObject);
		SceneManager.LoadScene("lobbyScene");
	}

	public void BackToMenu()
	{
		// Blocked while input is locked near the open, since Separator below would otherwise
		// return stakes then.
		if (isStopGetPlayerInput == true)
		{
			return;
		}
		// Shows the interstitial from GoogleAdsManagerMP when loaded, and otherwise the Unity Ads
		// default zone if ready. The table then frees the seat, pauses Update, leaves the room and
		// loads the lobby one second later.
		if (GoogleAdsManagerMP.admobinstance != null && GoogleAdsManagerMP.admobinstance.interstitial.IsLoaded())
		{
			GoogleAdsManagerMP.admobinstance.interstitial.Show();
		}
		else
		{
			if (Advertisement.IsReady(DataManager.unityDefaultZone))
			{
				Advertisement.Show(DataManager.unityDefaultZone, new ShowOptions()
				{
					resultCallback = result =>
					{
						Debug.Log(result.ToString());
					}
				});
			}
		}

		Separator();
		isPauseGame = true;
		PhotonNetwork.LeaveRoom(true);
		Invoke("BackToLobby", 1f);
	}

	void LoadMainScene()
	{
		Destroy(gameObject);
		SceneManager.LoadScene("MainScene");
	}

	public void SetShowHideStatic()
	{
		if (isShowHistory == false)
		{
			historyGroup.SetActive(true);
			isShowHistory = true;
		}
		else
		{
			historyGroup.SetActive(false);
			isShowHistory = false;
		}
	}

	public void ManualOpenKratip()
	{
		// Starts the manual open countdown from zero and hides the open and rin buttons.
		isClickOpen = true;
		mnTimer = 0f;
		btnMNOpen.gameObject.SetActive(false);
		btnMNRin.gameObject.SetActive(false);
	}

	void ShowBtnManual()
	{
		btnMNOpen.gameObject.SetActive(true);
		btnMNRin.gameObject.SetActive(true);
	}

	void SetSelectChipTextAndValue(int lv)
	{
		// Levels 1 to 4 copy label, button text and value for the first four chips from
		// DataManager's tables; any other level changes nothing.
		if (lv == 1)
		{
			myChips[0].text = DataManager.chipLv1Arr[0];
			myChips[1].text = DataManager.chipLv1Arr[1];
			myChips[2].text = DataManager.chipLv1Arr[2];
			myChips[3].text = DataManager.chipLv1Arr[3];
			myChips[0].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv1Arr[0];
			myChips[1].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv1Arr[1];
			myChips[2].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv1Arr[2];
			myChips[3].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv1Arr[3];
			myChips[0].value = DataManager.valChipLv1Arr[0];
			myChips[1].value = DataManager.valChipLv1Arr[1];
			myChips[2].value = DataManager.valChipLv1Arr[2];
			myChips[3].value = DataManager.valChipLv1Arr[3];
		}
		else if (lv == 2)
		{
			myChips[0].text = DataManager.chipLv2Arr[0];
			myChips[1].text = DataManager.chipLv2Arr[1];
			myChips[2].text = DataManager.chipLv2Arr[2];
			myChips[3].text = DataManager.chipLv2Arr[3];
			myChips[0].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv2Arr[0];
			myChips[1].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv2Arr[1];
			myChips[2].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv2Arr[2];
			myChips[3].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv2Arr[3];
			myChips[0].value = DataManager.valChipLv2Arr[0];
			myChips[1].value = DataManager.valChipLv2Arr[1];
			myChips[2].value = DataManager.valChipLv2Arr[2];
			myChips[3].value = DataManager.valChipLv2Arr[3];
		}
		else if (lv == 3)
		{
			myChips[0].text = DataManager.chipLv3Arr[0];
			myChips[1].text = DataManager.chipLv3Arr[1];
			myChips[2].text = DataManager.chipLv3Arr[2];
			myChips[3].text = DataManager.chipLv3Arr[3];
			myChips[0].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv3Arr[0];
			myChips[1].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv3Arr[1];
			myChips[2].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv3Arr[2];
			myChips[3].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv3Arr[3];
			myChips[0].value = DataManager.valChipLv3Arr[0];
			myChips[1].value = DataManager.valChipLv3Arr[1];
			myChips[2].value = DataManager.valChipLv3Arr[2];
			myChips[3].value = DataManager.valChipLv3Arr[3];
		}
		else if (lv == 4)
		{
			myChips[0].text = DataManager.chipLv4Arr[0];
			myChips[1].text = DataManager.chipLv4Arr[1];
			myChips[2].text = DataManager.chipLv4Arr[2];
			myChips[3].text = DataManager.chipLv4Arr[3];
			myChips[0].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv4Arr[0];
			myChips[1].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv4Arr[1];
			myChips[2].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv4Arr[2];
			myChips[3].btnChip.GetComponentInChildren<Text>().text = DataManager.chipLv4Arr[3];
			myChips[0].value = DataManager.valChipLv4Arr[0];
			myChips[1].value = DataManager.valChipLv4Arr[1];
			myChips[2].value = DataManager.valChipLv4Arr[2];
			myChips[3].value = DataManager.valChipLv4Arr[3];
		}
	}

	void CheckAndChangeSelectChip()
	{
		// Lowers the chip level to fit the balance. Below level 3's smallest chip but at least
		// level 2's, it goes to level 2; below level 2's smallest, it goes to level 1; each change
		// is saved. It never raises the level.
		if (ownPlayer.chips < DataManager.valChipLv3Arr[0] && ownPlayer.chips >= DataManager.valChipLv2Arr[0] && levelChip > 2)
		{
			levelChip = 2;
			SetSelectChipTextAndValue(levelChip);
			DataManager.SaveChipLevel(levelChip);
		}
		else if (ownPlayer.chips < DataManager.valChipLv2Arr[0] && levelChip > 1)
		{
			levelChip = 1;
			SetSelectChipTextAndValue(levelChip);
			DataManager.SaveChipLevel(levelChip);
		}
	}

	void StartChangeSelectChip()
	{
		// Same lowering as CheckAndChangeSelectChip, but when no lowering applies it still
		// reapplies the current level's chips.
		if (ownPlayer.chips < DataManager.valChipLv3Arr[0] && ownPlayer.chips >= DataManager.valChipLv2Arr[0] && levelChip > 2)
		{
			levelChip = 2;
			SetSelectChipTextAndValue(levelChip);
			DataManager.SaveChipLevel(levelChip);
		}
		else if (ownPlayer.chips < DataManager.valChipLv2Arr[0] && levelChip > 1)
		{
			levelChip = 1;
			SetSelectChipTextAndValue(levelChip);
			DataManager.SaveChipLevel(levelChip);
		}
		else
		{
			SetSelectChipTextAndValue(levelChip);
		}
	}

	public void StartRinKratip()
	{
		// Refused while the player has chips on the board or a tilt is still running.
		if (totalPayChips > 0 || timerRin > 0f)
		{
			return;
		}
		if (SoundManager.instance != null)
		{
			SoundManager.instance.RandomizeSfx(audioRins);
		}
		canRinKratip = true;
		btnMNRin.gameObject.SetActive(false);
	}

	void RinKratip()
	{
		if (canRinKratip == false)
		{
			return;
		}
		// Tilts the kratip about x at 90 degrees per second until it passes 45, clamped to ±46,
		// and holds it there. After 2 seconds rotation and state reset; the tilt reaches 45 after
		// about half a second.
		float timeRolling = 2f;
		timerRin += Time.deltaTime;
		if (timerRin < timeRolling)
		{
			if (euler.x < 45)
			{
				euler.x += 1f * rinSpeed * Time.deltaTime;
				euler.x = Mathf.Clamp(euler.x, -xLimit, xLimit);
				kratipScript.kratipObj.transform.eulerAngles = euler;
			}
		}
		else
		{
			kratipScript.kratipObj.transform.eulerAngles = Vector3.zero;
			euler = Vector3.zero;
			timerRin = 0f;
			canRinKratip = false;
		}
	}

	public void MNCloseKratip()
	{
		isClickClose = true;
		btnMNClose.gameObject.SetActive(false);
	}

	void ShowBtnMNClose()
	{
		btnMNClose.gameObject.SetActive(true);
	}

	void ActivateGameOver()
	{
		if (SoundManager.instance != null)
		{
			SoundManager.instance.RandomizeSfx(audioGameOvers);
		}
		// Hides the play panel, shows game over, and leaves through BackToMenu two seconds later.
		pnPlayObject.SetActive(false);
		panelMDGameOver.SetActive(true);
		Invoke("BackToMenu", 2f);
	}

	void FixForPreventCheater()
	{
		// Once intTimer is 7 or less before the open (countdown 2 or less), input locks for the
		// rest of the round. The master then draws again and publishes at once. Because the lock
		// stays set until RandomAndOpen, this runs once per round.
		if (isOpenKT == true)
		{
			return;
		}
		double timer = PhotonNetwork.time - StartTime;
		countTimer = timer % maxTime;
		int intTimer = maxTime - (int)countTimer;
		if (intTimer > 7 || isStopGetPlayerInput == true)
		{
			return;
		}
		isStopGetPlayerInput = true;
		if (PhotonNetwork.isMasterClient == true)
		{
			isRandomDice = false;
			if (isRandomDice == false)
			{
				RandomDice();
				isRandomDice = true;
			}
			SetIsRandomDiceValue();
			SetRandomDiceValue();
			Debug.Log("Rerandom dice!======");
		}
	}

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
	}


	/* For PunRPC Method */

	[PunRPC]
	void AnotherSit(int sid, long pid)
	{
		// Rebuilds the sitter's profile from their Photon player properties; GetPlayerData returns
		// null when no player with that id is in the room.
		PlayerMP data = GetPlayerData(pid);
		playerScript.AnotherSit(sid, pid, data);
	}

	[PunRPC]
	void AnotherRise(int sid)
	{
		playerScript.AnotherRise(sid);
	}

	[PunRPC]
	void PayChipMP(int cid, int amount, int sid, long pChips, bool isNewPay, long actionPid, long pidOrigin, int cidOrigin)
	{
		// Runs on every client, including the bettor. In shrug mode it also records the pay as a
		// ChannelPay with id 0, using the seat's name and avatar. UpdatePayList merges it with a
		// matching id-0 record, so repeated bets by one player on one channel become a single
		// amount.
		boardScript.AddChipsToChannelMP(cid, amount, sid, isNewPay);
		playerScript.UpdatePlayerChip(sid, pChips);

		if (gameMode != GameMode.Shrug)
		{
			return;
		}
		// For Shrug add to list
		int findSlotIndex = playerScript.FindPlayerSlotIndexByPId(actionPid);
		string playerName = playerScript.players[findSlotIndex].txtPName.text;
		Sprite playerAvatar = playerScript.players[findSlotIndex].imgPlayer.GetComponent<SpriteRenderer>().sprite;
		int findChannelIndex = boardScript.findChannelIndexById(cid);
		int xMulti = boardScript.channelBoard[findChannelIndex].xMultiply;
		ChannelPay cpay = new ChannelPay(0, actionPid, playerAvatar, playerName, cid, amount, xMulti, false, 0, pidOrigin, cidOrigin, null, false);
		UpdatePayList(true, cpay, false, false);
	}

	[PunRPC]
	void RemoveChipMP(int cid, int amount, int sid, long pChips)
	{
		// Takes a returned bet off the board on every client; the sender has already refunded
		// itself in PayBackChip.
		boardScript.RemoveChipsFromChannelMP(cid, amount);
		playerScript.UpdatePlayerChip(sid, pChips);
	}

	[PunRPC]
	void ShowProfitMP(int sid, int profits, long pChips)
	{
		playerScript.ShowResult(sid, profits);
		playerScript.UpdatePlayerChip(sid, pChips);
	}

	[PunRPC]
	void UpdatePlayerLevel(int sid, long exp)
	{
		playerScript.UpdatePlayerLevel(sid, exp);
	}

	/* End For PunRPC Method */


	/* For Photon Callback */

	public void OnMasterClientSwitched(PhotonPlayer player)
	{
		Debug.Log("OnMasterClientSwitched: " + player);
		// Any client that sees no start time starts the clock. The new master also makes sure it
		// has a draw and publishes it at once, instead of waiting for the next 10-frame publish.
		if (PhotonNetwork.room.CustomProperties.ContainsKey(StartTimeKey) == false)
		{
			// Master not initialized round timer, so we do it.
			Debug.Log("The new master starts a new round, cause we didn't start yet.");
			StartRoundNow();
		}
		if (PhotonNetwork.isMasterClient)
		{
			if (isRandomDice == false)
			{
				RandomDice();
				isRandomDice = true;
			}
			SetIsRandomDiceValue();
			SetRandomDiceValue();
		}
	}

	public void OnLeftRoom() // This gets called before the next level gets loaded.
	{
		Debug.Log("OnLeftRoom (local)");
	}

	public void OnDisconnectedFromPhoton()
	{
		Debug.Log("OnDisconnectedFromPhoton");
		// Mirrors Separator: stakes return, the seat is freed for others, and SlotID goes back to
		// 0 before the table is destroyed.
		if (isSit == true)
		{
			PayBackChip();
			m_PhotonView.RPC("AnotherRise", PhotonTargets.OthersBuffered, playerScript.ownPlayerSlot.id);
			playerScript.Rise();
			isSit = playerScript.isSit;
			UpdatePlayUI();
			// Set Custom Properties
			ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
			setCustomProp[SlotIDKey] = 0;
			PhotonNetwork.player.SetCustomProperties(setCustomProp);
		}
		Destroy(gameObject);
		SceneManager.LoadScene("lobbyScene");
	}

	public void OnPhotonInstantiate(PhotonMessageInfo info)
	{
		Debug.Log("OnPhotonInstantiate " + info.sender);    // you could use this info to store this or react
	}

	public void OnPhotonPlayerConnected(PhotonPlayer player)
	{
		Debug.Log("OnPhotonPlayerConnected: " + player);
		if (isChallenge == true && isChallengeReady == false)
		{
			UpdateWaitingRoomPlayer();
		}
	}

	public void OnPhotonPlayerDisconnected(PhotonPlayer player)
	{
		Debug.Log("OnPlayerDisconneced: " + player);
		// Frees the leaving player's seat by their numeric nickname. In a challenge lobby the
		// count refreshes; mid-match with one player or fewer left, numRound is forced to maxRound
		// so CheckWinner ends the match at once.
		playerScript.AnotherRiseByPid(Int64.Parse(player.NickName));
		if (isChallenge == true && isChallengeReady == false)
		{
			UpdateWaitingRoomPlayer();
		}
		// For Challenge
		else if (isChallenge == true && isChallengeReady == true && PhotonNetwork.playerList.Length <= 1)
		{
			numRound = maxRound;
			CheckWinner();
		}
	}

	public void OnFailedToConnectToPhoton()
	{
		Debug.Log("OnFailedToConnectToPhoton");
		Destroy(gameObject);
		SceneManager.LoadScene("lobbyScene");
	}

	public void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
	{
		// Every client follows start-time changes, so a restarted clock realigns all timers.
		// Non-masters also copy the dice indexes as soon as the master publishes them, in addition
		// to the polling in AutoRandomDice.
		if (propertiesThatChanged.ContainsKey(StartTimeKey))
		{
			StartTime = (double)propertiesThatChanged[StartTimeKey];
		}

		if (!PhotonNetwork.isMasterClient)
		{
			// Cause we can't get start time, so we get this instead.
			if (propertiesThatChanged.ContainsKey(Dice1Key))
			{
				numRnd1 = (int)propertiesThatChanged[Dice1Key];
			}

			if (propertiesThatChanged.ContainsKey(Dice2Key))
			{
				numRnd2 = (int)propertiesThatChanged[Dice2Key];
			}

			if (propertiesThatChanged.ContainsKey(Dice3Key))
			{
				numRnd3 = (int)propertiesThatChanged[Dice3Key];
			}
		}
	}

	/* End For Photon Callback */


	/* For Auto Random & Open Dice Value */

	public void StartRoundNow()
	{
		// Skips while the network time still reads almost zero. Otherwise the current network time
		// becomes st, and through OnPhotonCustomRoomPropertiesChanged every client's round
		// restarts at intTimer = maxTime.
		if (PhotonNetwork.time < 0.0001f)
		{
			return;
		}

		ExitGames.Client.Photon.Hashtable startTimeProp = new ExitGames.Client.Photon.Hashtable();
		startTimeProp[StartTimeKey] = PhotonNetwork.time;
		PhotonNetwork.room.SetCustomProperties(startTimeProp);
	}

	public void GetRoundNow()
	{
		// Get round time
		if (PhotonNetwork.room.CustomProperties.ContainsKey(StartTimeKey))
		{
			// The cast needs st to hold a double, as StartRoundNow writes it.
			StartTime = (double)PhotonNetwork.room.CustomProperties[StartTimeKey];
		}
		else
		{
			// This means the host has not yet initialised stuffs so let's re-schedule calling this.
			if (isRecallRoundNow == true)
			{
				return;
			}
			// If the master has not written st yet, this tries once more after a second; the flag
			// is never cleared, so only one retry happens over the table's lifetime.
			isRecallRoundNow = true;
			Invoke("GetRoundNow", 1f);
		}
	}

	private void SetRandomDiceValue()
	{
		// Publishes only a real draw, writing ird true with the three indexes in one property set.
		if (isRandomDice == false)
		{
			return;
		}

		ExitGames.Client.Photon.Hashtable randomDiceProp = new ExitGames.Client.Photon.Hashtable();
		randomDiceProp[IsRandomDiceKey] = isRandomDice;
		randomDiceProp[Dice1Key] = numRnd1;
		randomDiceProp[Dice2Key] = numRnd2;
		randomDiceProp[Dice3Key] = numRnd3;
		PhotonNetwork.room.SetCustomProperties(randomDiceProp);
	}

	private void GetRandomDiceValue()
	{
		if (PhotonNetwork.room.CustomProperties.ContainsKey(Dice1Key))
		{
			numRnd1 = (int)PhotonNetwork.room.CustomProperties[Dice1Key];
		}
		if (PhotonNetwork.room.CustomProperties.ContainsKey(Dice2Key))
		{
			numRnd2 = (int)PhotonNetwork.room.CustomProperties[Dice2Key];
		}
		if (PhotonNetwork.room.CustomProperties.ContainsKey(Dice3Key))
		{
			numRnd3 = (int)PhotonNetwork.room.CustomProperties[Dice3Key];
		}
	}

	void SetIsRandomDiceValue()
	{
		ExitGames.Client.Photon.Hashtable isRandomValProp = new ExitGames.Client.Photon.Hashtable();
		isRandomValProp[IsRandomDiceKey] = true;
		PhotonNetwork.room.SetCustomProperties(isRandomValProp);
	}

	private bool GetIsRandomDiceValue()
	{
		// Returns false when the key is absent, which non-masters treat as no draw yet.
		if (PhotonNetwork.room.CustomProperties.ContainsKey(IsRandomDiceKey) && (bool)PhotonNetwork.room.CustomProperties[IsRandomDiceKey])
		{
			return true;
		}
		return false;
	}

	void ResetIsRandomDiceValue()
	{
		ExitGames.Client.Photon.Hashtable isRandomValProp = new ExitGames.Client.Photon.Hashtable();
		isRandomValProp[IsRandomDiceKey] = false;
		PhotonNetwork.room.SetCustomProperties(isRandomValProp);
	}

	private void SwitchHost()
	{
		// Finds the master in the player list; only the player right after it, wrapping from the
		// last to index 0, makes itself master, and any other client stops looking. With players
		// [A, B, C] and master C, only A promotes itself.
		PhotonPlayer[] playerList = PhotonNetwork.playerList;
		PhotonPlayer masterPlayer = PhotonNetwork.masterClient;
		int playerNum = playerList.Length;
		int i;
		for (i = 0; i < playerNum; i++)
		{
			if (playerList[i] == masterPlayer)
			{
				if (i < playerNum - 1)
				{
					if (PhotonNetwork.player == playerList[i + 1])
					{
						PhotonNetwork.SetMasterClient(playerList[i + 1]);
					}
					else
					{
						break;
					}
				}
				else
				{
					if (PhotonNetwork.player == playerList[0])
					{
						PhotonNetwork.SetMasterClient(playerList[0]);
					}
					else
					{
						break;
					}
				}
			}
		}
	}
	/* End For Auto Random & Open Dice Value */


	/* For Custom Player Data */

	public void CustomDataLoad()
	{
		CombuMyUser localUser = (CombuMyUser)CombuManager.localUser;
		List<ProfilePlatform> platforms = localUser.platforms;
		// The Combu chip balance is stored encrypted with actChipsKey; decrypted, it replaces
		// ownPlayer.chips outright.
		ObscuredLong actChips = ObscuredLong.Decrypt(localUser.chips, DataManager.actChipsKey);

		playerScript.ownPid = Int64.Parse(localUser.id);
		playerScript.ownPlayer.id = Int64.Parse(localUser.id);
		// customData values are stored as text and parsed, so each key must be present and numeric
		// where parsed.
		playerScript.ownPlayer.name = localUser.customData[NameKey].ToString();
		playerScript.ownPlayer.chips = actChips;
		playerScript.ownPlayer.diamonds = Int32.Parse(localUser.customData[DiamondKey].ToString());
		playerScript.ownPlayer.playCount = Int32.Parse(localUser.customData[PlaycountKey].ToString());
		playerScript.ownPlayer.winCount = Int32.Parse(localUser.customData[WincountKey].ToString());
		playerScript.ownPlayer.experience = Int64.Parse(localUser.customData[ExperienceKey].ToString());
		// fbId takes the first linked platform's id, or an empty string when none is linked.
		if (platforms.Count > 0)
		{
			playerScript.ownPlayer.fbId = platforms[0].platformId;
		}
		else
		{
			playerScript.ownPlayer.fbId = "";
		}
		// After a level-up posted by CustomDataPost, the new balance and level are shown and sent
		// to other clients, and the bonus popup shows levelUpBonus. Clearing the flag makes this
		// happen once per level-up.
		if (isLevelUp == true)
		{
			if (isChallenge == false)
			{
				playerScript.ownPlayerSlot.txtPChips.text = actChips.ToString("N0");
				txtPlayerCoin.text = actChips.ToString("N0");
			}
			int playerSlotId = playerScript.ownPlayerSlot.id;
			long experience = playerScript.ownPlayer.experience;
			playerScript.UpdatePlayerLevel(playerSlotId, experience);
			m_PhotonView.RPC("UpdatePlayerLevel", PhotonTargets.Others, playerSlotId, experience);

			playerScript.ShowLevelUpBonus(levelUpBonus);
			isLevelUp = false;
		}
		ownPlayer = playerScript.ownPlayer;

		// Set Custom Properties
		ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
		// Publishes the profile so other clients can rebuild it. In challenge rooms ChipKey
		// carries chlChips, which CheckWinner compares across players.
		setCustomProp[NameKey] = localUser.customData[NameKey].ToString();
		if (isChallenge == false)
		{
			setCustomProp[ChipKey] = (long)actChips;
		}
		else
		{
			setCustomProp[ChipKey] = (long)chlChips; // For Challenge
		}
		setCustomProp[DiamondKey] = Int32.Parse(localUser.customData[DiamondKey].ToString());
		setCustomProp[PlaycountKey] = Int32.Parse(localUser.customData[PlaycountKey].ToString());
		setCustomProp[WincountKey] = Int32.Parse(localUser.customData[WincountKey].ToString());
		setCustomProp[ExperienceKey] = Int64.Parse(localUser.customData[ExperienceKey].ToString());
		if (platforms.Count > 0)
		{
			setCustomProp[FbIdKey] = platforms[0].platformId;
		}
		else
		{
			setCustomProp[FbIdKey] = "";
		}
		// Win counters are stored encrypted with actChipsKey2 and published decrypted.
		setCustomProp[WinRank1Key] = ObscuredInt.Decrypt(localUser.winrank1, DataManager.actChipsKey2);
		setCustomProp[WinRank2Key] = ObscuredInt.Decrypt(localUser.winrank2, DataManager.actChipsKey2);
		setCustomProp[WinRank3Key] = ObscuredInt.Decrypt(localUser.winrank3, DataManager.actChipsKey2);
		setCustomProp[WinChallenge1Key] = ObscuredInt.Decrypt(localUser.winchallenge1, DataManager.actChipsKey2);
		setCustomProp[WinChallenge2Key] = ObscuredInt.Decrypt(localUser.winchallenge2, DataManager.actChipsKey2);
		setCustomProp[WinChallenge3Key] = ObscuredInt.Decrypt(localUser.winchallenge3, DataManager.actChipsKey2);
		PhotonNetwork.player.SetCustomProperties(setCustomProp);
	}

	public void CustomDataPost(int profit, int score)
	{
		CombuMyUser user = (CombuMyUser)CombuManager.localUser;

		// Applies a settled round to the Combu user locally, then saves it with Update; playcount
		// rises on every call.
		user.playcount += 1;
		// A positive score outside challenge rooms counts a win, adds the score to experience and
		// pays any level bonus together with the profit. A profit of 3000 crossing from level 4 to
		// 5 adds 3000 + 50000.
		if (score > 0 && isChallenge == false) // For Challenge - Not Sum Chip
		{
			long oldExp = user.experience;
			long newExp = user.experience + score;
			ObscuredInt levelBonus = CheckLevelBonus(oldExp, newExp);
			if ((int)levelBonus > 0)
			{
				ObscuredLong actChips = ObscuredLong.Decrypt(user.chips, DataManager.actChipsKey);
				actChips += (profit + (int)levelBonus);
				user.chips = ObscuredLong.Encrypt(actChips, DataManager.actChipsKey);
				isLevelUp = true;
				levelUpBonus = levelBonus;
			}
			else
			{
				ObscuredLong actChips = ObscuredLong.Decrypt(user.chips, DataManager.actChipsKey);
				actChips += profit;
				user.chips = ObscuredLong.Encrypt(actChips, DataManager.actChipsKey);
			}
			user.wincount += 1;
			user.experience = newExp;
		}
		else
		{
			// With no positive score, or in a challenge room, only the profit is added as given,
			// including a negative one.
			ObscuredLong actChips = ObscuredLong.Decrypt(user.chips, DataManager.actChipsKey);
			actChips += profit;
			user.chips = ObscuredLong.Encrypt(actChips, DataManager.actChipsKey);
		}

		// On success CustomDataLoad re-reads the saved values and shows any level-up. On failure
		// only the level-up flag is dropped; the local user object keeps the changes made above.
		user.Update((bool success, string error) =>
		{
			if (success)
			{
				CustomDataLoad();
				Debug.Log("Post Success.");
			}
			else
			{
				Debug.Log("Post Fail : " + error);
				isLevelUp = false;
			}
		});
	}

	public IEnumerator GetPlayersData()
	{
		// Every other player with a non-zero SlotID is rebuilt from their properties and seated
		// locally, unless that seat is already taken here.
		PhotonPlayer[] playerList = PhotonNetwork.otherPlayers;
		int playerNum = playerList.Length;

		int i;
		for (i = 0; i < playerNum; i++)
		{
			ExitGames.Client.Photon.Hashtable pCustomProp = playerList[i].CustomProperties;
			if (pCustomProp.ContainsKey(SlotIDKey))
			{
				int sid = (int)pCustomProp[SlotIDKey];
				if (sid != 0)
				{
					PlayerMP player = new PlayerMP();
					player.id = Int64.Parse(playerList[i].NickName);
					player.name = (string)pCustomProp[NameKey];
					player.chips = (long)pCustomProp[ChipKey];
					player.diamonds = (int)pCustomProp[DiamondKey];
					player.playCount = (int)pCustomProp[PlaycountKey];
					player.winCount = (int)pCustomProp[WincountKey];
					player.experience = (long)pCustomProp[ExperienceKey];
					player.fbId = (string)pCustomProp[FbIdKey];
					player.winrank1 = (int)pCustomProp[WinRank1Key];
					player.winrank2 = (int)pCustomProp[WinRank2Key];
					player.winrank3 = (int)pCustomProp[WinRank3Key];
					player.winchallenge1 = (int)pCustomProp[WinChallenge1Key]; // For Challenge
					player.winchallenge2 = (int)pCustomProp[WinChallenge2Key]; // For Challenge
					player.winchallenge3 = (int)pCustomProp[WinChallenge3Key]; // For Challenge
					if (!playerScript.IsSlotAvaliable(sid))
					{
						continue;
					}
					playerScript.AnotherSit(sid, Int64.Parse(playerList[i].NickName), player);
				}
				Debug.Log("Player " + playerList[i].NickName + " : " + sid);
			}
		}
		Debug.Log("Num Other Player : " + playerList.Length);

		// A random 0–3 second wait before auto-sitting spreads out clients that load together;
		// isReadytoSit also unlocks manual seat clicks.
		float randomSec = UnityEngine.Random.Range(0f, 3f);
		yield return new WaitForSeconds(randomSec);
		isReadytoSit = true;
		AutoSit();
	}

	public static PlayerMP GetPlayerData(long pid)
	{
		// Matches by nickname parsed as the numeric id; returns null when no player matches.
		PhotonPlayer[] playerList = PhotonNetwork.playerList;
		int playerNum = playerList.Length;
		int i;
		for (i = 0; i < playerNum; i++)
		{
			if (Int64.Parse(playerList[i].NickName) == pid)
			{
				ExitGames.Client.Photon.Hashtable pCustomProp = playerList[i].CustomProperties;
				PlayerMP player = new PlayerMP();
				player.id = Int64.Parse(playerList[i].NickName);
				player.name = (string)pCustomProp[NameKey];
				player.chips = (long)pCustomProp[ChipKey];
				player.diamonds = (int)pCustomProp[DiamondKey];
				player.playCount = (int)pCustomProp[PlaycountKey];
				player.winCount = (int)pCustomProp[WincountKey];
				player.experience = (long)pCustomProp[ExperienceKey];
				player.fbId = (string)pCustomProp[FbIdKey];
				player.winrank1 = (int)pCustomProp[WinRank1Key];
				player.winrank2 = (int)pCustomProp[WinRank2Key];
				player.winrank3 = (int)pCustomProp[WinRank3Key];
				player.winchallenge1 = (int)pCustomProp[WinChallenge1Key]; // For Challenge
				player.winchallenge2 = (int)pCustomProp[WinChallenge2Key]; // For Challenge
				player.winchallenge3 = (int)pCustomProp[WinChallenge3Key]; // For Challenge
				return player;
			}
		}
		return null;
	}

	public void LeaderboardsScores()
	{
		CombuManager.platform.LoadScores(DataManager.leaderboardIds[0], scores =>
		{
			// Logs one line per score as "rank) name: value".
			if (scores.Length > 0)
			{
				string topScores = "";
				for (int i = 0; i < scores.Length; i++)
				{
					var score = (Combu.Score)scores[i];

					if (i > 0) topScores += "\n";
					topScores += string.Format("{0}) {1}: {2}", score.rank, score.user.userName, score.formattedValue);
				}
				Debug.Log(topScores);
			}
		});
	}

	public void LeaderboardsPost(int score)
	{
		// Scores of 0 or less are not reported, and the report's callback ignores the result.
		if (score <= 0)
		{
			return;
		}

		CombuManager.platform.ReportScore(score, DataManager.leaderboardIds[0], (success) =>
		{
		});
	}

	/* End For Custom Player Data */

	public void AutoSit()
	{
		// Takes the first free seat in slotNo order, announces it buffered to others and publishes
		// its SlotID; a player already seated does nothing.
		if (playerScript.isSit == true)
		{
			return;
		}
		int playerSlotTotal = playerScript.players.Length;
		int i;
		for (i = 0; i < playerSlotTotal; i++)
		{
			if (playerScript.players[slotNo[i]].isAvaliable == true)
			{
				long myPid = Int64.Parse(PhotonNetwork.player.NickName);
				int sid = playerScript.players[slotNo[i]].id;
				m_PhotonView.RPC("AnotherSit", PhotonTargets.OthersBuffered, sid, myPid);
				playerScript.Sit(sid, myPid);
				isSit = playerScript.isSit;
				UpdatePlayUI();

				// Set Custom Properties
				ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
				setCustomProp[SlotIDKey] = sid;
				PhotonNetwork.player.SetCustomProperties(setCustomProp);
				return;
			}
		}
	}

	public int CheckLevelBonus(long oldExp, long newExp)
	{
		// Each level gained pays 10000 times that level, so going from 3 to 5 gives 4 × 10000 + 5
		// × 10000 = 90000. No level change gives 0.
		int oldLv = LevelManager.GetLevel(oldExp);
		int newLv = LevelManager.GetLevel(newExp);
		if (oldLv == newLv)
		{
			return 0;
		}
		int diffLv = newLv - oldLv;
		int levelBonus = 0;
		int i;
		for (i = 0; i < diffLv; i++)
		{
			levelBonus = levelBonus + ((oldLv + i + 1) * 10000);
		}
		return levelBonus;
	}

	[PunRPC]
	void ShowChat(int sid, string msg)
	{
		playerScript.ShowChatMessage(sid, msg);
	}

	public void SendChatMessage()
	{
		// Empty input is ignored. The message shows locally first because the RPC targets Others,
		// which excludes the sender.
		if (String.IsNullOrEmpty(inputChatMessage.text))
		{
			return;
		}
		string msg = inputChatMessage.text;
		inputChatMessage.text = "";
		int sid = playerScript.ownPlayerSlot.id;
		playerScript.ShowChatMessage(sid, msg);
		m_PhotonView.RPC("ShowChat", PhotonTargets.Others, sid, msg);
	}

	public void ShowPanelChat()
	{
		pnChatGO.SetActive(true);
	}

	public void ClosePanelChat()
	{
		// Hides the panel 0.2 seconds later.
		Invoke("HidePanelChat", 0.2f);
	}

	void HidePanelChat()
	{
		pnChatGO.SetActive(false);
	}

	[PunRPC]
	void ShowEmotion(int sid, int eid)
	{
		playerScript.ShowEmotion(sid, eid);
	}

	public void SendEmotion(int eid)
	{
		// Shows locally, sends to others, and closes the panel 0.2 seconds later; SendWordart
		// follows the same steps.
		int sid = playerScript.ownPlayerSlot.id;
		playerScript.ShowEmotion(sid, eid);
		m_PhotonView.RPC("ShowEmotion", PhotonTargets.Others, sid, eid);
		Invoke("HidePanelEmotion", 0.2f);
	}

	public void ShowPanelEmotion()
	{
		pnEmotionGO.SetActive(true);
	}

	public void ClosePanelEmotion()
	{
		Invoke("HidePanelEmotion", 0.2f);
	}

	void HidePanelEmotion()
	{
		pnEmotionGO.SetActive(false);
	}

	[PunRPC]
	void ShowWordart(int sid, int wid)
	{
		playerScript.ShowWordart(sid, wid);
	}

	public void SendWordart(int wid)
	{
		int sid = playerScript.ownPlayerSlot.id;
		playerScript.ShowWordart(sid, wid);
		m_PhotonView.RPC("ShowWordart", PhotonTargets.Others, sid, wid);
		Invoke("HidePanelWordart", 0.2f);
	}

	public void ShowPanelWordart()
	{
		pnWordartGO.SetActive(true);
	}

	public void ClosePanelWordart()
	{
		Invoke("HidePanelWordart", 0.2f);
	}

	void HidePanelWordart()
	{
		pnWordartGO.SetActive(false);
	}

	// For Challenge Mode

	/* Challenge Region */
	public GameObject pnWaitingRoom;
	public Text txtWRTitle, txtWRDetail;
	public string[] textChallengeType;
	public GameObject pnChallengeFinish;
	public Text txtCHDetail;
	public string[] textChallengeResult;
	public Text txtChallengeRound;

	void InitChallenge()
	{
		// Every challenge type starts with a 100000 challenge balance; the type sets the lobby
		// size to 3, 5 or 8 and the texts. The rise button is hidden for the match.
		isChallenge = true;
		txtChallengeRound.gameObject.SetActive(true);

		btnRiseObject.SetActive(false);

		if (ApplicationModelMP.roomType == 11)
		{
			chlChips = 100000;
			txtWRDetail.text = textChallengeType[0];
			txtCHDetail.text = textChallengeResult[0];
			maxPlayer = 3;
		}
		else if (ApplicationModelMP.roomType == 12)
		{
			chlChips = 100000;
			txtWRDetail.text = textChallengeType[1];
			txtCHDetail.text = textChallengeResult[0];
			maxPlayer = 5;
		}
		else if (ApplicationModelMP.roomType == 13)
		{
			chlChips = 100000;
			txtWRDetail.text = textChallengeType[2];
			txtCHDetail.text = textChallengeResult[0];
			maxPlayer = 8;
		}

		ShowWaitingRoom();
	}

	void ShowWaitingRoom()
	{
		isChallengeReady = false;
		pnWaitingRoom.SetActive(true);
		// With enough players already here the match starts at once; otherwise the waiting room
		// shows the count.
		if (PhotonNetwork.playerList.Length >= maxPlayer)
		{
			StartChallengeGame();
		}
		else
		{
			UpdateWaitingRoomPlayer();
		}
	}

	void UpdateWaitingRoomPlayer()
	{
		int pNum = PhotonNetwork.playerList.Length;
		// The title shows joined over needed, such as "(2/3)", and reaching the needed count
		// starts the match.
		txtWRTitle.text = textChallengeType[3] + " (" + pNum + "/" + maxPlayer + ")";
		if (isChallengeReady == false && pNum >= maxPlayer)
		{
			StartChallengeGame();
		}
	}

	void StartChallengeGame()
	{
		// Closes and hides the room so no one else joins, seats everyone in a shared order, then
		// starts or reads the round clock.
		PhotonNetwork.room.IsVisible = false;
		PhotonNetwork.room.IsOpen = false;
		SitAllPlayers();
		isChallengeReady = true;
		pnWaitingRoom.SetActive(false);
		if (PhotonNetwork.isMasterClient)
		{
			StartRoundNow();
		}
		else
		{
			GetRoundNow();
		}
		// Passes the DataManager fee for this type to CustomDataPost as profit with score 0, which
		// adds it to the saved balance and counts a play.
		if (ApplicationModelMP.roomType == 11)
		{
			CustomDataPost(DataManager.feeChallenge1, 0);
		}
		else if (ApplicationModelMP.roomType == 12)
		{
			CustomDataPost(DataManager.feeChallenge2, 0);
		}
		else if (ApplicationModelMP.roomType == 13)
		{
			CustomDataPost(DataManager.feeChallenge3, 0);
		}
	}

	void SitAllPlayers()
	{
		PhotonPlayer[] playerList = PhotonNetwork.playerList;
		// Every client sorts the same player list by nickname, so all agree on the order; the
		// player at position i takes seat slotNo[i] + 1. For example, the third player (i = 2)
		// takes seat slotNo[2] + 1 = 2.
		Array.Sort(playerList, (x, y) => String.Compare(x.NickName, y.NickName));
		int playerNum = playerList.Length;
		int i;
		for (i = 0; i < playerNum; i++)
		{
			if (playerList[i] == PhotonNetwork.player)
			{
				ObscuredInt sid = slotNo[i] + 1;
				ObscuredLong myPid = Int64.Parse(PhotonNetwork.player.NickName);
				if (!playerScript.IsSlotAvaliable(sid))
				{
					return;
				}
				m_PhotonView.RPC("AnotherSitChallenge", PhotonTargets.OthersBuffered, (int)sid, (long)myPid, (long)chlChips);
				playerScript.SitChallenge(sid, myPid, chlChips);
				isSit = playerScript.isSit;
				UpdatePlayUI();

				// Set Custom Properties
				ExitGames.Client.Photon.Hashtable setCustomProp = new ExitGames.Client.Photon.Hashtable();
				setCustomProp[SlotIDKey] = (int)sid;
				PhotonNetwork.player.SetCustomProperties(setCustomProp);
			}
		}
		// Then seats the other players from their published SlotIDs.
		GetPlayersDataChallenge();
	}

	void CheckWinner()
	{
		// Runs only at or after maxRound. Each player's published ChipKey is read to find the
		// highest balance and count how many share it.
		if (numRound < maxRound)
		{
			return;
		}
		PhotonPlayer[] playerList = PhotonNetwork.playerList;
		isChallengeReady = false;
		if (playerList.Length == 0)
		{
			return;
		}
		ObscuredLong maxChips = 0;
		int playerNum = playerList.Length;
		int i;
		for (i = 0; i < playerNum; i++)
		{
			ObscuredLong playerChips = (long)playerList[i].CustomProperties[ChipKey];
			if (playerChips > maxChips)
			{
				maxChips = playerChips;
			}
		}
		ObscuredInt totalWinners = 0;
		for (i = 0; i < playerNum; i++)
		{
			if ((long)playerList[i].CustomProperties[ChipKey] == maxChips)
			{
				totalWinners++;
			}
		}
		ObscuredLong ownChips = (long)PhotonNetwork.player.CustomProperties[ChipKey];
		// A sole leader gets the full reward and a leaderboard entry. Tied leaders split it,
		// rounded down to a multiple of 1000: 100000 among 3 gives 33333, then 33000. Everyone
		// else gets the result text only.
		if (totalWinners == 1 && ownChips == maxChips)
		{
			if (ApplicationModelMP.roomType == 11)
			{
				txtCHDetail.text = textChallengeResult[0] + System.Environment.NewLine + DataManager.rewardChallenge1[0].ToString("N0") + textChallengeResult[1] + textChallengeResult[2];
				GiveChallengeReward(DataManager.rewardChallenge1[0], true);
				LeaderboardsPost(DataManager.rewardChallenge1[1]);
			}
			else if (ApplicationModelMP.roomType == 12)
			{
				txtCHDetail.text = textChallengeResult[0] + System.Environment.NewLine + DataManager.rewardChallenge2[0].ToString("N0") + textChallengeResult[1] + textChallengeResult[3];
				GiveChallengeReward(DataManager.rewardChallenge2[0], true);
				LeaderboardsPost(DataManager.rewardChallenge2[1]);
			}
			else if (ApplicationModelMP.roomType == 13)
			{
				txtCHDetail.text = textChallengeResult[0] + System.Environment.NewLine + DataManager.rewardChallenge3[0].ToString("N0") + textChallengeResult[1] + textChallengeResult[4];
				GiveChallengeReward(DataManager.rewardChallenge3[0], true);
				LeaderboardsPost(DataManager.rewardChallenge3[1]);
			}
		}
		else if (totalWinners > 1 && ownChips == maxChips)
		{
			if (ApplicationModelMP.roomType == 11)
			{
				ObscuredInt rewardChip = (int)DataManager.rewardChallenge1[0] / totalWinners;
				rewardChip -= (rewardChip % 1000);
				txtCHDetail.text = textChallengeResult[0] + System.Environment.NewLine + rewardChip.ToString("N0") + textChallengeResult[1];
				GiveChallengeReward(rewardChip, false);
			}
			else if (ApplicationModelMP.roomType == 12)
			{
				ObscuredInt rewardChip = (int)DataManager.rewardChallenge2[0] / totalWinners;
				rewardChip -= (rewardChip % 1000);
				txtCHDetail.text = textChallengeResult[0] + System.Environment.NewLine + rewardChip.ToString("N0") + textChallengeResult[1];
				GiveChallengeReward(rewardChip, false);
			}
			else if (ApplicationModelMP.roomType == 13)
			{
				ObscuredInt rewardChip = (int)DataManager.rewardChallenge3[0] / totalWinners;
				rewardChip -= (rewardChip % 1000);
				txtCHDetail.text = textChallengeResult[0] + System.Environment.NewLine + rewardChip.ToString("N0") + textChallengeResult[1];
				GiveChallengeReward(rewardChip, false);
			}
		}
		else
		{
			txtCHDetail.text = textChallengeResult[5];
		}
		pnChallengeFinish.SetActive(true);
		Debug.Log("Num Other Player : " + playerList.Length);
	}

	void GiveChallengeReward(int rChips, bool isSingleWin)
	{
		CombuMyUser user = (CombuMyUser)CombuManager.localUser;
		ObscuredLong actChips = ObscuredLong.Decrypt(user.chips, DataManager.actChipsKey);
		// A sole win also increments this type's encrypted win counter. The reward is added to the
		// encrypted balance and saved; "Loading..." replaces the result text until the save
		// reports back, and the text returns either way.
		if (isSingleWin == true)
		{
			if (ApplicationModelMP.roomType == 11)
			{
				ObscuredInt wincount = ObscuredInt.Decrypt(user.winchallenge1, DataManager.actChipsKey2);
				wincount += 1;
				user.winchallenge1 = ObscuredInt.Encrypt(wincount, DataManager.actChipsKey2);
			}
			else if (ApplicationModelMP.roomType == 12)
			{
				ObscuredInt wincount = ObscuredInt.Decrypt(user.winchallenge2, DataManager.actChipsKey2);
				wincount += 1;
				user.winchallenge2 = ObscuredInt.Encrypt(wincount, DataManager.actChipsKey2);
			}
			else if (ApplicationModelMP.roomType == 13)
			{
				ObscuredInt wincount = ObscuredInt.Decrypt(user.winchallenge3, DataManager.actChipsKey2);
				wincount += 1;
				user.winchallenge3 = ObscuredInt.Encrypt(wincount, DataManager.actChipsKey2);
			}
		}
		actChips += rChips;
		string detailText = txtCHDetail.text;
		txtCHDetail.text = "Loading...";
		user.chips = ObscuredLong.Encrypt(actChips, DataManager.actChipsKey);
		user.Update((bool success, string error) =>
		{
			if (success)
			{
				txtCHDetail.text = detailText;
				CustomDataLoad();
			}
			else
			{
				txtCHDetail.text = detailText;
			}
		});
	}

	public void GetPlayersDataChallenge()
	{
		// Same seating as GetPlayersData, without the wait or auto-sit.
		PhotonPlayer[] playerList = PhotonNetwork.otherPlayers;
		int playerNum = playerList.Length;

		int i;
		for (i = 0; i < playerNum; i++)
		{
			ExitGames.Client.Photon.Hashtable pCustomProp = playerList[i].CustomProperties;
			if (pCustomProp.ContainsKey(SlotIDKey))
			{
				int sid = (int)pCustomProp[SlotIDKey];
				if (sid != 0)
				{
					PlayerMP player = new PlayerMP();
					player.id = Int64.Parse(playerList[i].NickName);
					player.name = (string)pCustomProp[NameKey];
					player.chips = (long)pCustomProp[ChipKey];
					player.diamonds = (int)pCustomProp[DiamondKey];
					player.playCount = (int)pCustomProp[PlaycountKey];
					player.winCount = (int)pCustomProp[WincountKey];
					player.experience = (long)pCustomProp[ExperienceKey];
					player.fbId = (string)pCustomProp[FbIdKey];
					player.winrank1 = (int)pCustomProp[WinRank1Key];
					player.winrank2 = (int)pCustomProp[WinRank2Key];
					player.winrank3 = (int)pCustomProp[WinRank3Key];
					player.winchallenge1 = (int)pCustomProp[WinChallenge1Key]; // For Challenge
					player.winchallenge2 = (int)pCustomProp[WinChallenge2Key]; // For Challenge
					player.winchallenge3 = (int)pCustomProp[WinChallenge3Key]; // For Challenge
					if (!playerScript.IsSlotAvaliable(sid))
					{
						continue;
					}
					playerScript.AnotherSit(sid, Int64.Parse(playerList[i].NickName), player);
				}
				Debug.Log("Player " + playerList[i].NickName + " : " + sid);
			}
		}
		Debug.Log("Num Other Player : " + playerList.Length);
	}

	[PunRPC]
	void AnotherSitChallenge(int sid, long pid, long chips)
	{
		// The seat shows the challenge balance sent by the sitter, not their saved chips.
		PlayerMP data = GetPlayerData(pid);
		playerScript.AnotherSitChallenge(sid, pid, data, chips);
	}
	/* End Challenge Region */

	void OnApplicationPause(bool pauseStatus)
	{
		// Going to the background frees the seat, leaves the room and returns to the lobby 0.2
		// seconds later.
		if (pauseStatus)
		{
			Separator();
			PhotonNetwork.LeaveRoom(true);
			Invoke("BackToLobby", 0.2f);
		}
	}

	// Shrug Region
	void InitialShrug()
	{
		ResetShrugData();
	}

	void UpdateShrugUI() // When Player Sit & Start Game
	{
		// Outside shrug mode or when unseated, all shrug panels hide; otherwise only the play
		// panel shows. Either way the flow returns to None.
		if (gameMode != GameMode.Shrug || isSit == false)
		{
			shrugState = ShrugState.None;
			pnShrugPlayGO.SetActive(false);
			pnShrugListGO.SetActive(false);
			pnShrugSuggestionGO.SetActive(false);
		}
		else
		{
			shrugState = ShrugState.None;
			pnShrugPlayGO.SetActive(true);
			pnShrugListGO.SetActive(false);
			pnShrugSuggestionGO.SetActive(false);
		}
	}

	public void ControlShrugState(int action)
	{
		// Each state accepts only its own action codes and ignores the rest. Starting a shrug (1)
		// or a catch (5) needs the kratip closed and some other player's bet that is neither
		// selected nor caught.
		switch (shrugState)
		{
			case ShrugState.None:
				if (action == 0) // Open&Reset
				{
					shrugState = ShrugState.None;
					pnShrugListGO.SetActive(false);
					pnShrugSuggestionGO.SetActive(false);
				}
				else if (action == 1) // Shrug
				{
					if (isOpenKT == true || IsReadyToShrugOrCatch() == false)
					{
						return;
					}
					shrugState = ShrugState.ShrugFrom;
					pnShrugListGO.SetActive(false);
					txtShrugSuggestion.text = textShowSuggession[0];
					pnShrugSuggestionGO.SetActive(true);
				}
				else if (action == 5) // Catch
				{
					if (isOpenKT == true || IsReadyToShrugOrCatch() == false)
					{
						return;
					}
					shrugState = ShrugState.CatchFrom;
					pnShrugListGO.SetActive(false);
					txtShrugSuggestion.text = textShowSuggession[2];
					pnShrugSuggestionGO.SetActive(true);
				}
				break;
			// PayChips sends action 2 here after a valid channel click, which opens the list with
			// action panel 0.
			case ShrugState.ShrugFrom:
				if (action == 0) // Open&Reset
				{
					shrugState = ShrugState.None;
					pnShrugListGO.SetActive(false);
					pnShrugSuggestionGO.SetActive(false);
				}
				else if (action == 2) // Select List
				{
					shrugState = ShrugState.ShrugSelect;
					pnShrugSuggestionGO.SetActive(false);
					pnShrugListGO.SetActive(true);
					pnActionShrugsGO[0].SetActive(true);
					pnActionShrugsGO[1].SetActive(false);
					pnActionShrugsGO[2].SetActive(false);
					pnActionShrugsGO[3].SetActive(false);
				}
				break;
			case ShrugState.ShrugSelect:
				if (action == 0) // Open&Reset
				{
					shrugState = ShrugState.None;
					pnShrugListGO.SetActive(false);
					pnShrugSuggestionGO.SetActive(false);
				}
				else if (action == 3) // Select Target
				{
					shrugState = ShrugState.ShrugTo;
					pnShrugListGO.SetActive(false);
					txtShrugSuggestion.text = textShowSuggession[1];
					pnShrugSuggestionGO.SetActive(true);
				}
				break;
			// PayChips sends action 4 here, which only closes the panels; the move itself follows
			// in Shrug(cid).
			case ShrugState.ShrugTo:
				if (action == 0) // Open&Reset
				{
					shrugState = ShrugState.None;
					pnShrugListGO.SetActive(false);
					pnShrugSuggestionGO.SetActive(false);
				}
				else if (action == 4)
				{
					shrugState = ShrugState.ShrugFinish;
					pnShrugListGO.SetActive(false);
					pnShrugSuggestionGO.SetActive(false);
				}
				break;
			case ShrugState.CatchFrom:
				if (action == 0) // Open&Reset
				{
					shrugState = ShrugState.None;
					pnShrugListGO.SetActive(false);
					pnShrugSuggestionGO.SetActive(false);
				}
				else if (action == 6) // Select List
				{
					shrugState = ShrugState.CatchSelect;
					pnShrugSuggestionGO.SetActive(false);
					pnShrugListGO.SetActive(true);
					pnActionShrugsGO[0].SetActive(false);
					pnActionShrugsGO[1].SetActive(true);
					pnActionShrugsGO[2].SetActive(false);
					pnActionShrugsGO[3].SetActive(false);
				}
				break;
			// Action 7 sends the catch; the state stays CatchSelect until
			// AddNewShrugOrCatchToListMP sets None.
			case ShrugState.CatchSelect: // Catch
				if (action == 0) // Open&Reset
				{
					shrugState = ShrugState.None;
					pnShrugListGO.SetActive(false);
					pnShrugSuggestionGO.SetActive(false);
				}
				else if (action == 7)
				{
					pnShrugListGO.SetActive(false);
					pnShrugSuggestionGO.SetActive(false);
					Catch();
				}
				break;
			// ShrugFinish has no case, so it waits here until AddNewShrugOrCatchToListMP or
			// ResetShrugData sets None.
			default:
				Console.WriteLine("Default case");
				break;
		}
	}

	bool CheckChannelReadyToShrug(int cid)
	{
		// True when the channel holds at least one pay of another player that nobody selected or
		// caught.
		long localPid = CombuManager.localUser.idLong;
		return payList.Exists(p => p.channelId == cid && p.playerId != localPid && p.isSelect == false && p.isCatched == false);
	}

	bool IsReadyToShrugOrCatch()
	{
		long localPid = CombuManager.localUser.idLong;
		return payList.Exists(p => p.playerId != localPid && p.isSelect == false && p.isCatched == false);
	}

	bool CheckEnoughChipShrug(ChannelPay cPay)
	{
		// The balance must cover every reserve this player already holds plus the reserve for this
		// pay.
		bool isEnough = true;
		ObscuredInt totalResChips = shrugedOrCatchedChips + CalculateReserveChip(cPay.channelId, cPay.amount, cPay.xMultiply);
		if (ownPlayer.chips >= totalResChips)
		{
			isEnough = true;
		}
		else
		{
			isEnough = false;
		}
		return isEnough;
	}

	int CalculateReserveChip(int cid, int amount, int xMultiply)
	{
		// Channels 1 to 6 reserve three times amount × multiplier; all others reserve amount ×
		// multiplier. For example, 1000 on channel 4 with multiplier 1 reserves 3000, and 1000 on
		// channel 12 with multiplier 5 reserves 5000.
		int resChips = 0;
		if ((cid > 0) && (cid < 7))
		{
			resChips = (amount * xMultiply) * 3; // 3 times of amount
		}
		else
		{
			resChips = amount * xMultiply;
		}
		return resChips;
	}

	void LoadAndShowChannelPayList(int cid)
	{
		long localPid = CombuManager.localUser.idLong;
		// Builds a fresh copy of this channel's uncaught pays that this player may act on: ones it
		// already selected, or other players' unselected ones. The copies keep the list view apart
		// from payList, with id as the link back.
		payListShruging.Clear();
		foreach (ChannelPay cp in payList)
		{
			if (cp.isCatched == false && cp.channelId == cid)
			{
				if (cp.playerIdSelect == localPid || (cp.isSelect == false && cp.playerId != localPid))
				{
					ChannelPay cpay = new ChannelPay(cp.id, cp.playerId, cp.spAvatar, cp.playerName, cp.channelId, cp.amount, cp.xMultiply,
					cp.isSelect, cp.playerIdSelect, cp.playerIdOrigin, cp.channelIdOrigin, cp.shrugedList, cp.isCatched);
					payListShruging.Add(cpay);
				}
			}
		}
		// The shrug and catch buttons stay disabled until UpdatePayListStatusMP confirms a
		// selection.
		btnShrug.interactable = false;
		btnCatch.interactable = false;
		if (shrugState == ShrugState.ShrugSelect) // Shrug
		{
			pnShrugListGO.SetActive(true);
			pnActionShrugsGO[0].SetActive(true);
			pnActionShrugsGO[1].SetActive(false);
			pnActionShrugsGO[2].SetActive(false);
			pnActionShrugsGO[3].SetActive(false);
			pnShrugSuggestionGO.SetActive(false);
			ISVManager.instance.Reload(1, payListShruging, null, true, true);
		}
		else if (shrugState == ShrugState.CatchSelect) // Catch
		{
			pnShrugListGO.SetActive(true);
			pnActionShrugsGO[0].SetActive(false);
			pnActionShrugsGO[1].SetActive(true);
			pnActionShrugsGO[2].SetActive(false);
			pnActionShrugsGO[3].SetActive(false);
			pnShrugSuggestionGO.SetActive(false);
			ISVManager.instance.Reload(1, payListShruging, null, false, true);
		}

		// Show Effect
		m_PhotonView.RPC("ShowShrugEffect", PhotonTargets.All, localPid, cid);
	}

	public void UpdatePayList(bool isAdd, ChannelPay cPay, bool isShruging, bool isSelected)
	{
		// Records match on id, holder, channel, original bettor and original channel. Adding
		// merges the amount into a match or appends the given object; with isShruging or
		// isSelected the same happens in payListShruging or selectedList, so one object can sit in
		// several lists.
		if (isAdd)
		{
			ChannelPay cpay = payList.Find(p => p.id == cPay.id && p.playerId == cPay.playerId && p.channelId == cPay.channelId && 
				p.playerIdOrigin == cPay.playerIdOrigin && p.channelIdOrigin == cPay.channelIdOrigin);
			if (cpay == null)
			{
				payList.Add(cPay);
			}
			else
			{
				cpay.amount += cPay.amount;
			}
			if (isShruging)
			{
				ChannelPay cpayShruging = payListShruging.Find(p => p.id == cPay.id && p.playerId == cPay.playerId &&
				p.channelId == cPay.channelId && p.playerIdOrigin == cPay.playerIdOrigin && p.channelIdOrigin == cPay.channelIdOrigin);
				if (cpayShruging == null)
				{
					payListShruging.Add(cPay);
				}
				else
				{
					cpayShruging.amount += cPay.amount;
				}
			}
			if (isSelected)
			{
				ChannelPay cpaySelected = selectedList.Find(p => p.id == cPay.id && p.playerId == cPay.playerId &&
				p.channelId == cPay.channelId && p.playerIdOrigin == cPay.playerIdOrigin && p.channelIdOrigin == cPay.channelIdOrigin);
				if (cpaySelected == null)
				{
					selectedList.Add(cPay);
				}
				else
				{
					cpaySelected.amount += cPay.amount;
				}
			}
		}
		else
		{
			// Removing subtracts from a match, or drops it when the removed amount is equal or
			// larger: 1000 from 3000 leaves 2000, while 3000 drops it.
			ChannelPay cpay = payList.Find(p => p.id == cPay.id && p.playerId == cPay.playerId && p.channelId == cPay.channelId &&
				p.playerIdOrigin == cPay.playerIdOrigin && p.channelIdOrigin == cPay.channelIdOrigin);
			if (cpay != null)
			{
				if (cpay.amount > cPay.amount)
				{
					cpay.amount -= cPay.amount;
				}
				else
				{
					payList.Remove(cpay);
				}
			}
			if (isShruging)
			{
				ChannelPay cpayShruging = payListShruging.Find(p => p.id == cPay.id && p.playerId == cPay.playerId &&
				p.channelId == cPay.channelId && p.playerIdOrigin == cPay.playerIdOrigin && p.channelIdOrigin == cPay.channelIdOrigin);
				if (cpayShruging != null)
				{
					if (cpayShruging.amount > cPay.amount)
					{
						cpayShruging.amount -= cPay.amount;
					}
					else
					{
						payListShruging.Remove(cpayShruging);
					}
				}
			}
			if (isSelected)
			{
				ChannelPay cpaySelected = selectedList.Find(p => p.id == cPay.id && p.playerId == cPay.playerId &&
				p.channelId == cPay.channelId && p.playerIdOrigin == cPay.playerIdOrigin && p.channelIdOrigin == cPay.channelIdOrigin);
				if (cpaySelected != null)
				{
					if (cpaySelected.amount > cPay.amount)
					{
						cpaySelected.amount -= cPay.amount;
					}
					else
					{
						selectedList.Remove(cpaySelected);
					}
				}
			}

			Debug.Log("----- PayList Count :" + payList.Count);
			Debug.Log("----- PayListShruging Count :" + payListShruging.Count);
			Debug.Log("----- SelectedList Count :" + selectedList.Count);
		}
	}

	public void UpdatePayListStatus(ChannelPay cPay, bool isSelect)
	{
		if (isSelect == true)
		{
			// A selection is refused when the total reserve would exceed the balance.
			bool isEnoughChip = CheckEnoughChipShrug(cPay);
			if (isEnoughChip == false)
			{
				return;
			}
		}

		long localPid = CombuManager.localUser.idLong;
		long cpayid = cPay.id;
		bool isNewCPayId = false;
		// A never-selected pay has id 0, so the selector gives it a fresh id and sends
		// isNewCPayId. Every client can then find the id-0 record and stamp this id on it.
		if (cPay.id == 0)
		{
			isNewCPayId = true;
			cpayid = GenerateChannelPayId();
		}

		// The reserve follows the change: selecting an unselected pay adds its reserve, and
		// deselecting a selected one releases it. A request matching the current state sends
		// nothing.
		if (isSelect == true && cPay.isSelect == false)
		{
			shrugedOrCatchedChips = shrugedOrCatchedChips + CalculateReserveChip(cPay.channelId, cPay.amount, cPay.xMultiply);
			m_PhotonView.RPC("UpdatePayListStatusMP", PhotonTargets.All, cpayid, isNewCPayId, localPid, isSelect,
			cPay.playerId, cPay.channelId, (int)cPay.amount, cPay.playerIdOrigin, cPay.channelIdOrigin);
		}
		else if (isSelect == false && cPay.isSelect == true)
		{
			shrugedOrCatchedChips = shrugedOrCatchedChips - CalculateReserveChip(cPay.channelId, cPay.amount, cPay.xMultiply);
			m_PhotonView.RPC("UpdatePayListStatusMP", PhotonTargets.All, cpayid, isNewCPayId, localPid, isSelect,
			cPay.playerId, cPay.channelId, (int)cPay.amount, cPay.playerIdOrigin, cPay.channelIdOrigin);
		}
	}

	void Shrug(int cidTo)
	{
		// The move happens in AddNewShrugOrCatchToListMP on every client, for every pay this
		// player has selected; Catch sends target 0.
		long localPid = CombuManager.localUser.idLong;
		m_PhotonView.RPC("AddNewShrugOrCatchToListMP", PhotonTargets.All, localPid, cidTo, true);
	}

	void Catch()
	{
		long localPid = CombuManager.localUser.idLong;
		m_PhotonView.RPC("AddNewShrugOrCatchToListMP", PhotonTargets.All, localPid, 0, false);
	}

	void PayShrugOrCatch(long aPid, ChannelPay cPay, bool isShrug, int cidTo, ChannelShrug cShrug)
	{
		// A shrug moves the chips from the current channel to cidTo under the original bettor's
		// seat, and a catch takes them off the board. On the original bettor's own first move, the
		// local bet tally loses them too.
		long localPid = CombuManager.localUser.idLong;
		if (isShrug == true)
		{
			if (localPid == cPay.playerIdOrigin)
			{
				if (cPay.shrugedList == null || cPay.shrugedList.Count <= 0)
				{
					boardScript.RemoveChipsFromChannel(cPay.channelId, cPay.amount);
				}
			}
			boardScript.RemoveChipsFromChannelMP(cPay.channelId, cPay.amount);
			int sid = playerScript.FindPlayerSlotByPId(cPay.playerIdOrigin).id;
			boardScript.AddChipsToChannelMP(cidTo, cPay.amount, sid, false);

			Debug.Log("ChannelPay Id : " + cPay.id);
			// Found by id. A larger record is split: the rest stays, and a copy with the selected
			// amount takes the mover as holder, cidTo as channel and this shrug appended to its
			// history. Otherwise the record changes in place.
			ChannelPay cpay = payList.Find(p => p.id == cPay.id);
			if (cpay != null)
			{
				if (cpay.amount > cPay.amount)
				{
					cpay.amount -= cPay.amount;

					ChannelPay newCPay = new ChannelPay(cPay.id, cPay.playerId, cPay.spAvatar, cPay.playerName, cPay.channelId,
						cPay.amount, cPay.xMultiply, cPay.isSelect, cPay.playerIdSelect, cPay.playerIdOrigin, cPay.channelIdOrigin, cPay.shrugedList, cPay.isCatched);
					newCPay.playerId = aPid;
					newCPay.channelId = cidTo;
					newCPay.isSelect = false;
					newCPay.playerIdSelect = 0;
					if (newCPay.shrugedList == null)
					{
						newCPay.shrugedList = new List<ChannelShrug>();
					}
					newCPay.shrugedList.Add(cShrug);
					payList.Add(newCPay);
					Debug.Log("ChannelPay After ShrugList Count: " + newCPay.shrugedList.Count);
				}
				else
				{
					cpay.playerId = aPid;
					cpay.channelId = cidTo;
					cpay.isSelect = false;
					cpay.playerIdSelect = 0;
					if (cpay.shrugedList == null)
					{
						cpay.shrugedList = new List<ChannelShrug>();
					}
					cpay.shrugedList.Add(cShrug);
					Debug.Log("ChannelPay After ShrugList Count: " + cpay.shrugedList.Count);
				}
			}
			else
			{
				Debug.Log("Found Null cPayInList for Shrug : " + cPay.id);
			}
		}
		else
		{
			if (localPid == cPay.playerIdOrigin)
			{
				if (cPay.shrugedList == null || cPay.shrugedList.Count <= 0)
				{
					boardScript.RemoveChipsFromChannel(cPay.channelId, cPay.amount);
				}
			}
			boardScript.RemoveChipsFromChannelMP(cPay.channelId, cPay.amount);

			// A catch splits the same way: the copy, or the whole record, is marked caught and
			// loses its selection.
			ChannelPay cpay = payList.Find(p => p.id == cPay.id);
			if (cpay != null)
			{
				if (cpay.amount > cPay.amount)
				{
					cpay.amount -= cPay.amount;

					ChannelPay newCPay = new ChannelPay(cPay.id, cPay.playerId, cPay.spAvatar, cPay.playerName, cPay.channelId,
						cPay.amount, cPay.xMultiply, cPay.isSelect, cPay.playerIdSelect, cPay.playerIdOrigin, cPay.channelIdOrigin, cPay.shrugedList, cPay.isCatched);
					newCPay.isCatched = true;
					newCPay.isSelect = false;
					newCPay.playerIdSelect = 0;
					payList.Add(newCPay);
				}
				else
				{
					cpay.isSelect = false;
					cpay.playerIdSelect = 0;
					cpay.isCatched = true;
				}
			}
		}
	}

	void RemoveShrugOrCatch(long ownPid, ChannelPay cPay, bool isShrug, int cidFrom)
	{
		long localPid = CombuManager.localUser.idLong;
		// Reverses a shrug on this client. The chips go back to cidFrom under the original
		// bettor's seat, and the record takes ownPid as holder and cidFrom as channel, with the
		// history and catch flag carried in cPay.
		if (isShrug == true)
		{
			ChannelPay cpay = payList.Find(p => p.id == cPay.id);
			Debug.Log("ChannelPay Id : " + cPay.id);
			if (cpay != null)
			{
				if (localPid == cPay.playerIdOrigin && cidFrom == cPay.playerIdOrigin)
				{
					if (cPay.shrugedList == null || cPay.shrugedList.Count <= 0)
					{
						boardScript.RemoveChipsFromChannel(cPay.channelId, cPay.amount);
					}
				}
				boardScript.RemoveChipsFromChannelMP(cPay.channelId, cPay.amount);
				bool isCatchedChannel = false;
				cpay.playerId = ownPid;
				cpay.channelId = cidFrom;
				cpay.shrugedList = cPay.shrugedList;
				cpay.isCatched = cPay.isCatched;
				// With no shrugs left, the record returns to id 0 and UpdatePayList re-adds it,
				// merging with any unselected part of the same bet; the original bettor's local
				// tally gets the chips back.
				if (cPay.shrugedList == null || cPay.shrugedList.Count <= 0)
				{
					ChannelPay newCPay = new ChannelPay(cpay.id, cpay.playerId, cpay.spAvatar, cpay.playerName, cpay.channelId,
					cpay.amount, cpay.xMultiply, cpay.isSelect, cpay.playerIdSelect, cpay.playerIdOrigin, cpay.channelIdOrigin, cpay.shrugedList, cpay.isCatched);
					payList.Remove(cpay);

					newCPay.id = 0;
					newCPay.playerId = ownPid;
					newCPay.channelId = cidFrom;
					UpdatePayList(true, newCPay, false, false);

					// Without Shrug Fee
					if (localPid == newCPay.playerIdOrigin)
					{
						boardScript.AddChipsToChannel(cidFrom, cPay.amount);
					}
					isCatchedChannel = true;
				}
				int sid = playerScript.FindPlayerSlotByPId(cPay.playerIdOrigin).id;
				boardScript.AddChipsToChannelMP(cidFrom, cPay.amount, sid, isCatchedChannel);
			}
			Debug.Log("ChannelPay After Remove ShrugList Count: " + cPay.shrugedList.Count);
		}
		else
		{
			// Undoing a catch returns the chips to the board and clears the caught flag; a record
			// with no shrug history also goes back to id 0 and merges.
			int sid = playerScript.FindPlayerSlotByPId(cPay.playerIdOrigin).id;
			boardScript.AddChipsToChannelMP(cidFrom, cPay.amount, sid, false);

			ChannelPay cpay = payList.Find(p => p.id == cPay.id);
			if (cpay != null)
			{
				cpay.isCatched = false;
				if (cPay.shrugedList == null || cPay.shrugedList.Count <= 0)
				{
					ChannelPay newCPay = new ChannelPay(cpay.id, cpay.playerId, cpay.spAvatar, cpay.playerName, cpay.channelId,
						cpay.amount, cpay.xMultiply, cpay.isSelect, cpay.playerIdSelect, cpay.playerIdOrigin, cpay.channelIdOrigin, cpay.shrugedList, cpay.isCatched);
					payList.Remove(cpay);
					newCPay.id = 0;
					newCPay.playerId = ownPid;
					newCPay.channelId = cidFrom;
					UpdatePayList(true, newCPay, false, false);

					if (localPid == newCPay.playerIdOrigin)
					{
						boardScript.AddChipsToChannel(cidFrom, cPay.amount);
					}
				}
			}
		}
	}

	public void CancelShrugOrCatch(bool isShrug)
	{
		// Sent to every client; CancelShrugOrCatchMP performs the undo on each.
		long localPid = CombuManager.localUser.idLong;
		m_PhotonView.RPC("CancelShrugOrCatchMP", PhotonTargets.All, localPid, isShrug);
	}

	public void LoadShrugOrCatchList(bool isShrug)
	{
		// Shows shrug records on action panel 2 or catch records on panel 3, with this player's
		// own first; cancel is enabled only when it has one of its own.
		if (isShrug == true)
		{
			SetEnableCancelShrugOrCatch(true);
			pnShrugListGO.SetActive(true);
			pnActionShrugsGO[0].SetActive(false);
			pnActionShrugsGO[1].SetActive(false);
			pnActionShrugsGO[2].SetActive(true);
			pnActionShrugsGO[3].SetActive(false);
			pnShrugSuggestionGO.SetActive(false);
			ISVManager.instance.Reload(2, null, GetShrugListOrCatchListShow(isShrug), true, true);
		}
		else // IsCatch
		{
			SetEnableCancelShrugOrCatch(false);
			pnShrugListGO.SetActive(true);
			pnActionShrugsGO[0].SetActive(false);
			pnActionShrugsGO[1].SetActive(false);
			pnActionShrugsGO[2].SetActive(false);
			pnActionShrugsGO[3].SetActive(true);
			pnShrugSuggestionGO.SetActive(false);
			ISVManager.instance.Reload(2, null, GetShrugListOrCatchListShow(isShrug), false, true);
		}
	}

	List<ChannelShrug> GetShrugListOrCatchListShow(bool isShrug)
	{
		long localPid = CombuManager.localUser.idLong;
		List<ChannelShrug> pListTemp = new List<ChannelShrug>();
		if (isShrug == true) // ListShrug
		{
			// "Own" means this player is the holder or the actor of the record.
			List<ChannelShrug> ownList = shrugList.FindAll(s => s.playerIdOwn == localPid || s.playerIdShrug == localPid);
			List<ChannelShrug> globalList = shrugList.FindAll(s => s.playerIdOwn != localPid && s.playerIdShrug != localPid);
			pListTemp.AddRange(ownList);
			pListTemp.AddRange(globalList);
		}
		else // ListCatch
		{
			List<ChannelShrug> ownList = catchList.FindAll(s => s.playerIdOwn == localPid || s.playerIdShrug == localPid);
			List<ChannelShrug> globalList = catchList.FindAll(s => s.playerIdOwn != localPid && s.playerIdShrug != localPid);
			pListTemp.AddRange(ownList);
			pListTemp.AddRange(globalList);
		}
		return pListTemp;
	}

	[PunRPC]
	void UpdatePayListStatusMP(long cPayId, bool isNewCPayId, long actionPid, bool isSelect,
						long channelPayPid, int channelPayCid, int amount, long pidOrigin, int cidOrigin)
	{
		long localPid = CombuManager.localUser.idLong;
		// With isNewCPayId the pay still has id 0 on every client, so it is found by holder,
		// channel and origin instead.
		if (isNewCPayId == true)
		{
			ChannelPay cpayInList = payList.Find(p => p.id == 0 && p.playerId == channelPayPid && p.channelId == channelPayCid &&
				p.playerIdOrigin == pidOrigin && p.channelIdOrigin == cidOrigin);
			ChannelPay cPayInListShruging = payListShruging.Find(p => p.id == 0 && p.playerId == channelPayPid && p.channelId == channelPayCid &&
				p.playerIdOrigin == pidOrigin && p.channelIdOrigin == cidOrigin);
			if (isSelect == true)
			{
				isSelect = true;
				if (cpayInList != null)
				{
					Debug.Log("------------------- Found cPayInlist cPayId : " + cPayId);
					// Selecting all of it stamps the id and selector on the record and adds it to
					// selectedList. Selecting part splits it: 3000 with 1000 selected leaves 2000
					// at id 0 and adds a new 1000 record with the id to payList and selectedList.
					// The selector also updates its list copy and view.
					if (amount >= cpayInList.amount)
					{
						cpayInList.id = cPayId;
						cpayInList.isSelect = isSelect;
						cpayInList.playerIdSelect = actionPid;
						selectedList.Add(cpayInList);
						Debug.Log("---- cPayInList Id : " + cpayInList.id);
						if (localPid == actionPid && cPayInListShruging != null)
						{
							Debug.Log("------------------- Found cPayInlist 2 cPayId : " + cPayId);
							cPayInListShruging.id = cPayId;
							cPayInListShruging.isSelect = isSelect;
							cPayInListShruging.playerIdSelect = actionPid;
							ISVManager.instance.Reload(1, payListShruging, null, false, false);
						}
					}
					else
					{
						cpayInList.amount -= amount;
						ChannelPay newCPay = new ChannelPay(cPayId, cpayInList.playerId, cpayInList.spAvatar, cpayInList.playerName, cpayInList.channelId,
						amount, cpayInList.xMultiply, isSelect, actionPid, cpayInList.playerIdOrigin, cpayInList.channelIdOrigin, cpayInList.shrugedList, cpayInList.isCatched);
						selectedList.Add(newCPay);
						payList.Add(newCPay);
						Debug.Log("---- cPayInList Id : " + cpayInList.id + " -- newCPay Id : " + newCPay.id);
						if (localPid == actionPid && cPayInListShruging != null)
						{
							cPayInListShruging.id = newCPay.id;
							cPayInListShruging.isSelect = newCPay.isSelect;
							cPayInListShruging.playerIdSelect = newCPay.playerIdSelect;
							ISVManager.instance.Reload(1, payListShruging, null, false, false);
						}
					}
				}
				// Other clients take the selected amount out of their unselected list copy, or
				// drop that copy when all of it is taken, so it can no longer be chosen there.
				if (cPayInListShruging != null)
				{
					if (localPid != actionPid)
					{
						if (!cPayInListShruging.isSelect)
						{
							if (amount >= cPayInListShruging.amount)
							{
								payListShruging.Remove(cPayInListShruging);
							}
							else
							{
								cPayInListShruging.amount -= amount;
							}
							ISVManager.instance.Reload(1, payListShruging, null, false, false);
						}
					}
				}
			}
		}
		else // using cpayId for search
		{
			// With a known id, selecting marks the record, and the other clients remove it from
			// their list copies.
			ChannelPay cpayInList = payList.Find(p => p.id == cPayId);
			ChannelPay cPayInListShruging = payListShruging.Find(p => p.id == cPayId);
			if (isSelect == true)
			{
				isSelect = true;
				if (cpayInList != null)
				{
					cpayInList.isSelect = isSelect;
					cpayInList.playerIdSelect = actionPid;
					selectedList.Add(cpayInList);
					if (localPid == actionPid)
					{
						cPayInListShruging.isSelect = isSelect;
						cPayInListShruging.playerIdSelect = actionPid;
						ISVManager.instance.Reload(1, payListShruging, null, false, false);
					}
				}
				if (cPayInListShruging != null && localPid != actionPid)
				{
					payListShruging.Remove(cPayInListShruging);
					ISVManager.instance.Reload(1, payListShruging, null, false, false);
				}
			}
			else
			{
				// Deselecting clears the mark. A never-moved pay goes back to id 0 and
				// UpdatePayList merges it with other unselected parts, so 2000 and 1000 become
				// 3000 again.
				if (cpayInList != null)
				{
					isSelect = false;
					selectedList.Remove(cpayInList);
					cpayInList.isSelect = isSelect;
					cpayInList.playerIdSelect = 0;
					if (cpayInList.shrugedList == null || cpayInList.shrugedList.Count <= 0)
					{
						ChannelPay newCPay = new ChannelPay(cpayInList.id, cpayInList.playerId, cpayInList.spAvatar, cpayInList.playerName, cpayInList.channelId,
						cpayInList.amount, cpayInList.xMultiply, cpayInList.isSelect, cpayInList.playerIdSelect, cpayInList.playerIdOrigin,
							cpayInList.channelIdOrigin, cpayInList.shrugedList, cpayInList.isCatched);
						payList.Remove(cpayInList);
						ChannelPay cpayUpdate = new ChannelPay(0, newCPay.playerId, newCPay.spAvatar, newCPay.playerName, newCPay.channelId,
						newCPay.amount, newCPay.xMultiply, isSelect, newCPay.playerIdSelect, newCPay.playerIdOrigin, newCPay.channelIdOrigin, newCPay.shrugedList, newCPay.isCatched);
						UpdatePayList(true, cpayUpdate, false, false);
						if (localPid == actionPid && cPayInListShruging != null)
						{
							cPayInListShruging.id = 0;
							cPayInListShruging.isSelect = isSelect;
							cPayInListShruging.playerIdSelect = 0;
							ISVManager.instance.Reload(1, payListShruging, null, false, false);
						}
						Debug.Log("UpdatePayListStatusMP CPay : " + cpayUpdate.isSelect + " PlayerIdSelected : " + cpayUpdate.playerIdSelect);
					}
					else if (localPid == actionPid && cPayInListShruging != null)
					{
						cPayInListShruging.isSelect = isSelect;
						cPayInListShruging.playerIdSelect = 0;
						ISVManager.instance.Reload(1, payListShruging, null, false, false);
					}
				}
			}
		}

		// Check Avaliable to Shrug or Catch for local player only
		if (localPid == actionPid)
		{
			// The actor's shrug and catch buttons are enabled while it still has at least one
			// selection.
			if (selectedList.Exists(p => p.playerIdSelect == localPid) == true)
			{
				btnShrug.interactable = true;
				btnCatch.interactable = true;
			}
			else
			{
				btnShrug.interactable = false;
				btnCatch.interactable = false;
			}
		}
	}

	[PunRPC]
	void AddNewShrugOrCatchToListMP(long aPid, int cidTo, bool isShrug) // Shrug or Catch Process
	{
		long localPid = CombuManager.localUser.idLong;
		// Every client processes aPid's selections the same way. Each becomes a ChannelShrug in
		// shrugList or catchList, recording holder, actor, source and target channels, amount,
		// original bettor and pay id, and PayShrugOrCatch moves the pay.
		List<ChannelPay> cPayListTemp = selectedList.FindAll(p => p.playerIdSelect == aPid);
		if (isShrug == true)
		{
			int tempCid = 0; int tempAmount = 0;
			int listCount = cPayListTemp.Count;
			int i;
			for (i = 0; i < listCount; i++)
			{
				tempCid = cPayListTemp[i].channelId; tempAmount = cPayListTemp[i].amount;
				bool isOwnOrTarget = false;
				// Marks records that involve this client as the bet's holder or as the actor.
				if (localPid == cPayListTemp[i].playerId || localPid == aPid)
				{
					isOwnOrTarget = true;
				}
				ChannelShrug csShrug = new ChannelShrug(cPayListTemp[i].playerId, aPid, cPayListTemp[i].channelId, cidTo,
					cPayListTemp[i].amount, cPayListTemp[i].playerIdOrigin, isOwnOrTarget, cPayListTemp[i].id);
				shrugList.Add(csShrug);
				PayShrugOrCatch(aPid, cPayListTemp[i], true, cidTo, csShrug);
			}
			// The selections are used up; the actor also empties its list copy and returns to
			// None.
			if (localPid == aPid)
			{
				selectedList.RemoveAll(t => cPayListTemp.Contains(t));
				payListShruging.Clear();
				shrugState = ShrugState.None;
			}
			else
			{
				selectedList.RemoveAll(t => cPayListTemp.Contains(t));
			}
			Debug.Log("ShrugList Count : " + shrugList.Count);
			Debug.Log("SelectedList Count : " + selectedList.Count);
			if (pnShrugListGO.activeSelf == true && pnActionShrugsGO[2].activeSelf == true)
			{
				ISVManager.instance.Reload(2, null, GetShrugListOrCatchListShow(true), true, false);
				SetEnableCancelShrugOrCatch(true);
			}

			// Show Effect
			int sid = playerScript.FindPlayerSlotByPId(aPid).id;
			// The effect uses only the channel and amount of the last selection processed, or 0
			// and 0 when there was none.
			boardScript.PayChipShrugEffect(tempCid, cidTo, tempAmount, sid, false, true);

		}
		else // Catch
		{
			int tempCid = 0; int tempAmount = 0;
			int listCount = cPayListTemp.Count;
			int i;
			for (i = 0; i < listCount; i++)
			{
				tempCid = cPayListTemp[i].channelId; tempAmount = cPayListTemp[i].amount;
				bool isOwnOrTarget = false;
				if (localPid == cPayListTemp[i].playerId || localPid == aPid)
				{
					isOwnOrTarget = true;
				}
				ChannelShrug csShrug = new ChannelShrug(cPayListTemp[i].playerId, aPid, cPayListTemp[i].channelId, cidTo,
					cPayListTemp[i].amount, cPayListTemp[i].playerIdOrigin, isOwnOrTarget, cPayListTemp[i].id);
				catchList.Add(csShrug);
				PayShrugOrCatch(aPid, cPayListTemp[i], false, 0, null);
			}
			if (localPid == aPid)
			{
				selectedList.RemoveAll(t => cPayListTemp.Contains(t));
				payListShruging.Clear();
				shrugState = ShrugState.None;
			}
			else
			{
				selectedList.RemoveAll(t => cPayListTemp.Contains(t));
			}
			Debug.Log("CatchList Count : " + catchList.Count);
			if (pnShrugListGO.activeSelf == true && pnActionShrugsGO[3].activeSelf == true)
			{
				ISVManager.instance.Reload(2, null, GetShrugListOrCatchListShow(false), false, false);
				SetEnableCancelShrugOrCatch(false);
			}

			// Show Effect
			int sid = playerScript.FindPlayerSlotByPId(aPid).id;
			boardScript.PayChipShrugEffect(tempCid, 0, tempAmount, sid, false, false);
		}
	}

	[PunRPC]
	public void CancelShrugOrCatchMP(long aPid, bool isShrug) // Remove By aPid // CancelMP
	{
		long localPid = CombuManager.localUser.idLong;
		if (isShrug == true) // Cancel Shrug
		{
			// Loops over copies of payList records, so RemoveShrugOrCatch can remove and re-add
			// records in payList during the loop.
			List<ChannelPay> payListTemp = new List<ChannelPay>();
			foreach (ChannelPay p in payList)
			{
				ChannelPay cpay = new ChannelPay(p.id, p.playerId, p.spAvatar, p.playerName, p.channelId, p.amount, p.xMultiply, p.isSelect,
					p.playerIdSelect, p.playerIdOrigin, p.channelIdOrigin, p.shrugedList, p.isCatched);
				payListTemp.Add(cpay);
			}
			int payNum = payListTemp.Count;
			int i;
			for (i = 0; i < payNum; i++)
			{
				if (payListTemp[i].shrugedList != null && payListTemp[i].shrugedList.Count > 0)
				{
					// For a pay whose history holds a shrug by aPid, that shrug and every later
					// one are dropped. With history [A moved 4→12, B moved 12→30] and A
					// cancelling, both go, and the pay returns to channel 4 under the holder
					// recorded in A's entry.
					if (payListTemp[i].shrugedList.Exists(s => s.playerIdShrug == aPid) == true)
					{
						List<ChannelShrug> shrugListTemp = new List<ChannelShrug>();
						int listSize = payListTemp[i].shrugedList.Count;
						int index = payListTemp[i].shrugedList.FindIndex(s => s.playerIdShrug == aPid);
						long pidOwn = payListTemp[i].shrugedList[index].playerIdOwn;
						int cidFrom = payListTemp[i].shrugedList[index].channelIdFrom;
						int j;
						for (j = index; j < listSize; j++)
						{
							shrugListTemp.Add(payListTemp[i].shrugedList[j]);
						}
						payListTemp[i].shrugedList.RemoveAll(t => shrugListTemp.Contains(t));
						shrugList.RemoveAll(t => shrugListTemp.Contains(t));
						// A caught pay also loses its catch record.
						if (payListTemp[i].isCatched == true)
						{
							payListTemp[i].isCatched = false;
							ChannelShrug cCatch = catchList.Find(c => c.channelPayId == payListTemp[i].id);
							catchList.Remove(cCatch);
						}
						RemoveShrugOrCatch(pidOwn, payListTemp[i], isShrug, cidFrom);
					}
				}
				else
				{
					Debug.Log(" ---------- Found null shrugedList -------" + payListTemp[i].channelId);
				}
			}
			if (pnShrugListGO.activeSelf == true && pnActionShrugsGO[2].activeSelf == true) // Refresh PopUp
			{
				ISVManager.instance.Reload(2, null, GetShrugListOrCatchListShow(true), true, false);
				SetEnableCancelShrugOrCatch(true);
			}
			else if (pnShrugListGO.activeSelf == true && pnActionShrugsGO[3].activeSelf == true)
			{
				ISVManager.instance.Reload(2, null, GetShrugListOrCatchListShow(false), false, false);
				SetEnableCancelShrugOrCatch(false);
			}
		}
		else // Cancel Catch
		{
			// Each catch by aPid restores its pay; when it was this client's catch, its reserve is
			// released.
			List<ChannelShrug> catchListTemp = new List<ChannelShrug>();
			int listSize = catchList.Count;
			int i;
			for (i = 0; i < listSize; i++)
			{
				if (catchList[i].playerIdShrug == aPid)
				{
					ChannelPay cPay = payList.Find(p => p.id == catchList[i].channelPayId);
					if (cPay != null)
					{
						cPay.isCatched = false;
						RemoveShrugOrCatch(cPay.playerId, cPay, isShrug, cPay.channelId);
						if (catchList[i].playerIdShrug == localPid)
						{
							int xMulti = boardScript.findChannelById(catchList[i].channelIdFrom).xMultiply;
							shrugedOrCatchedChips = shrugedOrCatchedChips - CalculateReserveChip(catchList[i].channelIdFrom, catchList[i].amount, xMulti);
						}
					}

					catchListTemp.Add(catchList[i]);
				}
			}
			catchList.RemoveAll(t => catchListTemp.Contains(t));
			if (pnShrugListGO.activeSelf == true && pnActionShrugsGO[3].activeSelf == true) // Refresh PopUp
			{
				ISVManager.instance.Reload(2, null, GetShrugListOrCatchListShow(false), false, false);
				SetEnableCancelShrugOrCatch(false);
			}
		}
	}

	[PunRPC]
	public void CancelAllShrugOrCatchMP(long aPid) // Cancel All When Leave Room (The Latest Player) // Cancel All
	{
		long localPid = CombuManager.localUser.idLong;
		// Removes every trace of aPid's own bets, as sent by PayBackChip. Selections of them
		// release the selector's reserve, list copies drop them, shrugs and catches of them go
		// with their chips and reserves, and their remaining uncaught pays leave the board.
		bool isInSelectedList = selectedList.Exists(s => s.playerIdOrigin == aPid);
		bool isInPayListShruging = payListShruging.Exists(p => p.playerIdOrigin == aPid);
		if (isInSelectedList)
		{
			List<ChannelPay> selectedListTemp = new List<ChannelPay>();
			foreach (ChannelPay cPay in selectedList)
			{
				if (cPay.playerIdOrigin == aPid)
				{
					if (cPay.playerIdSelect == localPid)
					{
						shrugedOrCatchedChips = shrugedOrCatchedChips - CalculateReserveChip(cPay.channelId, cPay.amount, cPay.xMultiply);
					}
					selectedListTemp.Add(cPay);
				}
			}
			selectedList.RemoveAll(t => selectedListTemp.Contains(t));

			bool isHaveSelected = selectedList.Exists(s => s.playerIdSelect == localPid);
			if (isHaveSelected == false)
			{
				btnShrug.interactable = false;
				btnCatch.interactable = false;
			}
		}
		if (isInPayListShruging)
		{
			payListShruging.RemoveAll(p => p.playerIdOrigin == aPid);
			if (shrugState == ShrugState.ShrugSelect || shrugState == ShrugState.CatchSelect)
			{
				ISVManager.instance.Reload(1, payListShruging, null, false, false);
			}
		}

		List<ChannelShrug> catchListTemp = new List<ChannelShrug>();
		int listSize = catchList.Count;
		int i;
		for (i = 0; i < listSize; i++)
		{
			if (catchList[i].playerIdOrigin == aPid)
			{
				catchListTemp.Add(catchList[i]);
				if (catchList[i].playerIdShrug == localPid)
				{
					int xMulti = boardScript.findChannelById(catchList[i].channelIdFrom).xMultiply;
					shrugedOrCatchedChips = shrugedOrCatchedChips - CalculateReserveChip(catchList[i].channelIdFrom, catchList[i].amount, xMulti);
				}
			}
		}
		catchList.RemoveAll(t => catchListTemp.Contains(t));
		Debug.Log("----Catch List : " + catchList.Count);
		if (catchListTemp.Count > 0 && pnShrugListGO.activeSelf == true && pnActionShrugsGO[3].activeSelf == true) // Refresh PopUp
		{
			ISVManager.instance.Reload(2, null, GetShrugListOrCatchListShow(false), false, false);
			SetEnableCancelShrugOrCatch(false);
		}

		List<ChannelShrug> shrugListTemp = new List<ChannelShrug>();
		int listSizeShrug = shrugList.Count;
		int j;
		for (j = 0; j < listSizeShrug; j++)
		{
			if (shrugList[j].playerIdOrigin == aPid)
			{
				ChannelPay cPay = payList.Find(p => p.id == shrugList[j].channelPayId);
				if (cPay != null)
				{
					// The local tally changes only for the original bettor while the pay is still
					// on its original channel with no shrug history.
					if (localPid == cPay.playerIdOrigin && cPay.channelId == cPay.channelIdOrigin)
					{
						if (cPay.shrugedList == null || cPay.shrugedList.Count <= 0)
						{
							boardScript.RemoveChipsFromChannel(cPay.channelId, cPay.amount);
						}
					}
					boardScript.RemoveChipsFromChannelMP(cPay.channelId, cPay.amount);
					payList.Remove(cPay);
				}
				shrugListTemp.Add(shrugList[j]);
				if (shrugList[j].playerIdShrug == localPid)
				{
					int xMulti = boardScript.findChannelById(shrugList[j].channelIdFrom).xMultiply;
					shrugedOrCatchedChips = shrugedOrCatchedChips - CalculateReserveChip(shrugList[j].channelIdFrom, shrugList[j].amount, xMulti);
				}
			}
		}
		shrugList.RemoveAll(t => shrugListTemp.Contains(t));
		Debug.Log(" --------- Shrug List Count : " + shrugList.Count);
		if (shrugListTemp.Count > 0 && pnShrugListGO.activeSelf == true && pnActionShrugsGO[2].activeSelf == true) // Refresh PopUp
		{
			ISVManager.instance.Reload(2, null, GetShrugListOrCatchListShow(true), true, false);
			SetEnableCancelShrugOrCatch(true);
		}

		// Caught pays already left the board in PayShrugOrCatch, so only uncaught ones remove
		// chips here.
		List<ChannelPay> payListTemp = payList.FindAll(p => p.playerIdOrigin == aPid);
		int payListSize = payListTemp.Count;
		int m;
		for (m = 0; m < payListSize; m++)
		{
			if (payListTemp[m].isCatched == false)
			{
				if (localPid == aPid)
				{
					if (payListTemp[m].shrugedList == null || payListTemp[m].shrugedList.Count <= 0)
					{
						boardScript.RemoveChipsFromChannel(payListTemp[m].channelId, payListTemp[m].amount);
					}
				}

				boardScript.RemoveChipsFromChannelMP(payListTemp[m].channelId, payListTemp[m].amount);
			}
		}
		payList.RemoveAll(t => payListTemp.Contains(t));
	}

	[PunRPC]
	public void ShowShrugEffect(long aPid, int cid)
	{
		// Marks the channel being picked with an effect using the fourth chip's value.
		int sid = playerScript.FindPlayerSlotByPId(aPid).id;
		boardScript.PayChipShrugEffect(cid, 0, myChips[3].value, sid, true, true);
	}

	void ResetShrugData()
	{
		// New empty lists rather than Clear, so a list handed out earlier by GetShrugList or
		// GetCatchList keeps its old contents.
		shrugState = ShrugState.None;
		shrugedOrCatchedChips = 0;
		selectedList = new List<ChannelPay>();
		payList = new List<ChannelPay>();
		payListShruging = new List<ChannelPay>();
		shrugList = new List<ChannelShrug>();
		catchList = new List<ChannelShrug>();
		pnShrugSuggestionGO.SetActive(false);
		pnShrugListGO.SetActive(false);
	}

	public void CancelSelectedList()
	{
		long localPid = CombuManager.localUser.idLong;
		// Deselects each of this player's selections, which releases reserves and notifies all
		// clients, then empties the local list copy.
		List<ChannelPay> lst = selectedList.FindAll(p => p.playerIdSelect == localPid);
		int listCount = lst.Count;
		if (listCount > 0)
		{
			int i;
			for (i = 0; i < listCount; i++)
			{
				UpdatePayListStatus(lst[i], false);
			}
		}
		payListShruging.Clear();
	}

	void SetEnableCancelShrugOrCatch(bool isShrug)
	{
		long localPid = CombuManager.localUser.idLong;
		if (isShrug)
		{
			// Cancel is available only when this player made at least one shrug, or for catches at
			// least one catch.
			if (shrugList.Exists(s => s.playerIdShrug == localPid))
			{
				btnCancelShrug.interactable = true;
			}
			else
			{
				btnCancelShrug.interactable = false;
			}
		}
		else
		{
			if (catchList.Exists(s => s.playerIdShrug == localPid))
			{
				btnCancelCatch.interactable = true;
			}
			else
			{
				btnCancelCatch.interactable = false;
			}
		}
	}

	public void OpenPanel(GameObject panel)
	{
		panel.SetActive(true);
	}

	public void ClosePanel(GameObject panel)
	{
		panel.SetActive(false);
	}

	public long GetLocalPlayerId()
	{
		return CombuManager.localUser.idLong;
	}

	public List<PlayerPayChip> GetMyPayChip()
	{
		// Returns the live list, so callers see and can change this round's bets.
		return pPayChipList;
	}

	public List<ChannelShrug> GetShrugList()
	{
		return shrugList;
	}

	public List<ChannelShrug> GetCatchList()
	{
		return catchList;
	}

	public static long GenerateChannelPayId()
	{
		// Six random digits times 100, plus the clock's minutes, seconds and ten-thousandths read
		// as one number. A random 123456 at 05:30.1234 gives 12345600 + 5301234 = 17646834.
		DateTime localDate = DateTime.Now;
		string strDate = localDate.ToString("mmssffff");
		return UnityEngine.Random.Range(100000, 999999) * 100 + Int64.Parse(strDate);
	}
	// End Region
}
