// Engine stand-in: UnityEngine.AudioRolloffMode (written from the project's callers).
namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic = 0,
		Linear = 1,
		Custom = 2,
	}
}
