using UnityEngine;

/// <summary>
/// Builds the lobby scene: the room buttons (LobbyManager) and a LoginManager for the join's
/// callbacks (OnPhotonRandomJoinFailed creates the room, OnJoinedRoom loads HiloMP). The
/// LoginManager's own buttons are plain objects here: its Start only switches them.
/// </summary>
public static class LobbyScene
{
	public static void Build()
	{
		GameObject canvas = SceneKit.Obj("Canvas");
		SceneKit.Add<LobbyManager>("LobbyManager", canvas);
		LoginManager login = SceneKit.Add<LoginManager>("LoginManager", canvas);
		login.btnFacebookLoginGO = SceneKit.Obj("LoginFacebook", login.gameObject);
		login.btnGuestLoginGO = SceneKit.Obj("LoginGuest", login.gameObject);
		login.loadingGO = SceneKit.Obj("LoginLoading", login.gameObject);
		login.pnBanAlertGO = SceneKit.Off(SceneKit.Obj("LoginBanAlert", login.gameObject));
		SceneKit.Text("LobbyTitle", canvas, "Lobby", 0, 200);
		// Each button calls LobbyManager.JoinRoom with its room type.
		int[] roomTypes = { 1, 2, 3, 4, 11, 12, 13, 21, 22, 23, 24 };
		string[] labels = { "Table 1K", "Table 10K", "Table 100K", "Table 1M", "Challenge 3 players", "Challenge 5 players",
			"Challenge 8 players", "Shrug 1K", "Shrug 10K", "Shrug 100K", "Shrug 1M" };
		for (int i = 0; i < roomTypes.Length; i++)
		{
			SceneKit.Button("BtnRoom" + roomTypes[i], canvas, labels[i], "btnRoom", 0, 150 - 40 * i);
		}
	}
}
