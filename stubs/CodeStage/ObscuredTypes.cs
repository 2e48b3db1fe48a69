// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredTypes: values kept xor-encoded in memory, converting to and from the plain type.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	static class ObscuredKey
	{
		static readonly Random rnd = new Random();
		public static long Next() { lock (rnd) return rnd.NextInt64(1, long.MaxValue); }
	}

	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		/// <summary>
		/// Unity serializes only public or SerializeField fields, so neither field of this stub is
		/// saved in a scene or prefab. The toolkit's own obscured types keep their value when
		/// serialized.
		/// </summary>
		int key, hidden;

		ObscuredInt(int value) { key = (int)ObscuredKey.Next(); hidden = value ^ key; }

		public static int Encrypt(int value, int key) { return value ^ key; }
		public static int Decrypt(int value, int key) { return value ^ key; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.hidden ^ value.key; }
		public static ObscuredInt operator ++(ObscuredInt a) { return new ObscuredInt((int)a + 1); }

		public bool Equals(ObscuredInt other) { return (int)this == (int)other; }
		public override bool Equals(object obj) { return obj is ObscuredInt o ? Equals(o) : obj is int i && i == (int)this; }
		public override int GetHashCode() { return ((int)this).GetHashCode(); }
		public override string ToString() { return ((int)this).ToString(); }
		public string ToString(string format) { return ((int)this).ToString(format); }
	}

	[Serializable]
	public struct ObscuredLong : IEquatable<ObscuredLong>
	{
		long key, hidden;

		ObscuredLong(long value) { key = ObscuredKey.Next(); hidden = value ^ key; }

		public static long Encrypt(long value, long key) { return value ^ key; }
		public static long Decrypt(long value, long key) { return value ^ key; }

		public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
		public static implicit operator long(ObscuredLong value) { return value.hidden ^ value.key; }

		public bool Equals(ObscuredLong other) { return (long)this == (long)other; }
		public override bool Equals(object obj) { return obj is ObscuredLong o ? Equals(o) : obj is long l && l == (long)this; }
		public override int GetHashCode() { return ((long)this).GetHashCode(); }
		public override string ToString() { return ((long)this).ToString(); }
		public string ToString(string format) { return ((long)this).ToString(format); }
	}

	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		byte key, hidden;

		ObscuredBool(bool value) { key = (byte)ObscuredKey.Next(); hidden = (byte)((value ? 1 : 0) ^ key); }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return (value.hidden ^ value.key) != 0; }

		public bool Equals(ObscuredBool other) { return (bool)this == (bool)other; }
		public override bool Equals(object obj) { return obj is ObscuredBool o ? Equals(o) : obj is bool b && b == (bool)this; }
		public override int GetHashCode() { return ((bool)this).GetHashCode(); }
		public override string ToString() { return ((bool)this).ToString(); }
	}

	[Serializable]
	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		readonly char key;
		readonly char[] hidden;

		ObscuredString(string value)
		{
			key = (char)ObscuredKey.Next();
			hidden = new char[value.Length];
			for (int i = 0; i < value.Length; i++) hidden[i] = (char)(value[i] ^ key);
		}

		string Plain()
		{
			var chars = new char[hidden.Length];
			for (int i = 0; i < hidden.Length; i++) chars[i] = (char)(hidden[i] ^ key);
			return new string(chars);
		}

		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return value?.Plain(); }

		public bool Equals(ObscuredString other) { return other != null && Plain() == other.Plain(); }
		public override bool Equals(object obj) { return obj is ObscuredString o ? Equals(o) : obj is string s && s == Plain(); }
		public override int GetHashCode() { return Plain().GetHashCode(); }
		public override string ToString() { return Plain(); }
	}
}
