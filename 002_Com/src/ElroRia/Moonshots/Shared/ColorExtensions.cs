/*
 * Converts Unity colors to "#"-prefixed hex strings or to a packed 32-bit RGBA integer, and
 * returns a copy with a new alpha.
 */
namespace ElroRia.Moonshots.Shared
{
	using UnityEngine;

	public static class ColorExtensions
	{
		public static string ToRgbHex(this Color color)
		{ 
			return "#" + ColorUtility.ToHtmlStringRGB(color);
		}

		public static string ToRgbaHex(this Color color)
		{
			return "#" + ColorUtility.ToHtmlStringRGBA(color);
		}

		public static uint ToUIntRgba(this Color color)
		{
			Color32 c32 = color;
			// Red goes to the top byte and alpha to the lowest, so opaque red (255,0,0,255) packs
			// to 0xFF0000FF.
			uint rgba = (uint)(c32.r << 24 | c32.g << 16 | c32.b << 8 | c32.a);

			return rgba;
		}

		/// <summary>
		/// The same colour with the alpha given.
		/// </summary>
		public static Color SetAlpha(this Color color, float alpha)
		{
			color.a = alpha;
			return color;
		}
	}
}
