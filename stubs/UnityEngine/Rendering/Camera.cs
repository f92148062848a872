// Stand-in for Unity's Camera (UnityEngine), written for ChibiTown's scripts: a perspective camera over the whole screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		/// <summary>
		/// The near plane is fixed here; Unity's nearClipPlane defaults to 0.3 but can be set.
		/// </summary>
		const float near = 0.3f;
		static readonly List<Camera> cameras = new List<Camera>();

		public float fieldOfView { get; set; } = 60;
		public int cullingMask { get; set; } = -1;

		Camera() { cameras.Add(this); }

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				cameras.RemoveAll(c => c.destroyed);
				return cameras.Find(c => c.on && c.tag == "MainCamera");
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		static float Aspect { get { return Screen.width / (float)Screen.height; } }

		// Screen pixels from the bottom left; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = l.z * TanHalf, w = h * Aspect;
			return new Vector3((l.x / w + 1) / 2 * Screen.width, (l.y / h + 1) / 2 * Screen.height, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = position.z * TanHalf, w = h * Aspect;
			Vector3 l = new Vector3((position.x / Screen.width * 2 - 1) * w, (position.y / Screen.height * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = ScreenToWorldPoint(new Vector3(position.x, position.y, near));
			return new Ray(p, p - transform.position);
		}
	}
}
