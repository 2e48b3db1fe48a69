/*
 * Builds the HiloMP scene in code: SceneKit creates each object, and the result is stored in the
 * fields of GameManagerMP, BoardManagerMP, KratipManagerMP, PlayerManagerMP and ISVManager. The
 * dice, the bowl and the field table come from HiloScene, so both tables share ids, rates and tap
 * points. Several panels are switched off with SceneKit.Off right after creation, so they start
 * hidden and stay out of show until activated. The object names are what the host's click, call
 * and type commands look objects up by.
 */
using OneP.Samples;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the HiloMP scene: the objects and inspector values its scripts read. The board's fields
/// (ids, rates, tap points) and the result call texts are the Hilo scene's (HiloScene.Fields, CallTexts).
/// </summary>
public static class HiloMPScene
{
	public static void Build()
	{
		// The GameManagerMP finds its board, bowl, seats and PhotonView on its own object; RPCs go to
		// that object's components.
		GameObject game = SceneKit.Obj("GameManagerMP");
		// The PhotonView's viewID is set by hand to 1, on the same object as the four managers.
		PhotonView view = game.AddComponent<PhotonView>();
		view.viewID = 1;
		BoardManagerMP board = game.AddComponent<BoardManagerMP>();
		KratipManagerMP kratip = game.AddComponent<KratipManagerMP>();
		PlayerManagerMP players = game.AddComponent<PlayerManagerMP>();
		GameManagerMP gm = game.AddComponent<GameManagerMP>();

		// Six MyDice under a Dices child of this object, valued 1 to 6, with sprites dice1 to
		// dice6.
		board.allDice = HiloScene.Dices(game);

		// Board fields: FieldNChips shows the table's chips and total while any lie there,
		// FieldNBet the own stake.
		GameObject boardObj = SceneKit.Obj("Board");
		float[,] fields = HiloScene.Fields;
		// One ChannelBoard per row of HiloScene.Fields, kept in table order.
		board.channelBoard = new BoardManagerMP.ChannelBoard[fields.GetLength(0)];
		for (int i = 0; i < fields.GetLength(0); i++)
		{
			// Row columns are id, rate, x, y, stored as floats; for example, {11, 5, 0, 1.45}
			// gives Field11 at (0, 1.45) with rate 5.
			int id = (int)fields[i, 0];
			GameObject field = SceneKit.Obj("Field" + id, boardObj, fields[i, 2], fields[i, 3]);
			// The chip and the table total sit in the FieldNChips group, while the own stake text
			// sits directly under the field. Hiding the group therefore still leaves the stake
			// visible. Both texts start from board.defChannelChip.
			GameObject all = SceneKit.Obj("Field" + id + "Chips", field);
			GameObject chip = SceneKit.SpriteObj("Field" + id + "Chip", all, "chip").gameObject;
			TextMesh total = SceneKit.TextMesh("Field" + id + "All", all, board.defChannelChip, 0, 0.2f);
			TextMesh stake = SceneKit.TextMesh("Field" + id + "Bet", field, board.defChannelChip, 0, -0.2f);
			board.channelBoard[i] = new BoardManagerMP.ChannelBoard(id, all, chip, stake, total, (int)fields[i, 1]);
		}
		// Twenty-three black blocks, all created inactive.
		board.spResultBlackBlocks = new GameObject[23];
		for (int i = 0; i < 23; i++)
		{
			board.spResultBlackBlocks[i] = SceneKit.Off(SceneKit.SpriteObj("Block" + i, boardObj, "black").gameObject);
		}
		// The same array instance as HiloScene.CallTexts, so both boards read one list.
		board.resultCallTextList = HiloScene.CallTexts;
		// The prefab stays out of the scene and receives its SpriteRenderer and ChipMove before it
		// is handed to the board, so each Instantiate copy carries both.
		GameObject chipMove = SceneKit.Prefab("ChipMove");
		chipMove.AddComponent<SpriteRenderer>();
		chipMove.AddComponent<ChipMove>();
		board.ChipMoveGO = chipMove;
		board.spHands = SceneKit.Sprites("handLeft", "handRight");

		// Same bowl and history rows as the single-player table, with history at x = -6.5 instead
		// of -6; the returned group becomes gm.historyGroup.
		GameObject history = HiloScene.Bowl(kratip, -6.5f);

		// Seats PS1-PS4 down the left of the board, PS5-PS8 up the right; tap one to sit or to
		// see who sits there.
		players.players = new PlayerManagerMP.PlayerSlot[8];
		gm.playerSlots = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			string n = "PS" + (i + 1);
			// i = 0..3 gives (-5, 1.5) down to (-5, -3); i = 4..7 gives (5, -3) up to (5, 1.5).
			// Each seat is tagged with its own name, PS1 to PS8.
			GameObject seat = SceneKit.SpriteObj(n, null, "seat", i < 4 ? -5f : 5f, i < 4 ? 1.5f - 1.5f * i : -3f + 1.5f * (i - 4)).gameObject;
			SceneKit.Box(seat, 1.2f, 1.2f, n);
			// The avatar, name, chips and level go under the Info child, so they can be shown or
			// hidden together. Result, chat, emotion and wordart hang directly on the seat.
			GameObject info = SceneKit.Obj(n + "Info", seat);
			PlayerManagerMP.PlayerSlot slot = new PlayerManagerMP.PlayerSlot();
			slot.id = i + 1;
			slot.goInfo = info;
			slot.imgPlayer = SceneKit.SpriteObj(n + "Avatar", info, "avatar").gameObject;
			slot.txtPName = SceneKit.TextMesh(n + "Name", info, "", 0, 0.45f);
			slot.txtPChips = SceneKit.TextMesh(n + "Chips", info, "", 0, -0.45f);
			slot.txtPLevel = SceneKit.TextMesh(n + "Level", info, "", 0, -0.65f);
			slot.txtResult = SceneKit.TextMesh(n + "Result", seat, "", 0, 0.2f);
			slot.txtChat = SceneKit.TextMesh(n + "Chat", seat, "", 0, 0.8f);
			// The emotion and wordart renderers start with no sprite.
			slot.imgEmotion = SceneKit.SpriteObj(n + "Emotion", seat, null, 0.5f, 0.5f);
			slot.imgWordart = SceneKit.SpriteObj(n + "Wordart", seat, null, 0, 0.6f);
			players.players[i] = slot;
			gm.playerSlots[i] = seat;
		}
		// Same names as the button sprites below, so SceneKit.Sprite hands back the same instance
		// for each.
		players.spEmotions = SceneKit.Sprites("emotion0", "emotion1", "emotion2", "emotion3", "emotion4", "emotion5", "emotion6", "emotion7");
		players.spWordarts = SceneKit.Sprites("wordart0", "wordart1", "wordart2", "wordart3", "wordart4", "wordart5", "wordart6", "wordart7");

