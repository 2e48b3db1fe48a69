/*
 * Static fields shared across scenes: the room type for new Photon rooms, guest and VIP flags,
 * Facebook profile data, friend id lists and news state. NewsInfo pairs a news image address with
 * its link.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Photon;
using Combu;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ApplicationModelMP {
    public static ObscuredInt roomType = 1;
	public static bool isGuestUser = true;
	
	public static Sprite fbProfileImage = null;
	public static string fbProfileName = "";

	public static List<string> friendIds = new List<string>();

	public static bool isLoadFriendId = false;

	public static List<string> sendFriendRequestIds = new List<string>();

    public static bool isShowNews = false;

    public static ObscuredBool isVIP = true;

    /// <summary>
    /// LoginManager.Start sets this to true only when a stored news-close time is less than one day
    /// old.
    /// </summary>
    public static bool isPressDayCloseNews = false;
    public static DateTime timePressDayCloseNews;
}

[Serializable]
public class NewsInfo
{
    public string imageUrl;
    public string linkUrl;
}
