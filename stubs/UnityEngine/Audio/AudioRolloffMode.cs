// Stand-in for Unity's AudioRolloffMode (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
}
