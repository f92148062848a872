// Stand-in for Unity's Rect (UnityEngine), written for ChibiTown's scripts.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds no fields, unlike Unity's Rect, which has x, y, width and height.
	/// </summary>
	[Serializable]
	public struct Rect
	{
	}
}
