using UnityEngine;

/// <summary>
/// The single-player seats: the own player, the seat taken, and each seat's text showing who sits
/// there.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	public Player ownPlayer;
	public bool isSit;
	/// <summary>
	/// Seat N's text is seatTexts[N - 1]; its renderer is on only while someone sits there.
	/// </summary>
	public TextMesh[] seatTexts;

	private int ownSeat;

	/// <summary>
	/// Creates the own player and seats it on seat 1.
	/// </summary>
	public void PlayerSetup()
	{
		ownPlayer = new Player(1, 0);
		for (int i = 0; i < seatTexts.Length; i++)
		{
			seatTexts[i].GetComponent<MeshRenderer>().enabled = false;
		}
		Sit(1, ownPlayer.id);
	}

	public void Sit(int seat, int playerId)
	{
		ownSeat = seat;
		seatTexts[seat - 1].text = "Player " + playerId;
		seatTexts[seat - 1].GetComponent<MeshRenderer>().enabled = true;
		isSit = true;
	}

	public void Rise()
	{
		seatTexts[ownSeat - 1].GetComponent<MeshRenderer>().enabled = false;
		ownSeat = 0;
		isSit = false;
	}
}
