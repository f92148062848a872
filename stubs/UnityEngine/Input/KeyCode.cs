// Stand-in for Unity's KeyCode (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }
}