		// The UI the GameManagerMP and PlayerManagerMP read; panels close with
		// `call GameManagerMP ClosePanel PANEL`.
		GameObject ui = SceneKit.Obj("Canvas");
		// The info panel's texts start empty, and show skips empty text.
		players.pnPlayerInfoGO = SceneKit.Image("PnPlayerInfo", ui, "pnPlayerInfo").gameObject;
		players.txtInfoName = SceneKit.Text("InfoName", players.pnPlayerInfoGO);
		players.txtInfoChips = SceneKit.Text("InfoChips", players.pnPlayerInfoGO);
		players.txtInfoLevel = SceneKit.Text("InfoLevel", players.pnPlayerInfoGO);
		players.txtInfoPlayCount = SceneKit.Text("InfoPlayCount", players.pnPlayerInfoGO);
		players.txtInfoWinCount = SceneKit.Text("InfoWinCount", players.pnPlayerInfoGO);
		players.txtInfoWinChallenge = SceneKit.Text("InfoWinChallenge", players.pnPlayerInfoGO);
		players.pnLevelupBonusGO = SceneKit.Image("PnLevelupBonus", ui, "pnLevelupBonus").gameObject;
		SceneKit.Text("LevelupTitle", players.pnLevelupBonusGO, "Level up! Bonus chips:");
		players.txtLevelupBonus = SceneKit.Text("LevelupBonus", players.pnLevelupBonusGO);

