// Stand-in for Unity's EventSystem (UnityEngine.EventSystems), written for ChibiTown's scripts.
namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		internal bool next_over;
		bool over;

		public static EventSystem current { get; internal set; } = new EventSystem();

		// True on the frame after the host's Runtime.PointerOverUI(), for the one pointer the host moves (mouse or finger).
		public bool IsPointerOverGameObject() { return over; }
		/// <summary>
		/// Ignores pointerId, unlike Unity.
		/// </summary>
		public bool IsPointerOverGameObject(int pointerId) { return over; }

		internal void Apply()
		{
			over = next_over;
			next_over = false;
		}
	}
}
