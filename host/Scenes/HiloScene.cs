using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Hilo scene: the objects and inspector values its scripts read.
/// </summary>
public static class HiloScene
{
	/// <summary>
	/// The board's 38 fields: the id GetPlayerInput pays and the payout rate on top of the
	/// returned stake, with a point inside the field's tap area (x, y).
	/// Singles pay per die showing the face; 123 and 456 pay less (DataManager.cutTos3Out2) when
	/// only two of their faces show.
	/// </summary>
	public static readonly float[,] Fields =
	{
		// id, rate, x, y
		{ 0, 1, -0.65f, 0.15f },     // low (3-10)
		{ 9, 1, 0.65f, 0.15f },      // high (12-18)
		{ 11, 5, 0, 1.45f },         // exactly 11
		{ 1, 1, -1.95f, 0.35f }, { 2, 1, -1.95f, -1.3f }, { 3, 1, -0.65f, -1.3f },
		{ 4, 1, 0.65f, -1.3f }, { 5, 1, 1.95f, -1.3f }, { 6, 1, 1.95f, 0.15f },
		{ 12, 5, -2.2f, -0.5f }, { 15, 5, -3.25f, 1.45f }, { 16, 5, -3.25f, 0.15f },
		{ 23, 5, -1.3f, -1.5f }, { 24, 5, -0.65f, -2.45f }, { 25, 5, -3.25f, -1.3f },
		{ 31, 5, -1.1f, -0.7f }, { 34, 5, 0, -1.5f }, { 35, 5, 0.65f, -2.45f },
		{ 36, 5, -1.95f, -2.45f }, { 41, 5, 1.95f, -2.45f }, { 45, 5, 1.3f, -1.5f },
		{ 46, 5, 1.1f, -0.7f }, { 52, 5, 3.25f, -1.3f }, { 56, 5, 1.95f, -0.5f },
		{ 61, 5, 3.25f, 0.15f }, { 62, 5, 3.25f, 1.45f },
		{ 10, 2, -1.3f, 0.4f }, { 20, 2, -1.5f, -0.7f }, { 30, 2, -0.65f, -0.5f },
		{ 40, 2, 0.2f, -0.7f }, { 50, 2, -1.95f, 1.45f }, { 60, 2, 1.95f, 1.45f },
		{ 39, 2, -0.2f, -0.7f }, { 49, 2, 0.65f, -0.5f }, { 59, 2, 1.5f, -0.7f },
		{ 69, 2, 1.3f, 0.4f },
		{ 123, 25, -3.25f, -2.45f }, { 456, 25, 3.25f, -2.45f },
	};

	/// <summary>
	/// The result call texts BoardManager picks by index (CheckResultCallText).
	/// </summary>
	public static readonly string[] CallTexts =
	{
		"3-4-5", "4-5-6", "High Side", "Low Three", "Call 4", "Call 5", "6-5-3", "6-5-2", "Low One-Four", "Call 9", "1-2-3",
	};

