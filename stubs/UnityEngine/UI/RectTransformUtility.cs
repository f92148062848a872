// Stand-in for Unity's RectTransformUtility (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		// Where the screen point, seen through the camera, meets the rectangle's plane, in its local space.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = new Vector2(0, 0);
			Vector3 world = new Vector3(screenPoint.x, screenPoint.y, 0);
			if (cam != null)
			{
				Ray ray = cam.ScreenPointToRay(screenPoint);
				Vector3 normal = rect.rotation * Vector3.forward;
				float along = Vector3.Dot(ray.direction, normal);
				if (along == 0) return false;
				world = ray.origin + ray.direction * (Vector3.Dot(rect.position - ray.origin, normal) / along);
			}
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}
	}
}
