// Engine stand-in: UnityEngine.GL; no renderer here: calls change no pixels (written from the project's callers).
namespace UnityEngine
{
	public static class GL
	{
		public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}
}
