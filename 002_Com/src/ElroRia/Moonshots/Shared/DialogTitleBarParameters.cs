/*
 * Serializable title-bar settings: localization key, title text, close callback and whether a
 * close button appears. The parameterless constructor gives an empty title, a no-op close action
 * and a visible button.
 */
namespace ElroRia.Moonshots.Shared
{
	using System;

	[Serializable]
	public class DialogTitleBarParameters : WidgetParameters
	{
		public LocalizationKey LocId;

		public string TitleFormat;

		public bool HasCloseButton;

		public DialogTitleBarParameters(string titleFormat, Action close, bool hasCloseButton = true)
		{
			TitleFormat = titleFormat;
			Close = close;
			HasCloseButton = hasCloseButton;
		}

		public DialogTitleBarParameters()
		{
			TitleFormat = string.Empty;
			Close = () => { };
			HasCloseButton = true;
		}

		public Action Close { get; set; }
	}
}