		gm.txtPlayerCoin = SceneKit.Text("PlayerCoin", ui);
		gm.txtTimer = SceneKit.Text("Timer", ui);
		gm.txtProfit = SceneKit.Text("Profit", ui);
		gm.historyGroup = history;
		gm.btnRiseObject = SceneKit.Button("BtnRise", ui, "Stand up").gameObject;
		SceneKit.Button("BtnMenu", ui, "Menu"); // BackToMenu
		gm.pnPlayObject = SceneKit.Obj("PnPlay", ui);
		gm.myChips = new GameManagerMP.MyChip[4];
		for (int i = 0; i < 4; i++)
		{
			string c = "chip" + (i + 1);
			// An empty label is not null, so each chip button still gets an empty ChipNText child.
			Button btn = SceneKit.Button("Chip" + (i + 1), gm.pnPlayObject, "", c);
			// Chip ids are 1 to 4, with sprites chipN, chipNSelected and chipNEffect.
			gm.myChips[i] = new GameManagerMP.MyChip(i + 1, btn, SceneKit.Sprite(c), SceneKit.Sprite(c + "Selected"), SceneKit.Sprite(c + "Effect"), 0, 0, "");
		}
		gm.btnRepeat = SceneKit.Button("BtnRepeat", gm.pnPlayObject, "Repeat");
		gm.btnDouble = SceneKit.Button("BtnDouble", gm.pnPlayObject, "Double");
		SceneKit.Button("BtnReset", gm.pnPlayObject, "Reset");
		gm.btnMNOpen = SceneKit.Button("OpenButton", ui, "Open");
		gm.btnMNClose = SceneKit.Button("CloseButton", ui, "Close");
		gm.btnMNRin = SceneKit.Button("TiltButton", ui, "Tilt");
		gm.panelMDGameOver = SceneKit.Obj("PnGameOver", ui);
		SceneKit.Text("GameOverText", gm.panelMDGameOver, "Game Over");
		gm.pnAlertCheaterGO = SceneKit.Off(SceneKit.Obj("PnAlertCheater", ui));
		gm.winString = "WIN +";
		gm.loseString = "LOSE -";
		gm.drawString = "DRAW";

		// Chat, emotion and wordart: the bar opens each panel.
		gm.pnChatObject = SceneKit.Obj("PnChatBar", ui);
		SceneKit.Button("BtnChat", gm.pnChatObject, "Chat");
		SceneKit.Button("BtnEmotion", gm.pnChatObject, "Emotion");
		SceneKit.Button("BtnWordart", gm.pnChatObject, "Wordart");
		// The chat input lives inside this hidden panel.
		gm.pnChatGO = SceneKit.Off(SceneKit.Obj("PnChat", ui));
		gm.inputChatMessage = SceneKit.Input("InputChat", gm.pnChatGO);
		SceneKit.Button("BtnSendChat", gm.pnChatGO, "Send");
		gm.pnEmotionGO = SceneKit.Off(SceneKit.Obj("PnEmotion", ui));
		gm.pnWordartGO = SceneKit.Off(SceneKit.Obj("PnWordart", ui));
		// Button i uses sprite emotioni or wordarti, the same order as players.spEmotions and
		// spWordarts.
		for (int i = 0; i < 8; i++)
		{
			SceneKit.Button("BtnEmotion" + i, gm.pnEmotionGO, null, "emotion" + i);
			SceneKit.Button("BtnWordart" + i, gm.pnWordartGO, null, "wordart" + i);
		}

