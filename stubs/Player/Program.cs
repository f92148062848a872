// Part of the host that plays Unity's part: the console player; reads commands from standard input, one a line, and quits at the end.
using System;
using UnityEngine.StandIn;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while (!Runtime.quit && (line = Console.ReadLine()) != null)
			try { Console.Write(Host.Do(line)); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("bad command: " + line); }
		if (!Runtime.quit)
			Host.Do("quit");
	}
}
