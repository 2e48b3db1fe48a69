using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine.SceneManagement;

/// <summary>
/// The start, in Unity's place: `host SCENE` loads the scene, runs frames (about 30 a second) and reads
/// commands from standard input between frames; at the end of input it exits without more frames.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project host -- SCENE   (commands on standard input)");
			return 2;
		}
		Scenes.RegisterAll();
		SceneManager.LoadScene(args[0]);
		HostCommands.Frame(); // as in Unity, input comes after the first frame (Start has run)

		// stdin is read on its own thread so frames keep running while no command comes
		var lines = new BlockingCollection<string>();
		var reader = new Thread(() =>
		{
			string line;
			while ((line = Console.In.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();

		while (true)
		{
			if (lines.TryTake(out string line, HostCommands.MillisToNextFrame())) HostCommands.Execute(line);
			else if (lines.IsCompleted) break;
			else HostCommands.Frame();
		}
		Console.Out.Flush();
		Environment.Exit(0);
		return 0;
	}
}
