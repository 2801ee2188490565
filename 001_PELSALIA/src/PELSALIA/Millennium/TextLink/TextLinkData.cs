/*
 * Joins and splits link ids shaped as action, '_', number. For example, GoToUrlLink with 3 gives
 * "GoToUrlLink_3". Parsing splits at the first '_', and an id with no '_' makes ParseAction throw.
 */
using System;
using ElroRia.Millenium.UI.GoTo;

namespace PELSALIA.Millennium.TextLink
{
	public static class TextLinkData
	{
		private const char LINK_SEPARATOR = '_';
		private static string _linkFormat = "{0}" + LINK_SEPARATOR + "{1}";
		
		public static GoToType ParseAction(string linkId)
		{
			var actionEnumString = linkId.Substring(0, linkId.IndexOf(LINK_SEPARATOR));
			return (GoToType) Enum.Parse(typeof(GoToType), actionEnumString);
		}
		
		public static int ParseData(string linkId)
		{
			var data = linkId.Substring(linkId.IndexOf(LINK_SEPARATOR) + 1);
			return Int32.Parse(data);
		}

		public static string CreateLink(GoToType action, int data)
		{
			return string.Format(_linkFormat, action, data);
		}
	}
}
