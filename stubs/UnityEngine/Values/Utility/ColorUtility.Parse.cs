// Engine stand-in: UnityEngine.ColorUtility.TryParseHtmlString (written from the project's callers):
// "#RGB", "#RRGGBB", "#RRGGBBAA" (the "#" may be left out of the long forms).
using System.Globalization;

namespace UnityEngine
{
	public static partial class ColorUtility
	{
		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			color = new Color(0, 0, 0, 1);
			if (string.IsNullOrEmpty(htmlString))
				return false;
			string hex = htmlString.StartsWith("#") ? htmlString.Substring(1) : htmlString;
			if (hex.Length == 3)
				hex = new string(new[] { hex[0], hex[0], hex[1], hex[1], hex[2], hex[2] });
			if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint value))
				return false;
			if (hex.Length == 6)
				value = (value << 8) | 0xFF;
			color = new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
			return true;
		}
	}
}
