/*
 * Builds MainScene: a CombuManager root object and a Canvas holding the LoginManager. The Facebook
 * and guest buttons, the loading text and the test input are set into LoginManager's fields. The
 * ban alert, with its message and close button, starts switched off.
 */
using Combu;
using UnityEngine;

/// <summary>
/// Builds the login scene, MainScene: the objects and inspector values its scripts read.
/// </summary>
public static class LoginScene
{
	public static void Build()
	{
		SceneKit.Add<CombuManager>("CombuManager");
		GameObject canvas = SceneKit.Obj("Canvas");
		LoginManager login = SceneKit.Add<LoginManager>("LoginManager", canvas);
		login.btnFacebookLoginGO = SceneKit.Button("BtnFacebookLogin", canvas, "Login with Facebook", "btnFacebook", 0, -100).gameObject;
		login.btnGuestLoginGO = SceneKit.Button("BtnGuestLogin", canvas, "Play as Guest", "btnGuest", 0, -200).gameObject;
		login.loadingGO = SceneKit.Text("Loading", canvas, "Loading...").gameObject;
		login.ipfTest = SceneKit.Input("IpfTest", canvas);
		login.pnBanAlertGO = SceneKit.Off(SceneKit.Image("PnBanAlert", canvas, "pnBanAlert").gameObject);
		SceneKit.Text("PnBanAlertText", login.pnBanAlertGO, "Your account has been banned.");
		SceneKit.Button("BtnCloseBan", login.pnBanAlertGO, "Close", "btnClose", 0, -80);
	}
}
