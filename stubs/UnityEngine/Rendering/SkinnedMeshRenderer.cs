// Stand-in for Unity's SkinnedMeshRenderer (UnityEngine), written for ChibiTown's scripts: draws nothing.
namespace UnityEngine
{
	public sealed class SkinnedMeshRenderer : Component
	{
		[System.NonSerialized] Material own;

		// Each renderer gets its own material the first time it is asked, as in Unity.
		public Material material { get { return own ?? (own = new Material()); } }
	}
}
