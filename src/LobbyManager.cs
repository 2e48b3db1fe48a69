using UnityEngine;

/// <summary>
/// The lobby's room buttons. The LoginManager beside it answers the join: it creates a room of
/// ApplicationModelMP.roomType when none is free and loads HiloMP once in a room.
/// </summary>
public class LobbyManager : MonoBehaviour
{
	public void JoinRoom(int roomType)
	{
		ApplicationModelMP.roomType = roomType;
		ExitGames.Client.Photon.Hashtable expectedProperties = new ExitGames.Client.Photon.Hashtable() { { "roomtype", roomType } };
		PhotonNetwork.JoinRandomRoom(expectedProperties, 8);
	}
}
