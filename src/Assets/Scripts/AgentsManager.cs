/*
 * Shared static registry of agents so DeselectAll can deselect every one.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AgentsManager {

	public static List<AgentController> agents = new List<AgentController>();

	public static void DeselectAll()
	{
		for (int i = 0; i < agents.Count; i++) 
		{
			agents[i].Deselect();
		}
	}
}
