// Stand-in for Unity's BoxCollider (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 mid = transform.TransformPoint(center), half = Vector3.zero;
			for (int k = 0; k < 3; k++)
			{
				Vector3 edge = transform.TransformPoint(center + new Vector3(k == 0 ? size.x / 2 : 0, k == 1 ? size.y / 2 : 0, k == 2 ? size.z / 2 : 0)) - mid;
				half += new Vector3(Mathf.Abs(edge.x), Mathf.Abs(edge.y), Mathf.Abs(edge.z));
			}
			min = mid - half;
			max = mid + half;
		}
	}
}
