/*
 * Runs the login screen, either as a device-based guest or through Facebook. Both paths
 * authenticate with Combu and end in OnUserLogin, which on success starts the Photon connection.
 * OnConnectedToMaster then loads the lobby scene. On failure, the buttons come back and the
 * loading indicator is hidden. If joining a random room fails, a room tagged with
 * ApplicationModelMP.roomType is created, and joining one loads the game scene.
 */
using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;
using Photon;
using Combu;
using UnityEngine.SceneManagement;
using System.IO;
using System;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using ExitGames.Client.Photon;

public class LoginManager : MonoBehaviour {
	public GameObject loadingGO;
	public GameObject btnFacebookLoginGO;
	public GameObject btnGuestLoginGO;
	public InputField ipfTest;

    public int isRegisteredGuest;

    public GameObject pnBanAlertGO;

	private string username = "";
	private string password = "";
	/// <summary>
	/// Appended to the device-derived prefix to form the guest password.
	/// </summary>
	private ObscuredString rndPass = "nY2xueZ";

	/// <summary>
	/// The SDK is initialized once. On later loads the app is only activated.
	/// </summary>
	public void Awake(){
		if (!FB.IsInitialized) {
			FB.Init (InitCallback, OnHideUnity);
		} else {
			FB.ActivateApp ();
		}
	}

	public void OnConnectedToMaster() {
		SceneManager.LoadScene("lobbyScene");
	}

	/// <summary>
	/// A null room name lets Photon pick one. Listing "roomtype" in CustomRoomPropertiesForLobby
	/// makes the tag visible to lobby matchmaking.
	/// </summary>
	public void OnPhotonRandomJoinFailed() {
		RoomOptions roomOptions = new RoomOptions();
		roomOptions.IsOpen = true;
		roomOptions.IsVisible = true;
		roomOptions.MaxPlayers = 8;

		string[] customPropertiesForLobby = { "roomtype"};
		roomOptions.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { { "roomtype", (int)ApplicationModelMP.roomType } };
		roomOptions.CustomRoomPropertiesForLobby = customPropertiesForLobby;
		PhotonNetwork.CreateRoom(null, roomOptions, TypedLobby.Default);
	}

	public void OnJoinedRoom() {
		SceneManager.LoadScene("HiloMP");

	}

	public void OnCreatedRoom() {

	}

	// Use this for initialization
	void Start () {
		string deviceId = SystemInfo.deviceUniqueIdentifier;
		username = deviceId;
		// Padding keeps Substring(2, 8) from throwing on short ids. For example, "abc" becomes
		// "abc0000000", then "c0000000", and then rndPass is appended.
		password = deviceId.PadRight(10, '0').Substring(2, 8) + rndPass;
        btnFacebookLoginGO.SetActive(true);
        // The guest button is hidden on WebGL. OnUserLogin and AuthCallback repeat this rule when
        // they restore the buttons.
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            btnGuestLoginGO.SetActive(false);
        }
        else
        {
            btnGuestLoginGO.SetActive(true);
        }
		loadingGO.SetActive(false);

