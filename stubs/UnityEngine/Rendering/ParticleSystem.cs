// Stand-in for Unity's ParticleSystem (UnityEngine), written for ChibiTown's scripts: draws nothing.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
	}
}
