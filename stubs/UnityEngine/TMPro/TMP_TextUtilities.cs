// Engine stand-in: TMPro's link lookup (TMP_TextInfo.linkInfo, TMP_TextUtilities.FindIntersectingLink).
// The links are read from the text's <link=ID>...</link> tags; with no layout, a point on the text
// meets its first link.
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
	public struct TMP_LinkInfo
	{
		public string linkId;

		public string GetLinkID() => linkId;
	}

	public class TMP_TextInfo
	{
		public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
		public int linkCount;
	}

	public static class TMP_TextUtilities
	{
		public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
		{
			return text.textInfo.linkCount > 0 ? 0 : -1;
		}

		internal static TMP_TextInfo Parse(string text)
		{
			MatchCollection links = Regex.Matches(text, "<link=\"?([^\">]*)\"?>");
			TMP_TextInfo info = new TMP_TextInfo { linkInfo = new TMP_LinkInfo[links.Count], linkCount = links.Count };
			for (int i = 0; i < links.Count; i++)
				info.linkInfo[i].linkId = links[i].Groups[1].Value;
			return info;
		}
	}
}