        isRegisteredGuest = DataManager.GetIsRegisterGuest();
        // The stored value is a DateTime.ToBinary number as text, and empty means nothing is
        // stored. Convert.ToInt64 throws if the text is not numeric.
        if (DataManager.GetDayCloseNew() == "")
        {
            ApplicationModelMP.isPressDayCloseNews = false;
        }
        else
        {
            DateTime lastDayShowNews = DateTime.FromBinary(Convert.ToInt64(DataManager.GetDayCloseNew()));
            if (DateTime.Now.Subtract(lastDayShowNews) > TimeSpan.FromDays(1))
            {
                ApplicationModelMP.isPressDayCloseNews = false;
            }
            else
            {
                ApplicationModelMP.isPressDayCloseNews = true;
            }
        }
    }

    /// <summary>
    /// The display name is "G", then the local seconds from GetTimestamp, then a number from 100 to
    /// 998. On success the guest is marked registered and UserLogin runs again, which now takes the
    /// authenticate branch. On failure it authenticates with the same credentials anyway.
    /// </summary>
    public void UserRegister()
    {
        string sTimestamp = GetTimestamp(DateTime.Now);
        int nameRandom = UnityEngine.Random.Range(100, 999);

        CombuMyUser myUser = new CombuMyUser();
        myUser.userName = username;
        myUser.password = password;
        myUser.name = "G" + sTimestamp + nameRandom;
        myUser.Update((bool success, string error) =>
        {
            if (success)
            {
                isRegisteredGuest = 1;
                DataManager.SaveIsRegisterGuest(isRegisteredGuest);

                UserLogin();
            }
            else
            {
                ApplicationModelMP.isGuestUser = true;
                CombuManager.platform.Authenticate<CombuMyUser>(username, password, OnUserLogin);
            }
        });
    }

    /// <summary>
    /// This counter is shared: CreateTestUser increments it, and ReadFile overwrites it as its loop
    /// index.
    /// </summary>
    private int i = 9013;
    /// <summary>
    /// Each success schedules the next call 0.2 seconds later. Starting from 9013, users test9014
    /// through test10001 are created. The chain stops at the first failed update.
    /// </summary>
    private void CreateTestUser()
    {
        i++;
        CombuMyUser myUser = new CombuMyUser();
        myUser.userName = "test"+i;
        myUser.password = "test";
        myUser.Update((bool success, string error) =>
        {
            if (success)
            {
                if (i <= 10000)
                {
                    Invoke("CreateTestUser", 0.2f);
                }
            }
        });
    }

    private string newUserData = "";
    /// <summary>
    /// Each line is tab-separated, with the user id in column 0 and the encrypted chip count in
    /// column 2, which may be quoted. Lines of length 0 or 1 are skipped. Only counts that are not
    /// multiples of 1000 after decrypting with DataManager.actChipsKey are written out.
    /// </summary>
    private void ReadFile()
    {
        string[] data = System.IO.File.ReadAllText(@"e:\NowData.txt").Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
        Debug.Log("Data lenght : " + data.Length);

        int max = data.Length;
        for (i = 0; i < max; i++)
        {
            if (data[i].Length <= 1)
            {
                continue;
            }
            string[] splitData = data[i].Split('\t');

            if (!char.Parse(splitData[2].Substring(0, 1)).Equals('"'))
            {
                string userId = splitData[0];
                long chipDE = long.Parse(splitData[2]);
                long chip = ObscuredLong.Decrypt(chipDE, DataManager.actChipsKey);

                // For unquoted values, positive counts are rounded down and re-encrypted, so 12345
                // becomes 12000. Negative counts keep their value.
                if (chip % 1000 != 0)
                {
                    if (chip > 0)
                    {
                        chip -= chip % 1000;
                    }

                    long chipEn = ObscuredLong.Encrypt(chip, DataManager.actChipsKey);
                    newUserData += userId + "," + chip + "," + chipEn + Environment.NewLine;
                }
            }
            else
            {
                string userId = splitData[0];
                // Split('"')[1] takes the text between the first two quotes: "\"500\"" gives 500.
                long chipDE = long.Parse(splitData[2].Split('"')[1]);
                long chip = ObscuredLong.Decrypt(chipDE, DataManager.actChipsKey);

                if (chip % 1000 != 0)
                {
                    newUserData += userId + "," + chip + Environment.NewLine;
                }
            }
        }

        WriteFile();
    }

    private void WriteFile()
    {
        File.WriteAllText(@"e:\UserDataNew.txt", newUserData);
    }

    /// <summary>
    /// Whole seconds of the given local time since 1970-01-01, with the fraction dropped. One day
    /// past that date gives "86400".
    /// </summary>
    private string GetTimestamp(DateTime datetime)
    {
        long ticks = datetime.Ticks - new DateTime(1970, 1, 1).Ticks;
        ticks /= TimeSpan.TicksPerSecond;

        return ticks.ToString();
    }

	public void BackToMain() {
		SceneManager.LoadScene ("MainScene");
	}

    public void ClosePanelBan()
    {
        pnBanAlertGO.SetActive(false);
    }

	/// <summary>
	/// Returns without changing the UI if Combu is not initialized or the credentials are empty.
	/// </summary>
	public virtual void UserLogin () {		
		if (!CombuManager.isInitialized) 		{ return; }
		
		if (String.IsNullOrEmpty (username) || String.IsNullOrEmpty (password)) return;

		btnFacebookLoginGO.SetActive (false);
		btnGuestLoginGO.SetActive (false);
		loadingGO.SetActive (true);

        if (isRegisteredGuest == 0)
        {
            UserRegister();
        }
        else
        {
            ApplicationModelMP.isGuestUser = true;
            CombuManager.platform.Authenticate<CombuMyUser>(username, password, OnUserLogin);
        }
	}
	
	public virtual void UserLogout () {
        CombuManager.platform.Logout(null);
	}
	
	/// <summary>
	/// Shared callback for the guest and Facebook paths. A failure whose message is exactly "Your
	/// account is disabled" also opens the ban panel.
	/// </summary>
	protected virtual void OnUserLogin (bool success, string error) {
        if (success)
        {
            ConnectPhoton();
			// Facebook logins set isGuestUser to false, so only guest logins update the registered
			// flag.
			if (ApplicationModelMP.isGuestUser && isRegisteredGuest == 0) {
				isRegisteredGuest = 1;
				DataManager.SaveIsRegisterGuest(isRegisteredGuest);
			}
        }
        else
        {
            if (error.Equals("Your account is disabled"))
            {
                pnBanAlertGO.SetActive(true);
            }
            btnFacebookLoginGO.SetActive(true);
            if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                btnGuestLoginGO.SetActive(false);
            }
            else
            {
                btnGuestLoginGO.SetActive(true);
            }
            loadingGO.SetActive(false);
        }
	}

	/// <summary>
	/// The Photon player name and auth UserId both become the Combu user id. Nothing happens if
	/// Photon is already connected.
	/// </summary>
	private void ConnectPhoton() {
		if(!PhotonNetwork.connected){
			PhotonNetwork.playerName = CombuManager.localUser.id;

			PhotonNetwork.AuthValues = new AuthenticationValues();
			PhotonNetwork.AuthValues.UserId = PhotonNetwork.playerName;
			
			PhotonNetwork.ConnectUsingSettings(DataManager.photonUsingSetting);
        }
	}

	private void InitCallback ()
	{
		if (FB.IsInitialized) {
			FB.ActivateApp ();
		} else {
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}
	
	/// <summary>
	/// Game time is paused while the Facebook overlay hides the game and resumes when it is shown
	/// again.
	/// </summary>
	private void OnHideUnity (bool isGameShown)
	{
		if (!isGameShown) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

	public void LoginWithFacebook(){
		btnFacebookLoginGO.SetActive (false);
		btnGuestLoginGO.SetActive (false);
		loadingGO.SetActive (true);

		var perms = new List<string>(){"public_profile", "user_friends"};
		FB.LogInWithReadPermissions(perms, AuthCallback);
	}

	/// <summary>
	/// The Facebook user id is passed to Combu platform authentication. Routing the
	/// uninitialized-Combu case through OnUserLogin restores the buttons.
	/// </summary>
	private void AuthCallback (ILoginResult result) {
		if (FB.IsLoggedIn) {
			// AccessToken class will have session details
			var aToken = AccessToken.CurrentAccessToken;
			Debug.Log(aToken.UserId);
			
			foreach (string perm in aToken.Permissions) {
				Debug.Log(perm);
			}
			
			if (!CombuManager.isInitialized) {	OnUserLogin(false, "CombuManager is not initialized"); return;}
            
            ApplicationModelMP.isGuestUser = false;
			CombuManager.localUser.AuthenticatePlatform<CombuMyUser>("Facebook", aToken.UserId, OnUserLogin);
		} else {
			Debug.Log("User cancelled login");
			btnFacebookLoginGO.SetActive (true);
            if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                btnGuestLoginGO.SetActive(false);
            }
            else
            {
                btnGuestLoginGO.SetActive(true);
            }
            loadingGO.SetActive (false);
		}
	}
}
