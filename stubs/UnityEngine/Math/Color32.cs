// Stand-in for Unity's Color32 (UnityEngine), written for ChibiTown's scripts.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}
}
