// Stand-in for Unity's Transform (UnityEngine), written for ChibiTown's scripts.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[System.NonSerialized] internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		Quaternion local_rotation = Quaternion.identity;
		// a zero quaternion (scripts write new Quaternion(0,0,0,0) for no turn) turns nothing, as in Unity
		public Quaternion localRotation
		{
			get { return local_rotation; }
			set { local_rotation = value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0 ? Quaternion.identity : value; }
		}
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Transform root { get { return _parent is null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (_parent is null) Runtime.roots.Remove(go);
			else _parent.children.Remove(this);
			_parent = p;
			if (p is null) Runtime.roots.Add(go);
			else p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				localScale = Divide(scale, p is null ? Vector3.one : p.lossyScale);
			}
			Runtime.Sync(go);
		}

		public int GetSiblingIndex() { return _parent is null ? Runtime.roots.IndexOf(go) : _parent.children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			// A root object keeps its place here, unlike Unity, which also reorders root objects
			// among the scene's roots.
			if (_parent is null) return;
			_parent.children.Remove(this);
			_parent.children.Insert(Mathf.Clamp(index, 0, _parent.children.Count), this);
		}

		// Relative path of child names; inactive children too, as in Unity.
		public Transform Find(string name) { return Walk(name.Split('/'), 0, false); }
		public Transform FindChild(string name) { return Find(name); }
		internal Transform Walk(string[] parts, int i, bool active_only)
		{
			if (i == parts.Length) return this;
			foreach (Transform c in children)
			{
				if (c.name != parts[i] || (active_only && !c.go.active_self)) continue;
				Transform found = c.Walk(parts, i + 1, active_only);
				if (found != null) return found;
			}
			return null;
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++) yield return children[i];
		}

		public Vector3 position
		{
			get { return _parent is null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent is null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent is null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent is null ? local : _parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!(_parent is null)) p = _parent.InverseTransformPoint(p);
			return Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
		}
		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir);
		}
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
	}
}
