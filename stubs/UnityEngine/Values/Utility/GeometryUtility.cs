// Engine stand-in: UnityEngine.GeometryUtility (written from the project's callers).
namespace UnityEngine
{
	public static class GeometryUtility
	{
		// The six planes (left, right, bottom, top, near, far) of the view volume of a world-to-clip matrix; normals point inwards.
		public static Plane[] CalculateFrustumPlanes(Matrix4x4 worldToProjectionMatrix)
		{
			Matrix4x4 m = worldToProjectionMatrix;
			Plane[] planes = new Plane[6];
			for (int i = 0; i < 6; i++)
			{
				int row = i / 2;
				float sign = i % 2 == 0 ? 1f : -1f;
				float a = m[3, 0] + sign * m[row, 0];
				float b = m[3, 1] + sign * m[row, 1];
				float c = m[3, 2] + sign * m[row, 2];
				float d = m[3, 3] + sign * m[row, 3];
				float len = Mathf.Sqrt(a * a + b * b + c * c);
				planes[i] = new Plane(new Vector3(a, b, c), len > 0f ? d / len : d);
			}
			return planes;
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
