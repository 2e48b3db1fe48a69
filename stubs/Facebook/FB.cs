// Stand-in for the Facebook Unity SDK (Facebook.Unity): logs in as FB_USER_ID with the asked permissions; unset, a cancelled login.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	/// <summary>
	/// Memberless here; the SDK's ILoginResult exposes the access token and cancellation.
	/// </summary>
	public interface ILoginResult
	{
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; private set; }
		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }

		internal static void Set(string userId, IEnumerable<string> permissions)
		{
			CurrentAccessToken = userId == null ? null : new AccessToken { UserId = userId, Permissions = new List<string>(permissions) };
		}
	}

	class LoginResult : ILoginResult
	{
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(Action onInit, Action<bool> onHideUnity)
		{
			IsInitialized = true;
			Engine.Post(() => onInit?.Invoke());
		}

		/// <summary>
		/// Empty here; the SDK logs an app activation event.
		/// </summary>
		public static void ActivateApp() { }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback)
		{
			string userId = Environment.GetEnvironmentVariable("FB_USER_ID");
			AccessToken.Set(string.IsNullOrEmpty(userId) ? null : userId, permissions);
			Debug.Log(IsLoggedIn ? "Facebook: logged in as " + userId : "Facebook: login cancelled");
			var result = new LoginResult();
			Engine.Post(() => callback?.Invoke(result));
		}
	}
}
