// Stand-in for Unity's LayerMask (UnityEngine), written for ChibiTown's scripts: the layers the game names.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "Ignore Raycast", 2 }, { "UI", 5 },
			{ "agent", 8 }, { "dynamic obstacle", 9 }, { "hide obstacle", 10 }, { "collision_hooks", 11 },
		};

		public static int NameToLayer(string layerName) { return layers.TryGetValue(layerName, out int l) ? l : -1; }
	}
}
