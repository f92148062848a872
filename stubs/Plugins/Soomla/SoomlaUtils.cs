// Stand-in for the Soomla plug-in's logging, written from ChibiTown's calls: prints to the log.
using UnityEngine;

namespace Soomla
{
	public static class SoomlaUtils
	{
		public static void LogDebug(string tag, string message) { Debug.Log("SOOMLA " + tag + ": " + message); }

		public static void LogError(string tag, string message) { Debug.Log("SOOMLA ERROR " + tag + ": " + message); }
	}
}
