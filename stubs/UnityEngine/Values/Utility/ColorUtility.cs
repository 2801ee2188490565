// Engine stand-in: UnityEngine.ColorUtility (written from the project's callers).
namespace UnityEngine
{
	public static partial class ColorUtility
	{
		public static string ToHtmlStringRGB(Color color)
		{
			Color32 c = color;
			return $"{c.r:X2}{c.g:X2}{c.b:X2}";
		}

		public static string ToHtmlStringRGBA(Color color)
		{
			Color32 c = color;
			return $"{c.r:X2}{c.g:X2}{c.b:X2}{c.a:X2}";
		}
	}
}
