/*
 * Runs a dice betting table in a Unity scene. Each frame, AutoRandomDice advances a countdown and
 * animates the cover object through KratipEffect. At set seconds it calls RandomAndOpen to roll
 * three dice and settle stakes, then CloseAndClear to reset for the next round. GetPlayerInput
 * turns a click inside a six-by-four world grid into a channel id, and PayChips stakes it,
 * deducting coins and recording the stake so PayBackChip can refund it or RepeatPayChips can
 * replay it. A manual mode replaces the timed cycle with open, close and tilt buttons that drive
 * the same countdown through mnTimer, while coins, chip level, high score and settings go through
 * DataManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first GameManager to run Awake; any later instance destroys its own game object
    /// there.
    /// </summary>
    public static GameManager instance = null;

    /// <summary>
    /// Indices into dices for the three dice of a round, chosen by RandomDice and read by
    /// SetupBoardValue. Their starting value of 3 only matters before the first roll.
    /// </summary>
    private int numRnd1 = 3;
    private int numRnd2 = 3;
    private int numRnd3 = 3;

    private BoardManager boardScript;
    private KratipManagerMP kratipScript;
    private PlayerManager playerScript;

    /// <summary>
    /// Copied from boardScript.allDice in InitGame. Each entry supplies the value used for scoring
    /// and the sprites shown on the cover, the result row and the history row. AutoRandomDice reads
    /// entry 3 directly, so the array needs at least four entries.
    /// </summary>
    private MyDice[] dices;

    public Text txtPlayerCoin;
    public Text txtTimer;
    public Text txtProfit;
    public Text txt20;
    public Text txt50;
    public Text txt75;
    public Text txt100;
    public GameObject btnRiseObject;
    public GameObject pnPlayObject;
    public GameObject pnChatObject;
    public GameObject historyGroup;

    /// <summary>
    /// Reassigned from playerScript.ownPlayer each time UpdatePlayUI runs while seated, so it is
    /// only meaningful after that call.
    /// </summary>
    public Player ownPlayer;

    /// <summary>
    /// Mirrors playerScript.isSit after Sit and Rise. Betting, refunds and the seated half of
    /// RandomAndOpen do nothing while it is false.
    /// </summary>
    private bool isShowHistory = true;
    private bool isSit = true;
    /// <summary>
    /// True from RandomAndOpen until CloseAndClear. While true it blocks board clicks, repeat bets
    /// and a second open in the same countdown second.
    /// </summary>
    private bool isOpenKT = false;

    /// <summary>
    /// Sum of chips staked this round. PayChips adds to it, PayBackChip subtracts, and ClearBoard
    /// and CloseAndClear zero it. While it is above zero, manual mode hides the tilt button and
    /// StartRinKratip refuses to run.
    /// </summary>
    private int totalPayChips = 0;
    /// <summary>
    /// Number of rounds opened. RandomAndOpen increments it before SetupBoardValue uses it to pick
    /// a history slot, so it is at least 1 whenever a slot is chosen.
    /// </summary>
    private int gameCount = 0;
    /// <summary>
    /// Seconds into the automatic cycle, wrapped to 0 once it reaches maxTime. It keeps running in
    /// manual mode, and PayChips also reads it.
    /// </summary>
    private float countTimer = 0;

    /// <summary>
    /// Cycle length in seconds. InitGame replaces it with DataManager.GetOpenTimer, so the 10 here
    /// only holds until then.
    /// </summary>
    private int maxTime = 10;

    public string winString;
    public string loseString;
    public string drawString;

    public GameObject panelMDGameOver;
    private int highScore;

    /// <summary>
    /// Seconds spent in the current shake. Only a KratipEffect(-1) call resets it, so each new
    /// one-second shake needs a lowering step in between.
    /// </summary>
    private float timerShake = 0;

    /// <summary>
    /// The three rolled dice values, in roll order, handed to boardScript.CalculateResult.
    /// </summary>
    private int[] resultValues = new int[3];

    /// <summary>
    /// Board hit-test geometry in world units. Six columns of channelSize span minX to maxX (6 ×
    /// 1.3 = 7.8), and four rows span minY to maxY (4 × 1.3 = 5.2). Clicks outside this box go to
    /// the seat raycast instead.
    /// </summary>
    private float channelSize = 1.3f;
    private float minX = -3.9f;
    private float maxX = 3.9f;
    private float minY = -3.1f;
    private float maxY = 2.1f;

    /// <summary>
    /// Stake placed by every board click. UpdateChipTypeUI overwrites it with the chosen chip's
    /// value, so 1000 applies only until the first successful selection.
    /// </summary>
    private int selectedChips = 1000;
    /// <summary>
    /// Half-width of the small hit zones that straddle grid lines, which GetPlayerInput tests
    /// before whole cells. For example, around the line x = -1.3 a zone spans -1.7 to -0.9.
    /// </summary>
    private float miniCSize = 0.4f;

    /// <summary>
    /// +1 while the shake raises the z angle, -1 while it lowers it. It flips each time the angle
    /// leaves the 0 to 30 band.
    /// </summary>
    private int shakeDirection = 1;

    public AudioClip[] audioShakes;
    public AudioClip audioPayCoin;

    /// <summary>
    /// One recorded stake: player id, the channel id passed to PayChips, and the chip amount. Only
    /// PayChips creates these.
    /// </summary>
    [System.Serializable]
    public class PlayerPayChip
    {
        public int pid;
        public int cid;
        public int chips;

        public PlayerPayChip(int playerid, int channelid, int pchips)
        {
            pid = playerid;
            cid = channelid;
            chips = pchips;
        }
    }
    /// <summary>
    /// Stakes of the round in progress, in the order they were placed. PayBackChip removes entries
    /// from it, and SetupBoardValue empties it when a round opens with chips down.
    /// </summary>
    private List<PlayerPayChip> pPayChipList = new List<PlayerPayChip>();
    /// <summary>
    /// Stakes of the most recent opened round that had any, replayed by RepeatPayChips. It holds
    /// the same entry objects that were in pPayChipList.
    /// </summary>
    private List<PlayerPayChip> pPayChipListTemp = new List<PlayerPayChip>();

    /// <summary>
    /// Frames since the last accepted board click. It starts at 10 so the very first click passes
    /// the three-frame debounce in GetPlayerInput.
    /// </summary>
    private int frameCount = 10;

    /// <summary>
    /// Loaded in InitGame, where a stored 1 means manual. It switches AutoRandomDice to the
    /// button-driven countdown and makes Update run the tilt animation.
    /// </summary>
    private bool isManual = true;
    /// <summary>
    /// Set by ManualOpenKratip and cleared by CloseAndClear. While it is false in manual mode, the
    /// countdown is parked at 99999.
    /// </summary>
    private bool isClickOpen = false;
    /// <summary>
    /// Seconds since the manual open click. AutoRandomDice turns it into a countdown of 8 minus its
    /// whole seconds.
    /// </summary>
    private float mnTimer = 0;

    public Button btnMNOpen;
    public Button btnMNClose;
    /// <summary>
    /// Lets mnTimer run past the point where the manual countdown would otherwise stop at 2.
    /// MNCloseKratip sets it and RandomAndOpen clears it.
    /// </summary>
    private bool isClickClose = false;

    public Button btnMNRin;
    public AudioClip[] audioRins;
    /// <summary>
    /// Elapsed time of the tilt animation, which RinKratip ends after two seconds. While it is
    /// above zero, StartRinKratip refuses a new tilt.
    /// </summary>
    private float timerRin = 0;
    private bool canRinKratip = false;

    /// <summary>
    /// Chip level 1, 2 or 3, selecting which DataManager denomination arrays
    /// SetSelectChipTextAndValue loads. InitGame loads it, and the chip-level checks only ever
    /// lower it.
    /// </summary>
    private int levelChip = 1;

    /// <summary>
    /// One selectable chip button. SetSelectChipTextAndValue overwrites text and value for the
    /// first four entries from the DataManager arrays of the current level.
    /// </summary>
    [System.Serializable]
    public class MyChip
    {
        public int id;
        public Button btnChip;
        public Sprite image;
        public Sprite imageSelected;
        public int perVal;
        public int value;
        public string text;

        public MyChip(int cid, Button btn, Sprite img, Sprite imgsl, int percent, int val, string txt)
        {
            id = cid;
            btnChip = btn;
            image = img;
            imageSelected = imgsl;
            perVal = percent;
            value = val;
            text = txt;
        }
    }
    /// <summary>
    /// Set in the Inspector. FindChipIdByValue keeps the last chip that fits, so it returns the
    /// largest affordable chip only if entries are in ascending value.
    /// </summary>
    public MyChip[] myChips;

    public AudioClip[] audioGameOvers;
    public AudioClip audioWin;

    /// <summary>
    /// Keeps a single instance: the first one registers itself and is marked DontDestroyOnLoad. It
    /// then caches sibling components, builds the table through InitGame, and initialises Unity
    /// Ads.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        } else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        // GetComponent searches only this game object, so BoardManager, KratipManagerMP and
        // PlayerManager must sit on it. InitGame uses all three straight away.
        boardScript = GetComponent<BoardManager>();
        kratipScript = GetComponent<KratipManagerMP>();
        playerScript = GetComponent<PlayerManager>();

        InitGame();

        // Ads are initialised only where Unity Ads reports support; otherwise a log line is the
        // only effect.
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(DataManager.unityAdsId);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
    }
    /// <summary>
    /// Order matters here. SetupScene must fill allDice before it is copied, and PlayerSetup must
    /// create ownPlayer before saved coins are written into it. levelChip must also be loaded
    /// before UpdatePlayUI applies that level's chip values.
    /// </summary>
    private void InitGame()
    {
        boardScript.SetupScene();
        dices = boardScript.allDice;
        kratipScript.KratipSetup();
        playerScript.PlayerSetup();

        isSit = true;
        // Saved coins replace whatever PlayerSetup gave the player.
        playerScript.ownPlayer.chips = DataManager.GetPlayerCoin();
        txtPlayerCoin.text = playerScript.ownPlayer.chips.ToString("N0");
        levelChip = DataManager.GetChipLevel();
        UpdatePlayUI();

        panelMDGameOver.SetActive(false);
        highScore = DataManager.GetHighScore();

        // Any stored value other than 1 selects the automatic cycle.
        int isMNInt = DataManager.GetIsManual();
        if (isMNInt == 1)
        {
            isManual = true;
        } else
        {
            isManual = false;
        }

        maxTime = DataManager.GetOpenTimer();

        // The profit label and all three manual buttons start hidden. In manual mode the open and
        // tilt buttons appear 1.5 s later, and the close button only after a round opens.
        txtProfit.enabled = false;
        btnMNOpen.gameObject.SetActive(false);
        btnMNRin.gameObject.SetActive(false);
        btnMNClose.gameObject.SetActive(false);

        if (isManual)
        {
            // Invoke finds methods by name, so renaming ShowBtnManual or PlayShakeSound would stop
            // these calls without a compile error.
            Invoke("ShowBtnManual", 1.5f);
            Invoke("PlayShakeSound", 0.2f);
        }
    }
    /// <summary>
    /// The countdown step runs before input handling, so a click in the frame a round opens is
    /// already refused by isOpenKT. In manual mode, any staked chip hides the tilt button every
    /// frame before RinKratip advances the tilt.
    /// </summary>
    void Update()
    {
        AutoRandomDice();
        GetPlayerInput();

        if (isManual)
        {
            if (totalPayChips > 0)
            {
                btnMNRin.gameObject.SetActive(false);
            }
            RinKratip();
        }
    }
    /// <summary>
    /// Random.Range with int arguments excludes its upper bound, so each index runs from 0 to
    /// dices.Length - 1. The three picks are independent and may repeat.
    /// </summary>
    public void RandomDice()
    {
        int maxNum = dices.Length;
        numRnd1 = UnityEngine.Random.Range(0, maxNum);
        numRnd2 = UnityEngine.Random.Range(0, maxNum);
        numRnd3 = UnityEngine.Random.Range(0, maxNum);
    }
    /// <summary>
    /// Must follow RandomDice. It records the rolled values, puts their sprites on the cover and
    /// the current result row, asks the board to score them, pushes the roll into history, and
    /// moves the round's stakes to the repeat list.
    /// </summary>
    public void SetupBoardValue()
    {
        resultValues[0] = dices[numRnd1].value;
        resultValues[1] = dices[numRnd2].value;
        resultValues[2] = dices[numRnd3].value;

        kratipScript.goDiceShow1.GetComponent<SpriteRenderer>().sprite = dices[numRnd1].image;
        kratipScript.goDiceShow2.GetComponent<SpriteRenderer>().sprite = dices[numRnd2].image;
        kratipScript.goDiceShow3.GetComponent<SpriteRenderer>().sprite = dices[numRnd3].image;

        boardScript.CalculateResult(resultValues);
        // The text "blank" marks a result with no call text, and only resultText is shown.
        // Otherwise a call text X with result text Y displays as X(Y).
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

        // The first historyResults.Length rounds fill slots in order; with 5 slots, round 3 writes
        // slot 2. From round 6 onward, each slot takes the sprites of the one after it and slot
        // 0's are dropped. The newest roll then goes in the last slot, so the row always reads
        // oldest to newest.
        int maxHistoryRst = kratipScript.historyResults.Length;
        if (gameCount <= maxHistoryRst)
        {
            int historyIdx = gameCount - 1;
            kratipScript.historyResults[historyIdx].rstDice1.GetComponent<SpriteRenderer>().sprite = dices[numRnd1].imgShow;
            kratipScript.historyResults[historyIdx].rstDice2.GetComponent<SpriteRenderer>().sprite = dices[numRnd2].imgShow;
            kratipScript.historyResults[historyIdx].rstDice3.GetComponent<SpriteRenderer>().sprite = dices[numRnd3].imgShow;
        }
        else
        {
            int maxIdx = maxHistoryRst - 1;
            for (int i = 0; i < maxIdx; i++)
            {
                int j = i + 1;

                kratipScript.historyResults[i].rstDice1.GetComponent<SpriteRenderer>().sprite = kratipScript.historyResults[j].rstDice1.GetComponent<SpriteRenderer>().sprite;
                kratipScript.historyResults[i].rstDice2.GetComponent<SpriteRenderer>().sprite = kratipScript.historyResults[j].rstDice2.GetComponent<SpriteRenderer>().sprite;
                kratipScript.historyResults[i].rstDice3.GetComponent<SpriteRenderer>().sprite = kratipScript.historyResults[j].rstDice3.GetComponent<SpriteRenderer>().sprite;
            }

            int lastIdx = maxHistoryRst - 1;
            kratipScript.historyResults[lastIdx].rstDice1.GetComponent<SpriteRenderer>().sprite = dices[numRnd1].imgShow;
            kratipScript.historyResults[lastIdx].rstDice2.GetComponent<SpriteRenderer>().sprite = dices[numRnd2].imgShow;
            kratipScript.historyResults[lastIdx].rstDice3.GetComponent<SpriteRenderer>().sprite = dices[numRnd3].imgShow;
        }

        kratipScript.ShowRstAndHistory(gameCount);

        // Only a round with chips down replaces the repeat list, so a round without bets keeps the
        // previous bets available to RepeatPayChips. Emptying pPayChipList here also means
        // PayBackChip has nothing left to return once the round is open.
        if (totalPayChips > 0)
        {
            pPayChipListTemp.Clear();

            int maxLen = pPayChipList.Count;
            for (int i = 0; i < maxLen; i++)
            {
                pPayChipListTemp.Add(pPayChipList[i]);
            }

            pPayChipList.Clear();
        }
    }
    /// <summary>
    /// When seated, it refreshes ownPlayer and the coin label, and reapplies chip values for the
    /// level. It then shows the play panel and tries chip id 1, a selection UpdateChipTypeUI
    /// ignores if that chip costs more than the player has. When not seated, it hides the profit
    /// label and play panel and removes every chip highlight.
    /// </summary>
    public void UpdatePlayUI()
    {
        if (isSit)
        {
            ownPlayer = playerScript.ownPlayer;
            txtPlayerCoin.text = ownPlayer.chips.ToString("N0");
            StartChangeSelectChip();
            pnPlayObject.SetActive(true);

            ChangeSelectedChipsByBtn(1);
        } else
        {
            txtProfit.enabled = false;
            pnPlayObject.SetActive(false);

            ClearChipTypeUI();
        }
    }
    /// <summary>
    /// Opens one round. gameCount goes first because SetupBoardValue needs the new count. isOpenKT
    /// is set so AutoRandomDice cannot open again during the same countdown second.
    /// </summary>
    public void RandomAndOpen()
    {
        gameCount++;

        RandomDice();
        SetupBoardValue();
        kratipScript.OpenKratip();
        isOpenKT = true;

        // The profit label only appears if chips were staked, and the sign of profitChips picks
        // the wording. For example, a profit of -500 shows loseString followed by 500 in red.
        if (isSit)
        {
            if (totalPayChips > 0)
            {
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
                    txtProfit.text = loseString + (boardScript.profitChips * (-1)).ToString("N0");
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

            // PayChips already deducted the stakes, so only boardScript.winChips is added here.
            ownPlayer.chips = ownPlayer.chips + boardScript.winChips;
            txtPlayerCoin.text = ownPlayer.chips.ToString("N0");
            // A new high score is saved at once, before any game-over reset can lower the coin
            // total.
            if (ownPlayer.chips > highScore)
            {
                highScore = ownPlayer.chips;
                DataManager.SaveHighScore(highScore);
            }

            // Below the smallest level-1 chip the player can no longer bet. Game over starts after
            // 1 s and the coin total is not saved here, because ActivateGameOver saves its own
            // reset amount. Otherwise coins are saved after every settled round.
            if (ownPlayer.chips < DataManager.valChipLv1Arr[0])
            {
                Invoke("ActivateGameOver", 1);
            }
            else
            {
                DataManager.SavePlayerCoin(ownPlayer.chips);
            }
        }

        // In manual mode the close button appears 4 s after opening. isClickClose is cleared so
        // the countdown waits at 2 until that button is pressed.
        if (isManual)
        {
            isClickClose = false;
            Invoke("ShowBtnMNClose", 4);
        }
    }
    /// <summary>
    /// Returns the whole round's stake to the seated player, then empties the board, the total and
    /// the stake list. RepeatPayChips calls it first so a replay replaces the current bets rather
    /// than adding to them.
    /// </summary>
    public void ClearBoard()
    {
        if (!isSit)
            return;

        ownPlayer.chips = ownPlayer.chips + totalPayChips;
        txtPlayerCoin.text = ownPlayer.chips.ToString("N0");
        boardScript.ClearChipsFromChannel();
        totalPayChips = 0;
        pPayChipList.Clear();
    }
    /// <summary>
    /// Plays one random clip from audioShakes when a SoundManager exists. It is called through
    /// Invoke by name.
    /// </summary>
    public void PlayShakeSound()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.RandomizeSfx(audioShakes);
        }
    }
    /// <summary>
    /// Ends a round. The cover closes, the result is hidden, and board chips are removed without a
    /// refund because RandomAndOpen already settled them. The profit label is reset and the chip
    /// level and selected chip are fitted to the new coin total.
    /// </summary>
    public void CloseAndClear()
    {
        Invoke("PlayShakeSound", 0.2f);

        kratipScript.CloseKratip();
        kratipScript.HideResult();

        boardScript.ClearChipsFromChannel();
        totalPayChips = 0;
        txtProfit.text = "0";
        txtProfit.enabled = false;

        CheckAndChangeSelectChip();
        // If the selected stake now exceeds the player's coins, the last chip in myChips that fits
        // is chosen. With values 100, 500, 1000 and 5000 and 700 coins, that is the 500 chip. An
        // id of 0 means nothing fits, so the level is checked again and the search repeated.
        if (isSit && (selectedChips > ownPlayer.chips))
        {
            int chipId = FindChipIdByValue(ownPlayer.chips);
            if (chipId != 0)
            {
                ChangeSelectedChipsByBtn(chipId);
            }
            else
            {
                CheckAndChangeSelectChip();
                chipId = FindChipIdByValue(ownPlayer.chips);
                if (chipId != 0)
                {
                    ChangeSelectedChipsByBtn(chipId);
                }
            }
        }

        // Clearing isOpenKT reopens the board for bets. Manual mode also needs a fresh open click,
        // and its open and tilt buttons return after 1.5 s.
        isOpenKT = false;
        if (isManual)
        {
            isClickOpen = false;
            Invoke("ShowBtnManual", 1.5f);
        }
    }
    /// <summary>
    /// Moves the cover by one frame's step: -1 lowers and enlarges it, 1 raises and shrinks it, 10
    /// shakes it, and any other value does nothing. Position moves at 0.1 × 14 = 1.4 units per
    /// second. Scale changes by 0.006 per call, so its rate follows the frame rate. Each limit is
    /// tested before stepping, so one step can pass y 0, scale 1, y 2.95 or scale 0.7.
    /// </summary>
    public void KratipEffect(int direction)
    {
        float speed = 14;
        float scaleStep = 0.006f;
        float rotStep = 100;
        float timeShakeLimit = 1;

        if (direction == -1)
        {
            // Resetting here gives the next shake phase a full second.
            timerShake = 0;
            
            Vector3 position = kratipScript.kratipObj.transform.position;
            Vector3 move = new Vector3(0, -0.1f, 0);
            Vector3 scale = kratipScript.kratipObj.transform.localScale;
            Vector3 scaleUp = new Vector3(scale.x + scaleStep, scale.y + scaleStep, scale.z + scaleStep);

            if (position.y >= 0)
            {
                kratipScript.kratipObj.transform.Translate(move * speed * Time.deltaTime);
            }
            if (scale.x <= 1)
            {
                kratipScript.kratipObj.transform.localScale = scaleUp;
            }
        } else if (direction == 1)
        {
            Vector3 position = kratipScript.kratipObj.transform.position;
            Vector3 move = new Vector3(0, 0.1f, 0);
            Vector3 scale = kratipScript.kratipObj.transform.localScale;
            Vector3 scaleDown = new Vector3(scale.x - scaleStep, scale.y - scaleStep, scale.z - scaleStep);

            if (position.y <= 2.95f)
            {
                kratipScript.kratipObj.transform.Translate(move * speed * Time.deltaTime);
            }
            if (scale.x >= 0.7f)
            {
                kratipScript.kratipObj.transform.localScale = scaleDown;
            }
        } else if (direction == 10)
        {
            // For one second the z angle moves at 100 degrees per second inside a 0 to 30 band.
            // Unity reports localEulerAngles from 0 to 360, so lowering past 0 reads back near
            // 360. That fails both tests and lands in the snap branch, like rising past 30 does;
            // each snap sets 29.9 and flips direction. After the second, the angle is forced back
            // to 0 every frame.
            timerShake = timerShake + Time.deltaTime;
            if (timerShake < timeShakeLimit)
            {
                Vector3 euler = kratipScript.kratipObj.transform.localEulerAngles;
                if (euler.z < 30 && (shakeDirection == 1))
                {
                    Vector3 rotR = new Vector3(euler.x, euler.y, euler.z + rotStep * Time.deltaTime);
                    kratipScript.kratipObj.transform.localEulerAngles = rotR;

                } else if (euler.z < 30 && (shakeDirection == -1))
                {
                    Vector3 rotL = new Vector3(euler.x, euler.y, euler.z - rotStep * Time.deltaTime);
                    kratipScript.kratipObj.transform.localEulerAngles = rotL;

                } else
                {
                    Vector3 rotBack = new Vector3(euler.x, euler.y, 29.9f);
                    kratipScript.kratipObj.transform.localEulerAngles = rotBack;

                    shakeDirection *= -1;
                }
            }
            else
            {
                kratipScript.kratipObj.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }
    }
    /// <summary>
    /// Drives each round from a countdown. In automatic mode the countdown is maxTime minus the
    /// whole seconds of countTimer. With maxTime 10 it reads 10 at the start of a cycle down to 1,
    /// and 0 only on the frame where countTimer wraps.
    /// </summary>
    public void AutoRandomDice()
    {
        countTimer = countTimer + Time.deltaTime;
        int countTimeFix = maxTime - (int)countTimer;
        if (countTimer >= maxTime)
        {
            countTimer = 0;
        }

        // In manual mode the countdown becomes 8 minus the whole seconds since the open click. It
        // advances only while above 2 unless close was pressed, so it holds at 2 with the cover
        // open. Before the open click it is forced to 99999.
        if (isManual)
        {
            countTimeFix = 8 - (int)mnTimer;
            if (countTimeFix > 2 || isClickClose)
            {
                mnTimer = mnTimer + Time.deltaTime;
            }
            if (!isClickOpen)
            {
                countTimeFix = 99999;
            }
        }
        // Only automatic mode shows the seconds left before opening. With maxTime 10, countdown 10
        // shows 5 and countdown 6 shows 1, and from the opening second on it shows 0.
        if (countTimeFix > 5 && (!isManual))
        {
            txtTimer.text = (countTimeFix - 5).ToString();
        }
        else {
            txtTimer.text = "0";
        }

        // While closed, automatic mode with maxTime 10 shakes on countdown 9 and 8 and lowers the
        // cover on 7 and 6. Manual mode uses a fixed 10, so after the open click countdown 8
        // shakes and 7 and 6 lower. The idle 99999 leaves remainder 9, so after each close the
        // cover shakes once more for one second and then rests.
        if (!isOpenKT)
        {
            if (!isManual)
            {
                if (countTimeFix % maxTime < maxTime 
                    && countTimeFix % maxTime > (maxTime - 3))
                {
                    KratipEffect(10);
                }
                else if (countTimeFix % maxTime < 8 
                    && countTimeFix % maxTime > 5)
                {
                    KratipEffect(-1);
                }
            }
            else
            {
                if (countTimeFix % 10 < 10
                    && countTimeFix % 10 > 7)
                {
                    KratipEffect(10);
                }
                else if (countTimeFix % 10 < 8
                    && countTimeFix % 10 > 5)
                {
                    KratipEffect(-1);
                }
            }
            
        }
        else if (countTimeFix % maxTime < 4)
        {
            KratipEffect(1);
        }

        // countTimeFix < 10 stops the 99999 idle value from opening. isOpenKT is checked because
        // these branches are hit on every frame of their second, and RandomAndOpen and
        // CloseAndClear must each run once per round.
        if (countTimeFix % maxTime == 5 && countTimeFix < 10)
        {
            if (!isOpenKT)
            {
                RandomAndOpen();
            }
        }
        else if (countTimeFix % maxTime == 1)
        {
            // One second before closing, the three cover dice are all set to the image of
            // dices[3], replacing the rolled faces.
            kratipScript.goDiceShow1.GetComponent<SpriteRenderer>().sprite = dices[3].image;
            kratipScript.goDiceShow2.GetComponent<SpriteRenderer>().sprite = dices[3].image;
            kratipScript.goDiceShow3.GetComponent<SpriteRenderer>().sprite = dices[3].image;
        }
        else if (countTimeFix % maxTime == 0)
        {
            if (isOpenKT)
            {
                CloseAndClear();
            }
        }
    }
    /// <summary>
    /// Stakes chips on one channel. It checks that the player is seated, has enough coins and the
    /// amount is non-zero. It also refuses any second where countTimer's whole part is a multiple
    /// of 10; with maxTime 10 that is the first second of every cycle, when the close happens.
    /// isOpenKT is not checked here, because GetPlayerInput and RepeatPayChips check it before
    /// calling.
    /// </summary>
    public void PayChips(int cid, int chips)
    {
        if (!isSit)
            return;

        if ((int)countTimer % 10 == 0)
            return;
        
        if (ownPlayer.chips < chips
            || chips == 0)
            return;

        if (SoundManager.instance != null)
        {
            SoundManager.instance.PlaySingle(audioPayCoin);
        }

        ownPlayer.chips = ownPlayer.chips - chips;
        txtPlayerCoin.text = ownPlayer.chips.ToString("N0");

        boardScript.AddChipsToChannel(cid, chips);
        totalPayChips = totalPayChips + chips;

        // Each stake is recorded under the player's own id, which is what lets PayBackChip find it
        // later.
        pPayChipList.Add(new PlayerPayChip(ownPlayer.id, cid, chips));
    }
    /// <summary>
    /// Replays last round's stakes after refunding the current ones. Each stake passes PayChips'
    /// checks again, so unaffordable ones are skipped. For example, with 1200 coins and last stakes
    /// of 500 then 1000, the 500 is placed and the 1000 refused. A replay during a blocked second
    /// places nothing.
    /// </summary>
    public void RepeatPayChips()
    {
        if (isOpenKT)
            return;

        ClearBoard();

        pPayChipList.Clear();
        var tempCount = pPayChipListTemp.Count;
        for (int i = 0; i < tempCount; i++)
        {
            PayChips(pPayChipListTemp[i].cid, pPayChipListTemp[i].chips);
        }
    }
    /// <summary>
    /// Asks PlayerManager to stand the player up and reads isSit back from it, so UpdatePlayUI
    /// shows the standing layout only if the player really left.
    /// </summary>
    public void Separator()
    {
        if (!isSit)
            return;

        playerScript.Rise();
        isSit = playerScript.isSit;

        UpdatePlayUI();
    }
    /// <summary>
    /// Walks the list backward so RemoveAt does not skip the entry that slides into the removed
    /// slot. Each of the player's own stakes is refunded, removed from its board channel and
    /// subtracted from the total.
    /// </summary>
    public void PayBackChip()
    {
        if (!isSit)
            return;

        for (int i = pPayChipList.Count - 1; i >= 0; i--)
        {
            if (pPayChipList[i].pid == ownPlayer.id)
            {
                ownPlayer.chips = ownPlayer.chips + pPayChipList[i].chips;
                txtPlayerCoin.text = ownPlayer.chips.ToString("N0");

                boardScript.RemoveChipsFromChannel(pPayChipList[i].cid, pPayChipList[i].chips);
                totalPayChips = totalPayChips - pPayChipList[i].chips;

                pPayChipList.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// Same effect as PayBackChip.
    /// </summary>
    public void ResetPayChip()
    {
        PayBackChip();
    }
    /// <summary>
    /// frameCount rises every frame, and a left mouse press is turned into world x and y with the
    /// depth dropped. Inside the board box the click is refused while the cover is open or within 3
    /// frames of the last accepted click. Otherwise the first matching zone below picks the channel
    /// id. All tests are strict, so a point exactly on a boundary matches nothing.
    /// </summary>
    public void GetPlayerInput()
    {
        frameCount = frameCount + 1;
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("Clicked");
            Vector2 touchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(touchPos);
            Vector2 point = new Vector2(worldPos.x, worldPos.y);

            if (point.x > minX
                && point.x < maxX
                && point.y > minY
                && point.y < maxY)
            {
                if (isOpenKT)
                    return;
                if (frameCount < 3)
                    return;

                frameCount = 0;

                // The first eight tests are strips 0.8 wide on grid lines. They straddle the
                // horizontal line at y = minY + 2.6 = -0.5 and the vertical lines at x = -1.3, 0
                // and 1.3, stopping 0.4 short of each crossing. Each strip has its own id.
                if (point.x > (minX + (channelSize * 1)) 
                    && point.x < (minX + (channelSize * 2) - miniCSize)
                    && point.y > (minY + (channelSize * 2) - miniCSize)
                    && point.y < (minY + (channelSize * 2) + miniCSize))
                {
                    PayChips(12, selectedChips);
                }
                else
                {
                    if (point.x > (minX + (channelSize * 2) - miniCSize)
                        && point.x < (minX + (channelSize * 2) + miniCSize)
                        && point.y > (minY + (channelSize * 2) + miniCSize)
                        && point.y < (minY + (channelSize * 3)))
                    {
                        PayChips(10, selectedChips);
                    }
                    else
                    {
                        if (point.x > (minX + (channelSize * 2) - miniCSize)
                            && point.x < (minX + (channelSize * 2) + miniCSize)
                            && point.y > (minY + (channelSize * 1))
                            && point.y < (minY + (channelSize * 2) - miniCSize))
                        {
                            PayChips(23, selectedChips);
                        }
                        else
                        {
                            if (point.x > (minX + (channelSize * 2) + miniCSize)
                                && point.x < (minX + (channelSize * 3) - miniCSize)
                                && point.y > (minY + (channelSize * 2) - miniCSize)
                                && point.y < (minY + (channelSize * 2) + miniCSize))
                            {
                                PayChips(30, selectedChips);
                            }
                            else
                            {
                                if (point.x > (minX + (channelSize * 3) - miniCSize)
                                    && point.x < (minX + (channelSize * 3) + miniCSize)
                                    && point.y > (minY + (channelSize * 1))
                                    && point.y < (minY + (channelSize * 2) - miniCSize))
                                {
                                    PayChips(34, selectedChips);
                                }
                                else
                                {
                                    if (point.x > (minX + (channelSize * 3) + miniCSize)
                                        && point.x < (minX + (channelSize * 4) - miniCSize)
                                        && point.y > (minY + (channelSize * 2) - miniCSize)
                                        && point.y < (minY + (channelSize * 2) + miniCSize))
                                    {
                                        PayChips(49, selectedChips);
                                    }
                                    else
                                    {
                                        if (point.x > (minX + (channelSize * 4) - miniCSize)
                                            && point.x < (minX + (channelSize * 4) + miniCSize)
                                            && point.y > (minY + (channelSize * 1))
                                            && point.y < (minY + (channelSize * 2) - miniCSize))
                                        {
                                            PayChips(45, selectedChips);
                                        }
                                        else
                                        {
                                            if (point.x > (minX + (channelSize * 4) + miniCSize)
                                                && point.x < (minX + (channelSize * 5) - miniCSize)
                                                && point.y > (minY + (channelSize * 2) - miniCSize)
                                                && point.y < (minY + (channelSize * 2) + miniCSize))
                                            {
                                                PayChips(56, selectedChips);
                                            }
                                            else
                                            {
                                                if (point.x > (minX + (channelSize * 4) - miniCSize)
                                                    && point.x < (minX + (channelSize * 4) + miniCSize)
                                                    && point.y > (minY + (channelSize * 2) + miniCSize)
                                                    && point.y < (minY + (channelSize * 3)))
                                                {
                                                    PayChips(69, selectedChips);
                                                }
                                                else
                                                {
                                                    // Each crossing of those lines is an 0.8 square
                                                    // split into diagonal quadrants. A click at (-1.5,
                                                    // -0.6) is lower-left of the crossing at (-1.3,
                                                    // -0.5) and gives 20, while (-1.1, -0.6) is
                                                    // lower-right and gives 31. Upper-right then goes to
                                                    // 20 and upper-left to 31, and the other crossings
                                                    // follow the same pattern with their own pair of
                                                    // ids.
                                                    if ((point.x > (minX + (channelSize * 2) - miniCSize)
                                                        && point.x < (minX + (channelSize * 2))
                                                        && point.y > (minY + (channelSize * 2) - miniCSize)
                                                        && point.y < (minY + (channelSize * 2)))
                                                        || (point.x > (minX + (channelSize * 2))
                                                        && point.x < (minX + (channelSize * 2) + miniCSize)
                                                        && point.y > (minY + (channelSize * 2))
                                                        && point.y < (minY + (channelSize * 2) + miniCSize)))
                                                    {
                                                        PayChips(20, selectedChips);
                                                    }
                                                    else
                                                    {
                                                        if ((point.x > (minX + (channelSize * 2))
                                                            && point.x < (minX + (channelSize * 2) + miniCSize)
                                                            && point.y > (minY + (channelSize * 2) - miniCSize)
                                                            && point.y < (minY + (channelSize * 2)))
                                                            || (point.x > (minX + (channelSize * 2) - miniCSize)
                                                            && point.x < (minX + (channelSize * 2))
                                                            && point.y > (minY + (channelSize * 2))
                                                            && point.y < (minY + (channelSize * 2) + miniCSize)))
                                                        {
                                                            PayChips(31, selectedChips);
                                                        }
                                                        else
                                                        {
                                                            if ((point.x > (minX + (channelSize * 3) - miniCSize)
                                                                && point.x < (minX + (channelSize * 3))
                                                                && point.y > (minY + (channelSize * 2) - miniCSize)
                                                                && point.y < (minY + (channelSize * 2)))
                                                                || (point.x > (minX + (channelSize * 3))
                                                                && point.x < (minX + (channelSize * 3) + miniCSize)
                                                                && point.y > (minY + (channelSize * 2))
                                                                && point.y < (minY + (channelSize * 2) + miniCSize)))
                                                            {
                                                                PayChips(39, selectedChips);
                                                            }
                                                            else
                                                            {
                                                                if ((point.x > (minX + (channelSize * 3))
                                                                    && point.x < (minX + (channelSize * 3) + miniCSize)
                                                                    && point.y > (minY + (channelSize * 2) - miniCSize)
                                                                    && point.y < (minY + (channelSize * 2)))
                                                                    || (point.x > (minX + (channelSize * 3) - miniCSize)
                                                                    && point.x < (minX + (channelSize * 3))
                                                                    && point.y > (minY + (channelSize * 2))
                                                                    && point.y < (minY + (channelSize * 2) + miniCSize)))
                                                                {
                                                                    PayChips(40, selectedChips);
                                                                }
                                                                else
                                                                {
                                                                    if ((point.x > (minX + (channelSize * 4) - miniCSize)
                                                                        && point.x < (minX + (channelSize * 4))
                                                                        && point.y > (minY + (channelSize * 2) - miniCSize)
                                                                        && point.y < (minY + (channelSize * 2)))
                                                                        || (point.x > (minX + (channelSize * 4))
                                                                        && point.x < (minX + (channelSize * 4) + miniCSize)
                                                                        && point.y > (minY + (channelSize * 2))
                                                                        && point.y < (minY + (channelSize * 2) + miniCSize)))
                                                                    {
                                                                        PayChips(46, selectedChips);
                                                                    }
                                                                    else
                                                                    {
                                                                        if ((point.x > (minX + (channelSize * 4))
                                                                            && point.x < (minX + (channelSize * 4) + miniCSize)
                                                                            && point.y > (minY + (channelSize * 2) - miniCSize)
                                                                            && point.y < (minY + (channelSize * 2)))
                                                                            || (point.x > (minX + (channelSize * 4) - miniCSize)
                                                                            && point.x < (minX + (channelSize * 4))
                                                                            && point.y > (minY + (channelSize * 2))
                                                                            && point.y < (minY + (channelSize * 2) + miniCSize)))
                                                                        {
                                                                            PayChips(59, selectedChips);
                                                                        }
                                                                        else
                                                                        {
                                                                            // Whole cells come last, row by row from bottom to
                                                                            // top and left to right. The strips and squares
                                                                            // above have already claimed their parts, so each
                                                                            // cell's id covers only its remaining area. In the
                                                                            // top row, columns 2 and 3 share id 11 across x -1.3
                                                                            // to 1.3.
                                                                            if (point.x > (minX + (channelSize * 0))
                                                                                && point.x < (minX + (channelSize * 1))
                                                                                && point.y > (minY + (channelSize * 0))
                                                                                && point.y < (minY + (channelSize * 1)))
                                                                            {
                                                                                PayChips(123, selectedChips);
                                                                            }
                                                                            else
                                                                            {
                                                                                if (point.x > (minX + (channelSize * 1))
                                                                                    && point.x < (minX + (channelSize * 2))
                                                                                    && point.y > (minY + (channelSize * 0))
                                                                                    && point.y < (minY + (channelSize * 1)))
                                                                                {
                                                                                    PayChips(36, selectedChips);
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (point.x > (minX + (channelSize * 2))
                                                                                        && point.x < (minX + (channelSize * 3))
                                                                                        && point.y > (minY + (channelSize * 0))
                                                                                        && point.y < (minY + (channelSize * 1)))
                                                                                    {
                                                                                        PayChips(24, selectedChips);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (point.x > (minX + (channelSize * 3))
                                                                                            && point.x < (minX + (channelSize * 4))
                                                                                            && point.y > (minY + (channelSize * 0))
                                                                                            && point.y < (minY + (channelSize * 1)))
                                                                                        {
                                                                                            PayChips(35, selectedChips);
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (point.x > (minX + (channelSize * 4))
                                                                                                && point.x < (minX + (channelSize * 5))
                                                                                                && point.y > (minY + (channelSize * 0))
                                                                                                && point.y < (minY + (channelSize * 1)))
                                                                                            {
                                                                                                PayChips(41, selectedChips);
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (point.x > (minX + (channelSize * 5))
                                                                                                    && point.x < (minX + (channelSize * 6))
                                                                                                    && point.y > (minY + (channelSize * 0))
                                                                                                    && point.y < (minY + (channelSize * 1)))
                                                                                                {
                                                                                                    PayChips(456, selectedChips);
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (point.x > (minX + (channelSize * 0))
                                                                                                        && point.x < (minX + (channelSize * 1))
                                                                                                        && point.y > (minY + (channelSize * 1))
                                                                                                        && point.y < (minY + (channelSize * 2)))
                                                                                                    {
                                                                                                        PayChips(25, selectedChips);
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (point.x > (minX + (channelSize * 1))
                                                                                                            && point.x < (minX + (channelSize * 2))
                                                                                                            && point.y > (minY + (channelSize * 1))
                                                                                                            && point.y < (minY + (channelSize * 2)))
                                                                                                        {
                                                                                                            PayChips(2, selectedChips);
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if (point.x > (minX + (channelSize * 2))
                                                                                                                && point.x < (minX + (channelSize * 3))
                                                                                                                && point.y > (minY + (channelSize * 1))
                                                                                                                && point.y < (minY + (channelSize * 2)))
                                                                                                            {
                                                                                                                PayChips(3, selectedChips);
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                if (point.x > (minX + (channelSize * 3))
                                                                                                                    && point.x < (minX + (channelSize * 4))
                                                                                                                    && point.y > (minY + (channelSize * 1))
                                                                                                                    && point.y < (minY + (channelSize * 2)))
                                                                                                                {
                                                                                                                    PayChips(4, selectedChips);
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    if (point.x > (minX + (channelSize * 4))
                                                                                                                        && point.x < (minX + (channelSize * 5))
                                                                                                                        && point.y > (minY + (channelSize * 1))
                                                                                                                        && point.y < (minY + (channelSize * 2)))
                                                                                                                    {
                                                                                                                        PayChips(5, selectedChips);
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        if (point.x > (minX + (channelSize * 5))
                                                                                                                            && point.x < (minX + (channelSize * 6))
                                                                                                                            && point.y > (minY + (channelSize * 1))
                                                                                                                            && point.y < (minY + (channelSize * 2)))
                                                                                                                        {
                                                                                                                            PayChips(52, selectedChips);
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            if (point.x > (minX + (channelSize * 0))
                                                                                                                                && point.x < (minX + (channelSize * 1))
                                                                                                                                && point.y > (minY + (channelSize * 2))
                                                                                                                                && point.y < (minY + (channelSize * 3)))
                                                                                                                            {
                                                                                                                                PayChips(16, selectedChips);
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                if (point.x > (minX + (channelSize * 1))
                                                                                                                                    && point.x < (minX + (channelSize * 2))
                                                                                                                                    && point.y > (minY + (channelSize * 2))
                                                                                                                                    && point.y < (minY + (channelSize * 3)))
                                                                                                                                {
                                                                                                                                    PayChips(1, selectedChips);
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    if (point.x > (minX + (channelSize * 2))
                                                                                                                                        && point.x < (minX + (channelSize * 3))
                                                                                                                                        && point.y > (minY + (channelSize * 2))
                                                                                                                                        && point.y < (minY + (channelSize * 3)))
                                                                                                                                    {
                                                                                                                                        PayChips(0, selectedChips);
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        if (point.x > (minX + (channelSize * 3))
                                                                                                                                            && point.x < (minX + (channelSize * 4))
                                                                                                                                            && point.y > (minY + (channelSize * 2))
                                                                                                                                            && point.y < (minY + (channelSize * 3)))
                                                                                                                                        {
                                                                                                                                            PayChips(9, selectedChips);
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            if (point.x > (minX + (channelSize * 4))
                                                                                                                                                && point.x < (minX + (channelSize * 5))
                                                                                                                                                && point.y > (minY + (channelSize * 2))
                                                                                                                                                && point.y < (minY + (channelSize * 3)))
                                                                                                                                            {
                                                                                                                                                PayChips(6, selectedChips);
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                if (point.x > (minX + (channelSize * 5))
                                                                                                                                                    && point.x < (minX + (channelSize * 6))
                                                                                                                                                    && point.y > (minY + (channelSize * 2))
                                                                                                                                                    && point.y < (minY + (channelSize * 3)))
                                                                                                                                                {
                                                                                                                                                    PayChips(61, selectedChips);
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    if (point.x > (minX + (channelSize * 0))
                                                                                                                                                        && point.x < (minX + (channelSize * 1))
                                                                                                                                                        && point.y > (minY + (channelSize * 3))
                                                                                                                                                        && point.y < (minY + (channelSize * 4)))
                                                                                                                                                    {
                                                                                                                                                        PayChips(15, selectedChips);
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        if (point.x > (minX + (channelSize * 1))
                                                                                                                                                            && point.x < (minX + (channelSize * 2))
                                                                                                                                                            && point.y > (minY + (channelSize * 3))
                                                                                                                                                            && point.y < (minY + (channelSize * 4)))
                                                                                                                                                        {
                                                                                                                                                            PayChips(50, selectedChips);
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                        {
                                                                                                                                                            if (point.x > (minX + (channelSize * 2))
                                                                                                                                                                && point.x < (minX + (channelSize * 4))
                                                                                                                                                                && point.y > (minY + (channelSize * 3))
                                                                                                                                                                && point.y < (minY + (channelSize * 4)))
                                                                                                                                                            {
                                                                                                                                                                PayChips(11, selectedChips);
                                                                                                                                                            }
                                                                                                                                                            else
                                                                                                                                                            {
                                                                                                                                                                if (point.x > (minX + (channelSize * 4))
                                                                                                                                                                    && point.x < (minX + (channelSize * 5))
                                                                                                                                                                    && point.y > (minY + (channelSize * 3))
                                                                                                                                                                    && point.y < (minY + (channelSize * 4)))
                                                                                                                                                                {
                                                                                                                                                                    PayChips(60, selectedChips);
                                                                                                                                                                }
                                                                                                                                                                else
                                                                                                                                                                {
                                                                                                                                                                    if (point.x > (minX + (channelSize * 5))
                                                                                                                                                                        && point.x < (minX + (channelSize * 6))
                                                                                                                                                                        && point.y > (minY + (channelSize * 3))
                                                                                                                                                                        && point.y < (minY + (channelSize * 4)))
                                                                                                                                                                    {
                                                                                                                                                                        PayChips(62, selectedChips);
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Outside the board a zero-length 2D raycast returns the collider under the point,
                // if any. Only a standing player reacts: tags PS1 to PS8 ask PlayerManager to seat
                // the player at that number. isSit is then read back from PlayerManager rather
                // than assumed.
                RaycastHit2D hit = Physics2D.Raycast(point, Vector2.zero);
                if (hit)
                {
                    Debug.Log(hit.transform.gameObject.tag);
                    string tag = hit.transform.gameObject.tag;

                    if (!isSit)
                    {
                        if (tag.Equals("PS1"))
                        {
                            playerScript.Sit(1, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        } else if (tag.Equals("PS2"))
                        {
                            playerScript.Sit(2, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                        else if (tag.Equals("PS3"))
                        {
                            playerScript.Sit(3, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                        else if (tag.Equals("PS4"))
                        {
                            playerScript.Sit(4, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                        else if (tag.Equals("PS5"))
                        {
                            playerScript.Sit(5, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                        else if (tag.Equals("PS6"))
                        {
                            playerScript.Sit(6, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                        else if (tag.Equals("PS7"))
                        {
                            playerScript.Sit(7, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                        else if (tag.Equals("PS8"))
                        {
                            playerScript.Sit(8, 1);
                            isSit = playerScript.isSit;
                            UpdatePlayUI();
                        }
                    } else
                    {
                        Debug.Log("You had already sit");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Array.FindIndex returns -1 when no chip has the id, and ChangeSelectedChipsByBtn passes that
    /// on unchecked, so only existing ids may be used.
    /// </summary>
    public int FindChipIndexById(int id)
    {
        return Array.FindIndex(myChips, c => c.id == id);
    }
    /// <summary>
    /// Scans every chip and keeps the last one whose value is at or below val. The result 0 means
    /// no chip fits, which also means a chip with id 0 could not be told apart from no match.
    /// </summary>
    public int FindChipIdByValue(int val)
    {
        int chipId = 0;
        int maxLen = myChips.Length;
        for (int i = 0; i < maxLen; i++)
        {
            if (myChips[i].value <= val)
            {
                chipId = myChips[i].id;
            }
        }
        return chipId;
    }
    /// <summary>
    /// A chip worth more than the player's coins is refused, leaving the previous highlight and
    /// selectedChips in place. Otherwise exactly one button shows its selected sprite and its value
    /// becomes the stake.
    /// </summary>
    private void UpdateChipTypeUI(int index)
    {
        if (myChips[index].value > ownPlayer.chips)
            return;

        int maxLen = myChips.Length;
        for (int i = 0; i < maxLen; i++)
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
    /// <summary>
    /// Removes every highlight but leaves selectedChips as it was.
    /// </summary>
    private void ClearChipTypeUI()
    {
        int maxLen = myChips.Length;
        for (int i = 0; i < maxLen; i++)
        {
            myChips[i].btnChip.image.sprite = myChips[i].image;
        }
    }
    /// <summary>
    /// Maps a button's chip id to its array position before selecting it.
    /// </summary>
    public void ChangeSelectedChipsByBtn(int id)
    {
        int index = FindChipIndexById(id);
        UpdateChipTypeUI(index);
    }
    void PayMoney(Vector2 position)
    {

    }
    /// <summary>
    /// The game object was kept by DontDestroyOnLoad, so it is destroyed before loading the lobby.
    /// Otherwise it would carry into that scene. Unity applies Destroy at the end of the frame,
    /// after the load request.
    /// </summary>
    public void BackToLobby()
    {
        Destroy(gameObject);
        SceneManager.LoadScene("lobbyScene");
    }
    /// <summary>
    /// Tries one ad: an AdMob interstitial if loaded, else a Unity Ads video if ready, whose result
    /// is only logged. The main scene loads one second later whether or not an ad was shown.
    /// </summary>
    public void BackToMenu()
    {
        if (GoogleAdsManager.admobinstance != null && GoogleAdsManager.interstitial.IsLoaded())
        {
            GoogleAdsManager.interstitial.Show();
        }
        else if (Advertisement.IsReady(DataManager.unityDefaultZone))
        {
            Advertisement.Show(DataManager.unityDefaultZone, new ShowOptions()
            {
                resultCallback = result =>
                {
                    Debug.Log(result.ToString());
                }
            });
        }

        Invoke("LoadMainScene",1);
    }
    /// <summary>
    /// Destroys the persistent object before loading so a new game starts with a fresh instance.
    /// </summary>
    private void LoadMainScene()
    {
        Destroy(gameObject);
        SceneManager.LoadScene("MainScene");
    }
    /// <summary>
    /// The flag and the group's active state flip together. The flag starts true, so the first call
    /// hides the history group.
    /// </summary>
    public void SetShowHideStatic()
    {
        if (!isShowHistory)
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
    /// <summary>
    /// Retries every second until GoogleAdsManager.admobinstance exists, then requests one
    /// interstitial.
    /// </summary>
    void LoadAdmobInterstitial()
    {
        if (GoogleAdsManager.admobinstance != null)
        {
            GoogleAdsManager.admobinstance.RequestInterstitial();
        }
        else
        {
            Invoke("LoadAdmobInterstitial", 1);
        }
    }

    /// <summary>
    /// Starts the manual round: the countdown restarts at 8, AutoRandomDice stops parking it, and
    /// the open and tilt buttons are hidden until the round closes.
    /// </summary>
    public void ManualOpenKratip()
    {
        isClickOpen = true;
        mnTimer = 0;
        btnMNOpen.gameObject.SetActive(false);
        btnMNRin.gameObject.SetActive(false);
    }
    /// <summary>
    /// Called through Invoke 1.5 s after InitGame or a close.
    /// </summary>
    void ShowBtnManual()
    {
        btnMNOpen.gameObject.SetActive(true);
        btnMNRin.gameObject.SetActive(true);
    }
    /// <summary>
    /// For levels 1 to 3 it overwrites the first four chips' stored text, button label and value
    /// from the matching DataManager arrays; any other level changes nothing. myChips needs at
    /// least four entries, and each button needs a Text child.
    /// </summary>
    void SetSelectChipTextAndValue(int lv)
    {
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
    }
    /// <summary>
    /// Only ever lowers the level and saves it. At level 3, coins from valChipLv2Arr[0] up to just
    /// under valChipLv3Arr[0] drop it to 2. At level 2 or 3, coins below valChipLv2Arr[0] drop it
    /// to 1.
    /// </summary>
    void CheckAndChangeSelectChip()
    {
        if (ownPlayer.chips < DataManager.valChipLv3Arr[0] && ownPlayer.chips >= DataManager.valChipLv2Arr[0] && levelChip > 2)
        {
            levelChip = 2;
            SetSelectChipTextAndValue(levelChip);
            DataManager.SaveChipLevel(levelChip);
        } else if (ownPlayer.chips < DataManager.valChipLv2Arr[0] && levelChip > 1)
        {
            levelChip = 1;
            SetSelectChipTextAndValue(levelChip);
            DataManager.SaveChipLevel(levelChip);
        }
    }
    /// <summary>
    /// Applies the same downgrades as CheckAndChangeSelectChip. When none applies it still loads
    /// the current level, so chip values are set whenever the seated UI is built.
    /// </summary>
    void StartChangeSelectChip()
    {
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
        } else
        {
            SetSelectChipTextAndValue(levelChip);
        }
    }

    /// <summary>
    /// Tilt speed in degrees per second, the tilt angle being animated, and the cap applied after
    /// each step.
    /// </summary>
    float rinSpeed = 90;
    Vector3 euler = Vector3.zero;
    float xLimit = 46f;

    /// <summary>
    /// Refused while chips are staked or a tilt is still running. Otherwise it plays a random tilt
    /// clip, starts the animation and hides the button.
    /// </summary>
    public void StartRinKratip()
    {
        if (totalPayChips > 0 || timerRin > 0)
            return;

        if (SoundManager.instance != null)
        {
            SoundManager.instance.RandomizeSfx(audioRins);
        }

        canRinKratip = true;
        btnMNRin.gameObject.SetActive(false);
    }
    /// <summary>
    /// For two seconds it raises the x angle at 90 degrees per second until it reaches 45, about
    /// half a second in. The 46 clamp bounds a single long frame. It sets the world rotation whole,
    /// then zeroes the cover's rotation and the tilt state when time runs out.
    /// </summary>
    private void RinKratip()
    {
        if (!canRinKratip)
            return;

        float limitTime = 2;

        timerRin = timerRin + Time.deltaTime;

        if (timerRin < limitTime)
        {
            if (euler.x < 45)
            {
                euler.x = euler.x + (1 * rinSpeed) * Time.deltaTime;
                euler.x = Mathf.Clamp(euler.x, -xLimit, xLimit);
                kratipScript.kratipObj.transform.eulerAngles = euler;
            }
        } else
        {
            kratipScript.kratipObj.transform.eulerAngles = Vector3.zero;
            euler = Vector3.zero;
            timerRin = 0;
            canRinKratip = false;
        }
    }

    /// <summary>
    /// Lets the manual countdown move from 2 to 0. At 1 the cover dice are reset, and at 0
    /// CloseAndClear runs.
    /// </summary>
    public void MNCloseKratip()
    {
        isClickClose = true;
        btnMNClose.gameObject.SetActive(false);
    }
    /// <summary>
    /// Called through Invoke 4 s after a manual round opens.
    /// </summary>
    void ShowBtnMNClose()
    {
        btnMNClose.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called 1 s after a round leaves the player below the smallest level-1 chip. It plays a
    /// random game-over clip, swaps the play panel for the game-over panel, and resets and saves
    /// coins at 10000. It then calls BackToMenu after 2 s, which adds its own 1 s before the scene
    /// loads.
    /// </summary>
    void ActivateGameOver()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.RandomizeSfx(audioGameOvers);
        }
        pnPlayObject.SetActive(false);
        panelMDGameOver.SetActive(true);
        ownPlayer.chips = 10000;
        DataManager.SavePlayerCoin(ownPlayer.chips);
        Invoke("BackToMenu", 2);
    }
}
