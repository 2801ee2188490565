// Engine stand-in: UnityEngine.ThreadPriority (priority of background loading) (written from the project's callers).
namespace UnityEngine
{
	public enum ThreadPriority
	{
		Low = 0,
		BelowNormal = 1,
		Normal = 2,
		High = 4,
	}
}
