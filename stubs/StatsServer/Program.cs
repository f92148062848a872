// Stand-in for the stats web service's host: runs StatsServer on 127.0.0.1 until killed.
using System;
using System.Threading;

static class Program
{
	// Port: first argument, else CHIBITOWN_STATS_PORT, else 8377.
	static void Main(string[] args)
	{
		string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("CHIBITOWN_STATS_PORT") ?? "8377";
		StatsServer server = new StatsServer();
		server.Start(int.Parse(port));
		Console.WriteLine("stats stand-in listening on 127.0.0.1:" + server.Port + " (set http_proxy=http://127.0.0.1:" + server.Port + ")");
		Thread.Sleep(Timeout.Infinite);
	}
}
