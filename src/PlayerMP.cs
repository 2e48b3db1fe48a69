using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One player at the multiplayer table: the own player from the Combu account, the others from
/// their Photon player properties (GameManagerMP.GetPlayerData).
/// </summary>
[System.Serializable]
public class PlayerMP
{
	public long id;
	public string name = "";
	public ObscuredLong chips = 0;
	public int diamonds;
	public int playCount;
	public int winCount;
	public long experience;
	public string fbId = "";
	public int winrank1, winrank2, winrank3;
	public int winchallenge1, winchallenge2, winchallenge3;
}
