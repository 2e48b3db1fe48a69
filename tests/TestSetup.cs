using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world per process, as Unity's is: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What every test class shares: the host's scenes, frames stepped without sleeping, the Combu
/// accounts in a fresh folder, and a fresh engine and Photon client after each test.
/// </summary>
public abstract class TestWorld : IDisposable
{
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "hilo-tests-" + Guid.NewGuid().ToString("N"));

	protected TestWorld()
	{
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("COMBU_DATA", Path.Combine(dir, "combu"));
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(dir, "prefs.txt"));
		HostCommands.RealTime = false;
		Scenes.RegisterAll();
	}

	public virtual void Dispose()
	{
		Engine.Reset();
		PhotonNetwork.ResetForTests();
		Directory.Delete(dir, true);
	}

	/// <summary>Runs host commands as a player types them; returns what they printed.</summary>
	protected static string Run(params string[] lines) { return string.Concat(lines.Select(HostCommands.Execute)); }
	protected static string Show() { return Run("show"); }
	protected static bool Active(string name) { return Engine.Find(name) != null; }
}
