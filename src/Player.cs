/// <summary>
/// The single-player table's player: an id and the balance in chips.
/// </summary>
[System.Serializable]
public class Player
{
	public int id;
	public int chips;

	public Player(int pid, int pchips)
	{
		id = pid;
		chips = pchips;
	}
}
