/*
 * Runs the login scene as a player on one device would. Each Open resets the engine and Photon
 * client, points PlayerPrefs at a file in the test folder, lets an optional prepare step save
 * values, loads MainScene and steps 0.1 s. Combu accounts are files under combu/users, which the
 * tests count and edit to disable an account or spoil its password. Results are read from the
 * printed log and from which objects exist.
 */
using System;
using System.IO;
using System.Linq;
using Combu;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The login scene's (MainScene) jobs as a player runs them, and the login's own rules.</summary>
public class LoginTests : TestWorld
{
	public LoginTests()
	{
		Environment.SetEnvironmentVariable("DEVICE_ID", "test-device-0001");
		// Only the first test starts a relay and points Photon at it; the others keep this
		// address.
		Environment.SetEnvironmentVariable("PHOTON_SERVER", "127.0.0.1:1");
		// A null value removes the variable, so Facebook login finds no user until a test sets
		// one.
		Environment.SetEnvironmentVariable("FB_USER_ID", null);
	}

	/// <summary>A new start of the game on this device: fresh engine and Photon, MainScene after `prepare`.</summary>
	void Open(string prefs = "prefs.txt", Action prepare = null)
	{
		Engine.Reset();
		PhotonNetwork.ResetForTests();
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(dir, prefs));
		// Runs after the prefs file is chosen but before the scene loads, so what it saves is read
		// at scene start.
		prepare?.Invoke();
		SceneManager.LoadScene("MainScene");
		Run("wait 0.1");
	}

	string[] Accounts { get { return Directory.GetFiles(Path.Combine(dir, "combu", "users")); } }

	[Fact]
	public void GuestRegistersOnFirstRunAuthenticatesLaterAndEntersLobby()
	{
		var relay = new PhotonRelay();
		relay.Start(0);
		try
		{
			Environment.SetEnvironmentVariable("PHOTON_SERVER", "127.0.0.1:" + relay.Port);
			// The first run registers the device's guest account and the second signs in with it.
			for (int run = 0; run < 2; run++)
			{
				Open();
				string log = Run("call LoginManager UserLogin", "wait 0.2");
				Assert.Equal(run == 0, log.Contains("Combu: registered test-device-0001"));
				Assert.Contains("Combu: signed in test-device-0001", log);
				// Sync is called and one frame stepped before the scene is checked; the lobby is
				// expected only after them.
				PhotonNetwork.Sync();
				Engine.Step(HostCommands.FrameTime);
				Assert.Equal("lobbyScene", SceneManager.GetActiveScene().name);
			}
			Assert.Single(Accounts);
			var user = (CombuMyUser)CombuManager.localUser;
			// The guest's name is G followed by at least 13 digits.
			Assert.Matches(@"^G\d{13,}$", user.name);
			Assert.Equal(user.id, PhotonNetwork.playerName);
			Assert.Equal(1, DataManager.GetIsRegisterGuest());
		}
		finally { relay.Stop(); }
	}

	[Fact]
	public void ShortDeviceIdStillShowsTheButtonsAndSignsInAsGuest()
	{
		// A three-character device id still gives the login buttons and is used to sign in.
		Environment.SetEnvironmentVariable("DEVICE_ID", "n/a");
		Open();
		Assert.True(Active("BtnGuestLogin") && !Active("Loading"));
		Assert.Contains("Combu: signed in n/a", Run("call LoginManager UserLogin", "wait 0.2"));
	}

	[Fact]
	public void FacebookSignsInTheLinkedAccountAndCancelBringsButtonsBack()
	{
		Environment.SetEnvironmentVariable("FB_USER_ID", "fb-777");
		// Both runs sign in the same linked account, so one account file remains.
		for (int run = 0; run < 2; run++)
		{
			Open();
			Run("call LoginManager LoginWithFacebook", "wait 0.2");
			Assert.Equal("fb-777", CombuManager.localUser.platforms.Single(p => p.platformKey == "Facebook").platformId);
			Assert.Equal(CombuManager.localUser.id, PhotonNetwork.playerName);
		}
		Assert.Single(Accounts);

		Environment.SetEnvironmentVariable("FB_USER_ID", null);
		Open();
		Assert.Contains("login cancelled", Run("call LoginManager LoginWithFacebook", "wait 0.2"));
		Assert.True(Active("BtnFacebookLogin") && Active("BtnGuestLogin"));
		Assert.False(Active("Loading"));
	}

	[Fact]
	public void DisabledAccountShowsBanPanelWrongPasswordOnlyBringsButtonsBack()
	{
		Open();
		Run("call LoginManager UserLogin", "wait 0.2");
		string file = Accounts.Single();
		// Flipping the flag in the account file disables it, which shows the ban panel.
		File.WriteAllText(file, File.ReadAllText(file).Replace("disabled=0", "disabled=1"));
		Open();
		Assert.Contains("Your account is disabled", Run("call LoginManager UserLogin", "wait 0.2"));
		Assert.True(Active("PnBanAlert") && Active("BtnGuestLogin"));
		Run("call LoginManager ClosePanelBan");
		Assert.False(Active("PnBanAlert"));

		// Restoring the flag but changing the stored password makes sign-in fail without the ban
		// panel.
		File.WriteAllText(file, File.ReadAllText(file).Replace("disabled=1", "disabled=0").Replace("password=", "password=x"));
		Open();
		Assert.Contains("Invalid username or password", Run("call LoginManager UserLogin", "wait 0.2"));
		Assert.True(Active("BtnGuestLogin") && !Active("PnBanAlert") && !Active("Loading"));
	}

	[Fact]
	public void LogoutEndsTheCombuSession()
	{
		Open();
		Run("call LoginManager UserLogin", "wait 0.2");
		Assert.True(CombuManager.localUser.authenticated);
		Run("call LoginManager UserLogout", "wait 0.1");
		Assert.False(CombuManager.localUser.authenticated);
		Assert.Equal(0, CombuManager.localUser.idLong);
	}

	[Theory]
	[InlineData(null, false)]
	[InlineData(-2.0, false)]
	[InlineData(-0.5, true)]
	public void NewsCloseDayIsCheckedAtStart(double? closedDaysAgo, bool pressed)
	{
		// Set to the opposite of the expected value, so the check proves that start-up set it.
		ApplicationModelMP.isPressDayCloseNews = !pressed;
		Open(prepare: () =>
		{
			if (closedDaysAgo != null)
				PlayerPrefs.SetString("DayCloseNew", DateTime.Now.AddDays(closedDaysAgo.Value).ToBinary().ToString());
		});
		Assert.Equal(pressed, ApplicationModelMP.isPressDayCloseNews);
	}

	[Fact]
	public void RegisterOfTheDevicesExistingAccountFallsBackToAuthenticating()
	{
		Open();
		Run("call LoginManager UserLogin", "wait 0.2");
		string id = CombuManager.localUser.id;
		// A new prefs file stands for a reinstall: the device's account still exists, so
		// registering fails and sign-in falls back to the same id.
		Open(prefs: "reinstalled-prefs.txt");
		string log = Run("call LoginManager UserLogin", "wait 0.2");
		Assert.Contains("register failed", log);
		Assert.Equal(id, CombuManager.localUser.id);
		Assert.Single(Accounts);
		Assert.Equal(1, DataManager.GetIsRegisterGuest());
	}
}
