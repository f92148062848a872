// Stand-in for the Analytics plug-in (a stats service), written from ChibiTown's calls: each hit is written to the log.
using UnityEngine;

public class Analytics
{
	static Analytics instance = new Analytics();

	public static Analytics GetInstance() { return instance; }

	public void SendScreen(string screen) { Debug.Log("Analytics screen: " + screen); }

	public void SendEvent(string category, string action) { Debug.Log("Analytics event: " + category + " / " + action); }
}
