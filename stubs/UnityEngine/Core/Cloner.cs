// Stand-in for Unity's Instantiate (UnityEngine), written for ChibiTown's scripts: copies a hierarchy with its
// components' serialized fields; references into the copied hierarchy are pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly object skip = new object();

		internal static Object Clone(Object original)
		{
			Transform source = original is GameObject g ? g.transform : ((Component)original).transform;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> copied = new List<Component>();
			Runtime.Hold(() =>
			{
				Copy(source, null, map, copied);
				foreach (Component c in copied) CopyFields(c, map[c], map);
			});
			Transform root = ((GameObject)map[source.gameObject]).transform;
			root.name = source.name + "(Clone)";
			root.localPosition = source.position;
			root.localRotation = source.rotation;
			root.localScale = source.lossyScale;
			Runtime.Sync(root.gameObject);
			return (Object)map[original];
		}

		static void Copy(Transform t, Transform parent, Dictionary<object, object> map, List<Component> copied)
		{
			GameObject g = t.gameObject;
			GameObject n = new GameObject(g.name, t is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			n.tag = g.tag;
			n.layer = g.layer;
			n.active_self = g.active_self;
			n.transform.SetParent(parent, false);
			map[g] = n;
			foreach (Component c in g.components)
			{
				map[c] = c is Transform ? n.transform : n.Attach(c.GetType());
				copied.Add(c);
			}
			foreach (Transform child in t.children) Copy(child, n.transform, map, copied);
		}

		// Engine components keep all their state; scripts and [Serializable] types their public fields.
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					// Scripts keep only their public fields here; Unity also copies private fields
					// marked [SerializeField], which in this stub stay as the new component sets
					// them.
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(engine || f.IsPublic)) continue;
					object v = CopyValue(f.GetValue(from), map);
					if (v != skip) f.SetValue(to, v);
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (v is UnityEventBase e) return e.Copy(map);
			if (v is Delegate) return skip;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || (t.IsValueType && t.Assembly == typeof(Object).Assembly)) return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly) return skip;
			object n = t.IsValueType || t.GetConstructor(Type.EmptyTypes) == null ? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t);
			CopyFields(v, n, map);
			return n;
		}
	}
}
