// Engine stand-in: UnityEngine.Physics; there is no physics scene here, so rays strike nothing (written from the project's callers).
namespace UnityEngine
{
	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => new RaycastHit[0];
	}
}
