/*
 * Defines a user record whose game stats are kept as private fields and mirrored into the
 * inherited customData table under fixed string keys. Every property setter writes both the field
 * and its customData entry, so the table always matches the fields that were set through
 * properties. The constructor seeds every key through those setters, encrypting the starting chips
 * and the win counters with keys from DataManager. FromHashtable goes the other way: after the
 * base class handles the incoming hash, it parses each known key present in customData back into
 * its field.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using Combu;
using UnityEngine;
public class CombuMyUser : User
	{
		/// <summary>
		/// Backing fields are read by the getters and are written directly only by FromHashtable.
		/// That path skips the setters, so loading does not write customData again.
		/// </summary>
		private string _name = "";
		private long _chips = 0;
		private int _diamonds = 0;
		private int _playcount = 0;
		private int _wincount = 0;
		private long _experience = 0;
		private int _isgetdailybonus = 0;
		private string _invitefbids = "";
		private int _winrank1 = 0;
		private int _winrank2 = 0;
		private int _winrank3 = 0;
		private int _winchallenge1 = 0;
		private int _winchallenge2 = 0;
		private int _winchallenge3 = 0;
		private int _tmrefillcount = 0;

		public string name {
			get{ return _name; }
			set { 
				_name = value; 
				customData ["Name"] = _name; 
			}
		}
		/// <summary>
		/// The setter stores whatever value it is given. The constructor passes an
		/// ObscuredLong.Encrypt result, so this value holds an encrypted form rather than a plain
		/// count, and readers must decrypt it with the matching key.
		/// </summary>
		public long chips {
			get{ return _chips; }
			set { 
				_chips = value; 
				customData ["Chips"] = _chips; 
			}
		}
		public int diamonds {
			get{ return _diamonds; }
			set { 
				_diamonds = value; 
				customData ["Diamonds"] = _diamonds; 
			}
		}
		public int playcount {
			get{ return _playcount; }
			set { 
				_playcount = value; 
				customData ["Playcount"] = _playcount; 
			}
		}
		public int wincount {
			get{ return _wincount; }
			set { 
				_wincount = value; 
				customData ["Wincount"] = _wincount; 
			}
		}
		public long experience {
			get{ return _experience; }
			set { 
				_experience = value; 
				customData ["Experience"] = _experience; 
			}
		}
		public int isgetdailybonus {
			get{ return _isgetdailybonus; }
			set { 
				_isgetdailybonus = value; 
				customData ["IsGetDailyBonus"] = _isgetdailybonus; 
			}
		}
		public string invitefbids {
			get{ return _invitefbids; }
			set { 
				_invitefbids = value; 
				customData ["InviteFacebookIds"] = _invitefbids; 
			}
		}
		public int winrank1 {
			get{ return _winrank1; }
			set { 
				_winrank1 = value; 
				customData ["WinRank1"] = _winrank1; 
			}
		}
		public int winrank2 {
			get{ return _winrank2; }
			set { 
				_winrank2 = value; 
				customData ["WinRank2"] = _winrank2; 
			}
		}
		public int winrank3 {
			get{ return _winrank3; }
			set { 
				_winrank3 = value; 
				customData ["WinRank3"] = _winrank3; 
			}
		}
		public int winchallenge1 {
			get{ return _winchallenge1; }
			set { 
				_winchallenge1 = value; 
				customData ["WinChallenge1"] = _winchallenge1; 
			}
		}
		public int winchallenge2 {
			get{ return _winchallenge2; }
			set { 
				_winchallenge2 = value; 
				customData ["WinChallenge2"] = _winchallenge2; 
			}
		}
		public int winchallenge3 {
			get{ return _winchallenge3; }
			set { 
				_winchallenge3 = value; 
				customData ["WinChallenge3"] = _winchallenge3; 
			}
		}
		public int tmrefillcount {
			get{ return _tmrefillcount; }
			set { 
				_tmrefillcount = value; 
				customData ["TMRefillCount"] = _tmrefillcount; 
			}
		}
		
		/// <summary>
		/// Assigning through the properties, not the fields, puts all fifteen keys into customData,
		/// even those left at zero or empty.
		/// </summary>
		public CombuMyUser () : base ()
		{
			name = "PlayerName";
			// The starting chip amount comes from DataManager.startChip and is encrypted with
			// actChipsKey before it is stored.
			chips = ObscuredLong.Encrypt (DataManager.startChip, DataManager.actChipsKey);
			diamonds = 0;
			playcount = 0;
			wincount = 0;
			experience = 0;
			isgetdailybonus = 0;
			invitefbids = "";
			// Zero still goes through ObscuredInt.Encrypt, this time with actChipsKey2. The stored
			// value is therefore the encrypted form of zero, which need not equal 0.
			winrank1 = ObscuredInt.Encrypt (0, DataManager.actChipsKey2);
			winrank2 = ObscuredInt.Encrypt (0, DataManager.actChipsKey2);
			winrank3 = ObscuredInt.Encrypt (0, DataManager.actChipsKey2);
			winchallenge1 = ObscuredInt.Encrypt (0, DataManager.actChipsKey2);
			winchallenge2 = ObscuredInt.Encrypt (0, DataManager.actChipsKey2);
			winchallenge3 = ObscuredInt.Encrypt (0, DataManager.actChipsKey2);
			tmrefillcount = 0;
		}
		
		public override void FromHashtable (Hashtable hash)
		{
			// This runs first. The key checks below read customData as it stands after the base
			// call.
			base.FromHashtable (hash);
			
			// ハッシュテーブルに含まれている場合だけパースする（パースエラーを防ぐために）
			if (customData.ContainsKey ("Name")) {
				_name = customData ["Name"].ToString ();
			}
			if (customData.ContainsKey ("Chips")) {
				// ToString followed by Parse accepts any stored type whose text is numeric. A
				// non-numeric value throws FormatException, and a value outside the range of long
				// throws OverflowException. A missing key leaves the field at its previous value.
				_chips = long.Parse(customData ["Chips"].ToString ());
			}
			if (customData.ContainsKey ("Diamonds")) {
				_diamonds = int.Parse(customData ["Diamonds"].ToString ());
			}
			if (customData.ContainsKey ("Playcount")) {
				_playcount = int.Parse(customData ["Playcount"].ToString ());
			}
			if (customData.ContainsKey ("Wincount")) {
				_wincount = int.Parse(customData ["Wincount"].ToString ());
			}
			if (customData.ContainsKey ("Experience")) {
				_experience = long.Parse(customData ["Experience"].ToString ());
			}
			if (customData.ContainsKey ("IsGetDailyBonus")) {
				_isgetdailybonus = int.Parse(customData ["IsGetDailyBonus"].ToString ());
			}
			if (customData.ContainsKey ("InviteFacebookIds")) {
				_invitefbids = customData ["InviteFacebookIds"].ToString ();
			}
			// The win counters are parsed as stored, with no decryption. They keep the same
			// encrypted form the constructor gives them.
			if (customData.ContainsKey ("WinRank1")) {
				_winrank1 = int.Parse(customData ["WinRank1"].ToString ());
			}
			if (customData.ContainsKey ("WinRank2")) {
				_winrank2 = int.Parse(customData ["WinRank2"].ToString ());
			}
			if (customData.ContainsKey ("WinRank3")) {
				_winrank3 = int.Parse(customData ["WinRank3"].ToString ());
			}
			if (customData.ContainsKey ("WinChallenge1")) {
				_winchallenge1 = int.Parse(customData ["WinChallenge1"].ToString ());
			}
			if (customData.ContainsKey ("WinChallenge2")) {
				_winchallenge2 = int.Parse(customData ["WinChallenge2"].ToString ());
			}
			if (customData.ContainsKey ("WinChallenge3")) {
				_winchallenge3 = int.Parse(customData ["WinChallenge3"].ToString ());
			}
			if (customData.ContainsKey ("TMRefillCount")) {
				_tmrefillcount = int.Parse(customData ["TMRefillCount"].ToString ());
			}
		}
		
	}
