// Stand-in for the Combu client (CombuManager, User, platform): accounts, custom data and scores kept in files under COMBU_DATA.
// Each account is COMBU_DATA/users/ID.txt, lines `key=value`: id, userName, password, disabled (1 refuses login),
// platform.KEY=ID (linked logins), custom.KEY=TYPE:VALUE. Scores are COMBU_DATA/scores/BOARD.txt, lines `userId=best`.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Combu
{
	public class CombuManager : MonoBehaviour
	{
		static CombuManager instance;
		public static bool isInitialized;
		public static User localUser;
		public static CombuPlatform platform = new CombuPlatform();

		void Awake()
		{
			if (instance != null && instance != this) { Destroy(gameObject); return; }
			instance = this;
			DontDestroyOnLoad(gameObject);
			isInitialized = false;
			localUser = new User();
		}

		void Start()
		{
			isInitialized = true;
		}
	}

	public class ProfilePlatform
	{
		public string platformKey, platformId;
	}

	public class Score
	{
		public int rank;
		public long value;
		public User user;
		public string formattedValue { get { return value.ToString("N0", CultureInfo.InvariantCulture); } }
	}

	public class User
	{
		public string id = "0";
		public string userName = "", password = "";
		public Hashtable customData = new Hashtable();
		public List<ProfilePlatform> platforms = new List<ProfilePlatform>();
		public bool authenticated;

		public long idLong { get { return long.Parse(id); } }

		/// <summary>Reads the server hash: Id, Username, CustomData (Hashtable), Platforms (Hashtable key → id).</summary>
		public virtual void FromHashtable(Hashtable hash)
		{
			id = hash["Id"].ToString();
			userName = (string)hash["Username"];
			foreach (DictionaryEntry e in (Hashtable)hash["CustomData"]) customData[e.Key] = e.Value;
			platforms = ((Hashtable)hash["Platforms"]).Cast<DictionaryEntry>()
				.Select(e => new ProfilePlatform { platformKey = (string)e.Key, platformId = (string)e.Value }).ToList();
		}

		/// <summary>A new user (id 0) registers, failing if the userName exists; a known one saves its record.</summary>
		public void Update(Action<bool, string> callback)
		{
			string error = null;
			if (idLong == 0)
			{
				if (CombuStore.FindBy("userName", userName) != null) error = "Username already exists";
				else id = CombuStore.Create(this).id;
				Debug.Log(error == null ? "Combu: registered " + userName + " (id " + id + ")" : "Combu: register failed: " + error);
			}
			else
			{
				var rec = CombuStore.Load(id);
				if (rec == null) error = "User not found";
				else
				{
					rec.Set(this);
					if (!string.IsNullOrEmpty(password)) rec.fields["password"] = password;
					rec.Save();
				}
			}
			Engine.Post(() => callback?.Invoke(error == null, error ?? ""));
		}

		/// <summary>Signs in the account linked to platformKey/platformId, made (from a new T) on first use.</summary>
		public void AuthenticatePlatform<T>(string platformKey, string platformId, Action<bool, string> callback) where T : User, new()
		{
			var rec = CombuStore.FindBy("platform." + platformKey, platformId);
			if (rec == null)
			{
				var user = new T { userName = platformKey + "_" + platformId };
				user.platforms.Add(new ProfilePlatform { platformKey = platformKey, platformId = platformId });
				rec = CombuStore.Create(user);
			}
			CombuPlatform.SignIn<T>(rec, callback);
		}
	}

	public class CombuPlatform
	{
		public void Authenticate<T>(string userName, string password, Action<bool, string> callback) where T : User, new()
		{
			var rec = CombuStore.FindBy("userName", userName);
			// Credentials are checked here against the plain password line of a local file,
			// whereas the Combu client sends them to its web server, which answers.
			if (rec != null && rec.fields["password"] == password) SignIn<T>(rec, callback);
			else Fail(callback, "Invalid username or password");
		}

		internal static void SignIn<T>(CombuStore rec, Action<bool, string> callback) where T : User, new()
		{
			if (rec.fields.GetValueOrDefault("disabled") == "1") { Fail(callback, "Your account is disabled"); return; }
			var user = new T();
			user.FromHashtable(rec.ToHashtable());
			user.authenticated = true;
			CombuManager.localUser = user;
			Debug.Log("Combu: signed in " + user.userName + " (id " + user.id + ")");
			Engine.Post(() => callback?.Invoke(true, ""));
		}

		static void Fail(Action<bool, string> callback, string error)
		{
			Debug.Log("Combu: login failed: " + error);
			Engine.Post(() => callback?.Invoke(false, error));
		}

		public void Logout(Action<bool, string> callback)
		{
			CombuManager.localUser = new User();
			Debug.Log("Combu: logged out");
			Engine.Post(() => callback?.Invoke(true, ""));
		}

		public void ReportScore(long score, string leaderboardId, Action<bool> callback)
		{
			var board = CombuStore.ReadScores(leaderboardId);
			string uid = CombuManager.localUser.id;
			bool ok = CombuManager.localUser.authenticated;
			if (ok && (!board.ContainsKey(uid) || board[uid] < score))
			{
				board[uid] = score;
				CombuStore.WriteLines(CombuStore.ScoresPath(leaderboardId), board.Select(p => p.Key + "=" + p.Value));
			}
			Engine.Post(() => callback?.Invoke(ok));
		}

		public void LoadScores(string leaderboardId, Action<Score[]> callback)
		{
			var scores = CombuStore.ReadScores(leaderboardId).OrderByDescending(p => p.Value).Select((p, i) =>
			{
				var user = new User();
				var rec = CombuStore.Load(p.Key);
				if (rec != null) user.FromHashtable(rec.ToHashtable());
				return new Score { rank = i + 1, value = p.Value, user = user };
			}).ToArray();
			Engine.Post(() => callback?.Invoke(scores));
		}
	}

	/// <summary>One account record on disk.</summary>
	class CombuStore
	{
		public Dictionary<string, string> fields = new Dictionary<string, string>();
		public string id { get { return fields["id"]; } }

		public static string Dir(string sub)
		{
			string dir = Path.Combine(Environment.GetEnvironmentVariable("COMBU_DATA") ?? "combu-data", sub);
			Directory.CreateDirectory(dir);
			return dir;
		}

		static string PathOf(string id) { return Path.Combine(Dir("users"), id + ".txt"); }
		public static string ScoresPath(string board) { return Path.Combine(Dir("scores"), board + ".txt"); }

		public static CombuStore Load(string id)
		{
			string path = PathOf(id);
			if (!File.Exists(path)) return null;
			var rec = new CombuStore();
			foreach (var line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) rec.fields[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
			return rec;
		}

		public static CombuStore FindBy(string key, string value)
		{
			return Directory.GetFiles(Dir("users"), "*.txt").Select(f => Load(Path.GetFileNameWithoutExtension(f)))
				.FirstOrDefault(r => r != null && r.fields.GetValueOrDefault(key) == value);
		}

		/// <summary>Takes the next free id (the file is created exclusively, so two processes never share one).</summary>
		public static CombuStore Create(User user)
		{
			for (long n = Directory.GetFiles(Dir("users"), "*.txt").Length + 1; ; n++)
			{
				try { using (new FileStream(PathOf(n.ToString()), FileMode.CreateNew)) { } }
				catch (IOException) { continue; }
				var rec = new CombuStore();
				rec.fields["id"] = n.ToString();
				rec.fields["password"] = user.password ?? "";
				rec.fields["disabled"] = "0";
				rec.Set(user);
				rec.Save();
				return rec;
			}
		}

		public void Set(User user)
		{
			fields["userName"] = user.userName;
			foreach (var p in user.platforms) fields["platform." + p.platformKey] = p.platformId;
			foreach (DictionaryEntry e in user.customData)
			{
				string type = e.Value is int ? "int" : e.Value is long ? "long" : e.Value is bool ? "bool" : e.Value is double ? "double" : "string";
				fields["custom." + e.Key] = type + ":" + Convert.ToString(e.Value, CultureInfo.InvariantCulture);
			}
		}

		public void Save()
		{
			WriteLines(PathOf(id), fields.Select(p => p.Key + "=" + p.Value));
		}

		public Hashtable ToHashtable()
		{
			var custom = new Hashtable();
			var platforms = new Hashtable();
			foreach (var p in fields)
			{
				if (p.Key.StartsWith("platform.")) platforms[p.Key.Substring(9)] = p.Value;
				if (!p.Key.StartsWith("custom.")) continue;
				int colon = p.Value.IndexOf(':');
				string type = p.Value.Substring(0, colon), v = p.Value.Substring(colon + 1);
				custom[p.Key.Substring(7)] = type == "int" ? int.Parse(v) : type == "long" ? long.Parse(v) : type == "bool" ? bool.Parse(v)
					: type == "double" ? double.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
			return new Hashtable { { "Id", id }, { "Username", fields["userName"] }, { "CustomData", custom }, { "Platforms", platforms } };
		}

		public static Dictionary<string, long> ReadScores(string board)
		{
			string path = ScoresPath(board);
			return !File.Exists(path) ? new Dictionary<string, long>() : File.ReadAllLines(path).Select(l => l.Split('='))
				.Where(a => a.Length == 2).ToDictionary(a => a[0], a => long.Parse(a[1]));
		}

		public static void WriteLines(string path, IEnumerable<string> lines)
		{
			string tmp = path + "." + Environment.ProcessId + ".tmp";
			File.WriteAllLines(tmp, lines);
			File.Move(tmp, path, true);
		}
	}
}
