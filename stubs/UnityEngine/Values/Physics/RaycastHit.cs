// Engine stand-in: UnityEngine.RaycastHit, what a ray struck (written from the project's callers).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform { get; set; }
	}
}
