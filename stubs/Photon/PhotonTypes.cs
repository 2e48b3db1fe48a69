// Stand-in for PUN classic's small types: PhotonPlayer, Room, RoomOptions, TypedLobby, AuthenticationValues, PunRPC,
// PhotonTargets, PhotonStream, PhotonMessageInfo. A player or room belongs to the RelayClient that received it.
using System;
using ExitGames.Client.Photon;

public class PhotonPlayer
{
	internal RelayClient client;
	public int ID { get; internal set; }
	public string NickName { get; set; }
	public bool IsLocal { get; internal set; }
	public Hashtable CustomProperties { get; internal set; } = new Hashtable();

	internal PhotonPlayer(RelayClient client, int id, string nickName, bool isLocal)
	{
		this.client = client;
		ID = id;
		NickName = nickName;
		IsLocal = isLocal;
	}

	/// <summary>Merges the change here at once and sends it; the other players in the room get it from the relay.</summary>
	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		RelayClient.Merge(CustomProperties, propertiesToSet);
		if (client != null && client.InRoom) client.SetPlayerProperties(ID, propertiesToSet);
	}

	public override string ToString() { return string.Format("#{0:00} '{1}'", ID, NickName); }
}

public class Room
{
	readonly RelayClient client;
	bool isOpen, isVisible;
	public Hashtable CustomProperties { get; private set; }
	public bool IsOpen { get { return isOpen; } set { isOpen = value; client.SetRoomFlags(isOpen, isVisible); } }
	public bool IsVisible { get { return isVisible; } set { isVisible = value; client.SetRoomFlags(isOpen, isVisible); } }

	internal Room(RelayClient client, Hashtable props, bool open, bool visible)
	{
		this.client = client;
		CustomProperties = props;
		isOpen = open;
		isVisible = visible;
	}

	internal void SetFlags(bool open, bool visible) { isOpen = open; isVisible = visible; }

	/// <summary>Merges the change here at once and sends it; every player, this one too, then gets
	/// OnPhotonCustomRoomPropertiesChanged from the relay.</summary>
	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		RelayClient.Merge(CustomProperties, propertiesToSet);
		client.SetRoomProperties(propertiesToSet);
	}
}

public class RoomOptions
{
	public bool IsOpen = true;
	public bool IsVisible = true;
	public byte MaxPlayers;
	public Hashtable CustomRoomProperties;
	public string[] CustomRoomPropertiesForLobby;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}

public class AuthenticationValues
{
	public string UserId { get; set; }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, OthersBuffered }

public class PhotonStream { }

public class PhotonMessageInfo
{
	public PhotonPlayer sender;
}
