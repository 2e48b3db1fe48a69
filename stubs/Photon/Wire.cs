// Stand-in for Photon's wire protocol: a small typed binary encoding, so each value keeps its exact .NET type
// (null, int, long, bool, string, double, Hashtable and object[]).
using System;
using System.IO;
using ExitGames.Client.Photon;

namespace Photon
{
	internal static class Wire
	{
		public static byte[] Encode(params object[] message)
		{
			var ms = new MemoryStream();
			Write(new BinaryWriter(ms), message);
			return ms.ToArray();
		}

		public static void Write(BinaryWriter w, object v)
		{
			switch (v)
			{
				case null: w.Write((byte)0); return;
				case int x: w.Write((byte)1); w.Write(x); return;
				case long x: w.Write((byte)2); w.Write(x); return;
				case bool x: w.Write((byte)3); w.Write(x); return;
				case string x: w.Write((byte)4); w.Write(x); return;
				case double x: w.Write((byte)5); w.Write(x); return;
				case Hashtable h:
					w.Write((byte)9); w.Write(h.Count);
					foreach (var kv in h) { Write(w, kv.Key); Write(w, kv.Value); }
					return;
				case object[] a:
					w.Write((byte)10); w.Write(a.Length);
					foreach (object o in a) Write(w, o);
					return;
			}
			// Any other type throws here, including byte, short, float and byte[], which Photon's
			// own serializer accepts.
			throw new ArgumentException("Photon cannot serialize a value of type " + v.GetType().FullName);
		}

		public static object Read(BinaryReader r)
		{
			byte tag = r.ReadByte();
			switch (tag)
			{
				case 0: return null;
				case 1: return r.ReadInt32();
				case 2: return r.ReadInt64();
				case 3: return r.ReadBoolean();
				case 4: return r.ReadString();
				case 5: return r.ReadDouble();
				case 9:
					var h = new Hashtable();
					for (int n = r.ReadInt32(); n > 0; n--) { object k = Read(r); h[k] = Read(r); }
					return h;
				case 10:
					var a = new object[r.ReadInt32()];
					for (int i = 0; i < a.Length; i++) a[i] = Read(r);
					return a;
			}
			throw new InvalidDataException("bad value tag " + tag);
		}
	}
}