		// Shrug rooms: the action bar, the hint, and the list panel (ISVManager's rows) with one
		// action group per list: pick to shrug, pick to catch, the shrugs, the catches.
		gm.pnShrugPlayGO = SceneKit.Obj("PnShrugPlay", ui);
		SceneKit.Button("BtnStartShrug", gm.pnShrugPlayGO, "Shrug");
		SceneKit.Button("BtnStartCatch", gm.pnShrugPlayGO, "Catch");
		SceneKit.Button("BtnShrugList", gm.pnShrugPlayGO, "Shrugs");
		SceneKit.Button("BtnCatchList", gm.pnShrugPlayGO, "Catches");
		gm.pnShrugSuggestionGO = SceneKit.Obj("PnShrugSuggestion", ui);
		gm.txtShrugSuggestion = SceneKit.Text("ShrugSuggestion", gm.pnShrugSuggestionGO);
		// Three hint texts, picked by index.
		gm.textShowSuggession = new[] { "Tap a field to shrug a bet from", "Tap the field to shrug the bet to", "Tap a field to catch a bet on" };
		gm.pnShrugListGO = SceneKit.Obj("PnShrugList", ui);
		GameObject content = SceneKit.Obj("ISVContent", gm.pnShrugListGO);
		// The slots hold, in order, the groups containing BtnShrug, BtnCatch, BtnCancelShrug and
		// BtnCancelCatch.
		gm.pnActionShrugsGO = new GameObject[4];
		gm.pnActionShrugsGO[0] = SceneKit.Obj("PnActionShrug", gm.pnShrugListGO);
		gm.btnShrug = SceneKit.Button("BtnShrug", gm.pnActionShrugsGO[0], "Shrug");
		gm.pnActionShrugsGO[1] = SceneKit.Obj("PnActionCatch", gm.pnShrugListGO);
		gm.btnCatch = SceneKit.Button("BtnCatch", gm.pnActionShrugsGO[1], "Catch");
		gm.pnActionShrugsGO[2] = SceneKit.Obj("PnActionShrugList", gm.pnShrugListGO);
		gm.btnCancelShrug = SceneKit.Button("BtnCancelShrug", gm.pnActionShrugsGO[2], "Cancel my shrugs");
		gm.pnActionShrugsGO[3] = SceneKit.Obj("PnActionCatchList", gm.pnShrugListGO);
		gm.btnCancelCatch = SceneKit.Button("BtnCancelCatch", gm.pnActionShrugsGO[3], "Cancel my catches");
		// ISVManager gets its own root object outside the Canvas. Its rows go into ISVContent
		// under PnShrugList, and each row is instantiated from a prefab that carries a Text.
		ISVManager isv = SceneKit.Add<ISVManager>("ISVManager");
		isv.content = content.transform;
		isv.itemPrefab = SceneKit.Prefab("ISVItem");
		isv.itemPrefab.AddComponent<Text>();

		// Challenge rooms: the waiting room, the round count and the result.
		gm.txtChallengeRound = SceneKit.Text("ChallengeRound", ui);
		// The round text exists from the start but is switched off.
		SceneKit.Off(gm.txtChallengeRound.gameObject);
		gm.pnWaitingRoom = SceneKit.Off(SceneKit.Obj("PnWaitingRoom", ui));
		gm.txtWRTitle = SceneKit.Text("WaitingRoomTitle", gm.pnWaitingRoom);
		gm.txtWRDetail = SceneKit.Text("WaitingRoomDetail", gm.pnWaitingRoom);
		SceneKit.Button("BtnLeaveWaitingRoom", gm.pnWaitingRoom, "Leave"); // BackToMenu: the frame loop stops while waiting
		// Four room-type texts and six result pieces, indexed by GameManagerMP.
		gm.textChallengeType = new[] { "10 rounds, 3 players, fee 10,000", "10 rounds, 5 players, fee 50,000", "10 rounds, 8 players, fee 100,000", "Waiting for players" };
		gm.pnChallengeFinish = SceneKit.Off(SceneKit.Obj("PnChallengeFinish", ui));
		gm.txtCHDetail = SceneKit.Text("ChallengeResult", gm.pnChallengeFinish);
		gm.textChallengeResult = new[] { "You win", " chips", " and 5 points", " and 25 points", " and 50 points", "You lose" };
	}
}
