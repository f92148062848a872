// Stand-in for Unity's AnimationState (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public sealed class AnimationState
	{
		public float speed { get; set; } = 1;
	}
}
