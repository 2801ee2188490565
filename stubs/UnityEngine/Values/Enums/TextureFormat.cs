// Engine stand-in: UnityEngine.TextureFormat (written from the project's callers).
namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
	}
}