	public static void Build()
	{
		GameObject game = SceneKit.Obj("GameManager");
		GameManager gm = game.AddComponent<GameManager>();
		BoardManager board = game.AddComponent<BoardManager>();
		KratipManagerMP kratip = game.AddComponent<KratipManagerMP>();
		PlayerManager players = game.AddComponent<PlayerManager>();

		SoundManager sound = SceneKit.Add<SoundManager>("SoundManager");
		sound.efxSource = sound.gameObject.AddComponent<AudioSource>();

		board.allDice = Dices(game);

		// Board fields: each shows a chip and its stake while chips lie on it.
		GameObject boardObj = SceneKit.Obj("Board");
		board.channelBoard = new BoardManager.ChannelBoard[Fields.GetLength(0)];
		for (int i = 0; i < Fields.GetLength(0); i++)
		{
			int id = (int)Fields[i, 0];
			GameObject field = SceneKit.Obj("Field" + id, boardObj, Fields[i, 2], Fields[i, 3]);
			GameObject chip = SceneKit.SpriteObj("Field" + id + "Chip", field, "chip").gameObject;
			TextMesh stake = SceneKit.TextMesh("Field" + id + "Bet", field, board.defChannelChip);
			board.channelBoard[i] = new BoardManager.ChannelBoard(id, field, chip, stake, (int)Fields[i, 1]);
		}
		board.spResultBlackBlocks = new GameObject[23];
		for (int i = 0; i < 23; i++)
		{
			board.spResultBlackBlocks[i] = SceneKit.Off(SceneKit.SpriteObj("Block" + i, boardObj, "black").gameObject);
		}
		board.resultCallTextList = CallTexts;

		GameObject history = Bowl(kratip, -6f);

		// Seats PS1-PS8, left and right of the board.
		players.seatTexts = new TextMesh[8];
		for (int i = 0; i < 8; i++)
		{
			GameObject seat = SceneKit.Obj("Seat" + (i + 1), null, i < 4 ? -5f : 5f, 1.5f - 1.5f * (i % 4));
			SceneKit.Box(seat, 1.2f, 1.2f, "PS" + (i + 1));
			players.seatTexts[i] = SceneKit.TextMesh("Seat" + (i + 1) + "Name", seat);
		}

		// The UI the GameManager reads.
		GameObject ui = SceneKit.Obj("UI");
		gm.txtPlayerCoin = SceneKit.Text("PlayerCoin", ui);
		gm.txtTimer = SceneKit.Text("Timer", ui);
		gm.txtProfit = SceneKit.Text("Profit", ui);
		gm.historyGroup = history;
		// The betting panel (hidden while standing); the chip buttons stay outside it, since
		// UpdatePlayUI fills their labels before it shows the panel.
		gm.pnPlayObject = SceneKit.Obj("PlayPanel", ui);
		SceneKit.Button("RepeatButton", gm.pnPlayObject, "Repeat");
		SceneKit.Button("ClearButton", gm.pnPlayObject, "Clear");
		SceneKit.Button("ResetButton", gm.pnPlayObject, "Reset");
		gm.myChips = new GameManager.MyChip[4];
		for (int i = 0; i < 4; i++)
		{
			Button btn = SceneKit.Button("Chip" + (i + 1), ui, "", "chip" + (i + 1));
			gm.myChips[i] = new GameManager.MyChip(i + 1, btn, SceneKit.Sprite("chip" + (i + 1)), SceneKit.Sprite("chip" + (i + 1) + "Selected"), 0, 0, "");
		}
		gm.btnMNOpen = SceneKit.Button("OpenButton", ui, "Open");
		gm.btnMNClose = SceneKit.Button("CloseButton", ui, "Close");
		gm.btnMNRin = SceneKit.Button("TiltButton", ui, "Tilt");
		gm.panelMDGameOver = SceneKit.Obj("GameOverPanel", ui);
		SceneKit.Text("GameOverText", gm.panelMDGameOver, "Game Over");
		gm.winString = "WIN +";
		gm.loseString = "LOSE -";
		gm.drawString = "DRAW";

		gm.audioShakes = new[] { SceneKit.Clip("shake1"), SceneKit.Clip("shake2") };
		gm.audioRins = new[] { SceneKit.Clip("rin") };
		gm.audioGameOvers = new[] { SceneKit.Clip("gameover") };
		gm.audioPayCoin = SceneKit.Clip("coin");
		gm.audioWin = SceneKit.Clip("win");
	}

	/// <summary>
	/// Dice faces 1-6, with sprites dice1..dice6.
	/// </summary>
	public static MyDice[] Dices(GameObject game)
	{
		GameObject diceHolder = SceneKit.Obj("Dices", game);
		MyDice[] dices = new MyDice[6];
		for (int i = 0; i < 6; i++)
		{
			MyDice d = SceneKit.Add<MyDice>("Dice" + (i + 1), diceHolder);
			d.value = i + 1;
			d.image = SceneKit.Sprite("dice" + (i + 1));
			d.imgShow = d.image;
			dices[i] = d;
		}
		return dices;
	}

	/// <summary>
	/// The bowl, the dice under it, the result and ten history rows (both tables have the same);
	/// returns the history group.
	/// </summary>
	public static GameObject Bowl(KratipManagerMP kratip, float historyX)
	{
		GameObject bowl = SceneKit.Obj("Kratip", null, 0, 2.95f);
		bowl.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		kratip.kratipObj = bowl;
		kratip.goClose = SceneKit.SpriteObj("KratipClose", bowl, "kratipClose").gameObject;
		kratip.goOpen = SceneKit.SpriteObj("KratipOpen", bowl, "kratipOpen").gameObject;
		kratip.goDiceShow1 = SceneKit.SpriteObj("DiceShow1", bowl, "dice4").gameObject;
		kratip.goDiceShow2 = SceneKit.SpriteObj("DiceShow2", bowl, "dice4").gameObject;
		kratip.goDiceShow3 = SceneKit.SpriteObj("DiceShow3", bowl, "dice4").gameObject;
		kratip.txtResult = SceneKit.TextMesh("Result", null, "", 5.5f, 3.5f);
		kratip.currentResult = ResultRow("Result", null, 5.5f, 3f);
		GameObject history = SceneKit.Obj("History", null, historyX, 3f);
		kratip.historyResults = new KratipManagerMP.ResultDice[10];
		for (int i = 0; i < 10; i++)
		{
			kratip.historyResults[i] = ResultRow("History" + (i + 1), history, 0, -0.4f * i);
		}
		return history;
	}

	static KratipManagerMP.ResultDice ResultRow(string name, GameObject parent, float x, float y)
	{
		GameObject row = SceneKit.Obj(name + "Row", parent, x, y);
		return new KratipManagerMP.ResultDice(
			SceneKit.SpriteObj(name + "Dice1", row, null, -0.4f).gameObject,
			SceneKit.SpriteObj(name + "Dice2", row).gameObject,
			SceneKit.SpriteObj(name + "Dice3", row, null, 0.4f).gameObject);
	}
}
