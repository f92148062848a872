// Stand-in for Unity's JsonUtility (UnityEngine), written for ChibiTown's scripts: public fields, lists, arrays, nested types.
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}
}
