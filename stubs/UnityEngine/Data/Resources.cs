// Stand-in for Unity's Resources (UnityEngine), written for ChibiTown's scripts: text files from the game's Resources
// folder, objects the host registered, and blank placeholders for the art that is not here.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		static Object Load(string path, Type type)
		{
			if (Runtime.resources.TryGetValue(path, out Object o)) return o;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if ((type == typeof(Object) || type == typeof(TextAsset)) && Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir))
					if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
						return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			// The game keeps its sounds under Sound/; an untyped load elsewhere is a picture.
			if (type == typeof(Object)) type = path.StartsWith("Sound/") ? typeof(AudioClip) : typeof(Sprite);
			if (type != typeof(Sprite) && type != typeof(AudioClip) && type != typeof(Texture2D)) return null;
			if (!placeholders.TryGetValue((path, type), out o))
			{
				o = (Object)Activator.CreateInstance(type, true);
				o.name = Path.GetFileName(path);
				placeholders[(path, type)] = o;
			}
			return o;
		}
	}
}
