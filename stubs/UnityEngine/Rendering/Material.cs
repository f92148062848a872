// Stand-in for Unity's Material (UnityEngine), written for ChibiTown's scripts.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color color) { colors[name] = color; }
	}
}
