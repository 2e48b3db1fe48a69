// Stand-in for Unity Ads (UnityEngine.Advertisements): not supported here, never ready; Show's callback is never called.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return false; } }
		public static bool isInitialized { get; private set; }
		public static string gameId { get; private set; }
		public static bool testMode { get; private set; }

		public static void Initialize(string appId, bool test = false)
		{
			gameId = appId;
			testMode = test;
			isInitialized = true;
		}

		public static bool IsReady(string zoneId) { return false; }
		public static void Show(string zoneId, ShowOptions options) { }
	}
}
