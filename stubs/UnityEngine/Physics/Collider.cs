// Stand-in for Unity's Collider (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// World axis-aligned box around the collider.
		internal abstract void Bounds(out Vector3 min, out Vector3 max);
	}
}
