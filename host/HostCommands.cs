/*
 * Runs typed commands against the engine between frames. Execute routes all Console output through
 * a Tee so it is both printed and returned, and Run dispatches on the first word. Frame paces
 * Engine.Step against a shared stopwatch and nextFrame, and Program passes MillisToNextFrame as
 * its input timeout, so commands and frames interleave on one thread. Call and Arg turn words into
 * method arguments by reflection, and Show and ShowTree list the active scene in hierarchy order.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's typed commands (wait, click, key, call, type, show), run between frames on the main thread.
/// </summary>
public static class HostCommands
{
	public const float FrameTime = 1f / 30f;

	/// <summary>True: frames are paced to real time. False (tests): `wait` steps frames at once.</summary>
	public static bool RealTime = true;

	/// <summary>
	/// nextFrame is the stopwatch time, in seconds, when the next frame is due; it starts at 0, so
	/// the first Frame runs without waiting.
	/// </summary>
	static readonly Stopwatch clock = Stopwatch.StartNew();
	static double nextFrame;

	/// <summary>Milliseconds until the next frame is due (0 when late).</summary>
	public static int MillisToNextFrame()
	{
		// A deadline already past gives 0 rather than a negative timeout.
		return (int)Math.Max(0, (nextFrame - clock.Elapsed.TotalSeconds) * 1000);
	}

	/// <summary>Runs one frame; in real time it first waits for the frame's turn.</summary>
	public static void Frame()
	{
		if (RealTime)
		{
			double now = clock.Elapsed.TotalSeconds;
			if (nextFrame > now) System.Threading.Thread.Sleep((int)((nextFrame - now) * 1000));
			// Moves the schedule on by one frame but never leaves it more than a frame behind the
			// clock: after a frame 1 s late (nextFrame 9, now 10) the next is due near 9.967, so
			// one catch-up frame follows, not 30.
			nextFrame = Math.Max(nextFrame + FrameTime, clock.Elapsed.TotalSeconds - FrameTime);
		}
		Engine.Step(FrameTime);
	}

	/// <summary>Runs one command line and returns what it printed (also on standard output).</summary>
	public static string Execute(string line)
	{
		var captured = new StringWriter();
		TextWriter original = Console.Out;
		// Every Console write during the command reaches standard output and the captured text;
		// finally restores the writer even when the command throws.
		Console.SetOut(new Tee(original, captured));
		// A missing word (w[1] out of range) or a bad number becomes one printed error line;
		// InnerException unwraps what MethodInfo.Invoke wraps.
		try { Run(line.Trim()); }
		catch (Exception e) { Console.WriteLine(line.Trim() + ": " + (e.InnerException ?? e).Message); }
		finally { Console.SetOut(original); }
		return captured.ToString();
	}

	static void Run(string line)
	{
		// Lines starting with # are skipped; words split on spaces only, with runs of spaces
		// collapsing.
		if (line.Length == 0 || line.StartsWith("#")) return;
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "wait":
				// Seconds become a rounded frame count: wait 0.5 gives 15 frames, and wait 0.01
				// gives 0 and runs none.
				int frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / FrameTime);
				for (int i = 0; i < frames; i++) Frame();
				break;
			case "click":
				Engine.Click(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
				break;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				break;
			case "call":
				Call(w);
				break;
			case "type":
				InputField field = Need(w[1]).GetComponent<InputField>();
				if (field == null) throw new Exception(w[1] + " has no InputField");
				// The search starts at the first space, so the word type itself is not matched;
				// the text after the name keeps its inner spaces, so type InputChat hi  there sets
				// "hi  there".
				int at = line.IndexOf(w[1], line.IndexOf(' ')) + w[1].Length;
				field.text = line.Substring(at).TrimStart();
				break;
			case "show":
				Show();
				break;
			default:
				throw new Exception("unknown command (wait S, click X Y, key NAME, call OBJECT METHOD ARG..., type OBJECT TEXT..., show)");
		}
	}

	static GameObject Need(string name)
	{
		GameObject go = Engine.Find(name);
		if (go == null) throw new Exception("no active object " + name);
		return go;
	}

	/// <summary>What a button's onClick does: the method on the first component of OBJECT that has it.</summary>
	static void Call(string[] w)
	{
		GameObject go = Need(w[1]);
		string method = w[2];
		int argc = w.Length - 3;
		// Components are searched in GetComponents order, each from its own class up to, but not
		// including, MonoBehaviour, and private methods are included. The first method matching
		// both name and parameter count is invoked.
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != method || m.GetParameters().Length != argc) continue;
					ParameterInfo[] ps = m.GetParameters();
					var args = new object[argc];
					for (int i = 0; i < argc; i++) args[i] = Arg(w[3 + i], ps[i].ParameterType);
					object result = m.Invoke(mb, args);
					if (m.ReturnType != typeof(void)) Console.WriteLine("=> " + result);
					return;
				}
		throw new Exception(w[1] + " has no method " + method + " taking " + argc + " argument(s)");
	}

	static object Arg(string s, Type t)
	{
		var inv = CultureInfo.InvariantCulture;
		// The word null is accepted only for reference types; numbers parse with invariant
		// culture, enums ignore case, and objects are looked up by name.
		if (s == "null" && !t.IsValueType) return null;
		if (t == typeof(string)) return s;
		if (t == typeof(int)) return int.Parse(s, inv);
		if (t == typeof(long)) return long.Parse(s, inv);
		if (t == typeof(float)) return float.Parse(s, inv);
		if (t == typeof(double)) return double.Parse(s, inv);
		if (t == typeof(bool)) return bool.Parse(s);
		if (t.IsEnum) return Enum.Parse(t, s, true);
		if (t == typeof(GameObject)) return Need(s);
		if (typeof(Component).IsAssignableFrom(t)) return Need(s).GetComponent(t);
		// a type made from a plain value (an obscured int, long, bool or string)
		foreach (MethodInfo op in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
			if (op.Name == "op_Implicit" && op.ReturnType == t)
			{
				Type from = op.GetParameters()[0].ParameterType;
				// The word is parsed recursively as the operator's string or primitive parameter
				// and then converted; operators taking other types are passed over.
				if (from == typeof(string) || from.IsPrimitive) return op.Invoke(null, new[] { Arg(s, from) });
			}
		throw new Exception("cannot pass " + s + " as " + t.Name);
	}

	/// <summary>scene NAME, then each visible text and sprite in hierarchy order.</summary>
	static void Show()
	{
		Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
		foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
			ShowTree(root.transform);
	}

	static void ShowTree(Transform t)
	{
		GameObject go = t.gameObject;
		// An inactive object is skipped along with its whole subtree.
		if (!go.activeInHierarchy) return;
		string name = go.name;
		Text text = go.GetComponent<Text>();
		if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) Line(name, text.text);
		TextMesh mesh = go.GetComponent<TextMesh>();
		MeshRenderer mr = go.GetComponent<MeshRenderer>();
		if (mesh != null && (mr == null || mr.enabled) && !string.IsNullOrEmpty(mesh.text)) Line(name, mesh.text);
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		if (sr != null && sr.enabled && sr.sprite != null) Console.WriteLine(name + ": [" + sr.sprite.name + "]");
		Image img = go.GetComponent<Image>();
		if (img != null && img.enabled && img.sprite != null) Console.WriteLine(name + ": [" + img.sprite.name + "]");
		for (int i = 0; i < t.childCount; i++) ShowTree(t.GetChild(i));
	}

	static void Line(string name, string text)
	{
		// Removing \r first turns a CRLF into a single " / ", keeping each entry on one output
		// line.
		Console.WriteLine(name + ": " + text.Replace("\r", "").Replace("\n", " / "));
	}

	/// <summary>Writes to both the console and the command's captured output.</summary>
	class Tee : TextWriter
	{
		readonly TextWriter a, b;
		public Tee(TextWriter a, TextWriter b) { this.a = a; this.b = b; }
		public override Encoding Encoding { get { return a.Encoding; } }
		/// <summary>
		/// Both targets are written under one lock, so writes from different threads stay paired.
		/// </summary>
		public override void Write(char c) { lock (this) { a.Write(c); b.Write(c); } }
		public override void Write(string s) { lock (this) { a.Write(s); b.Write(s); } }
		public override void WriteLine(string s) { lock (this) { a.WriteLine(s); b.WriteLine(s); } }
	}
}
