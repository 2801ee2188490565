// Engine stand-in: UnityEngine.Space (written from the project's callers).
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1,
	}
}
