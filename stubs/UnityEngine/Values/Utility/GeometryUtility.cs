// Engine stand-in: UnityEngine.GeometryUtility (written from the project's callers).
namespace UnityEngine
{
	public static class GeometryUtility
	{
		// The camera stand-in has no far clip setting: the engine's default distance.
		private const float FarClip = 1000f;

		// The six planes (left, right, bottom, top, near, far) of what the camera sees; normals point inwards.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			float w = camera.pixelWidth, h = camera.pixelHeight, n = camera.nearClipPlane;
			Vector3 bl = camera.ScreenToWorldPoint(new Vector3(0f, 0f, n));
			Vector3 br = camera.ScreenToWorldPoint(new Vector3(w, 0f, n));
			Vector3 tl = camera.ScreenToWorldPoint(new Vector3(0f, h, n));
			Vector3 tr = camera.ScreenToWorldPoint(new Vector3(w, h, n));
			Vector3 fbl = camera.ScreenToWorldPoint(new Vector3(0f, 0f, FarClip));
			Vector3 fbr = camera.ScreenToWorldPoint(new Vector3(w, 0f, FarClip));
			Vector3 ftl = camera.ScreenToWorldPoint(new Vector3(0f, h, FarClip));
			Vector3 inside = (bl + tr + fbl + ftl + fbr) * 0.2f;
			return new[]
			{
				Inward(bl, tl, fbl, inside),
				Inward(br, tr, fbr, inside),
				Inward(bl, br, fbl, inside),
				Inward(tl, tr, ftl, inside),
				Inward(bl, br, tl, inside),
				Inward(fbl, fbr, ftl, inside),
			};
		}

		private static Plane Inward(Vector3 a, Vector3 b, Vector3 c, Vector3 inside)
		{
			Plane p = new Plane(a, b, c);
			return p.GetDistanceToPoint(inside) >= 0f ? p : new Plane(-p.normal, -p.distance);
		}

		// True when the box is inside or crosses every plane (on the side the normals point to).
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			Vector3 min = bounds.min, max = bounds.max;
			foreach (Plane plane in planes)
			{
				Vector3 n = plane.normal;
				Vector3 farthest = new Vector3(n.x >= 0f ? max.x : min.x, n.y >= 0f ? max.y : min.y, n.z >= 0f ? max.z : min.z);
				if (plane.GetDistanceToPoint(farthest) < 0f)
					return false;
			}
			return true;
		}
	}
}
