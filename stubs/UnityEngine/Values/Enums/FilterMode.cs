// Engine stand-in: UnityEngine.FilterMode (written from the project's callers).
namespace UnityEngine
{
	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2,
	}
}
