// Stand-in for Unity's TextAsset (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; private set; }

		internal TextAsset(string text) { this.text = text; }
	}
}
