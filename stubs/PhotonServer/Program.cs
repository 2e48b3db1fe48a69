// Stand-in for the Photon cloud as a program: runs a PhotonRelay on the port of PHOTON_SERVER (host:port, default
// 127.0.0.1:5055) until the process is killed (Ctrl+C / kill); it does not read standard input.
using System;
using System.Threading;

static class Program
{
	static void Main()
	{
		string address = Environment.GetEnvironmentVariable("PHOTON_SERVER");
		if (string.IsNullOrEmpty(address)) address = "127.0.0.1:5055";
		var relay = new PhotonRelay { Log = line => Console.WriteLine("relay: " + line) };
		relay.Start(int.Parse(address.Substring(address.LastIndexOf(':') + 1)));
		Console.WriteLine("PhotonRelay listening on 127.0.0.1:" + relay.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
