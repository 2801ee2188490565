/*
 * Event payloads for the debug menu: adding buttons and labels at slash-separated paths, closing
 * it and activating a section. Set methods refill an event and return it so calls can be chained.
 */
using ElroRia.Moonshots;
using System;

namespace ElroRia.Moonshots.Shared
{
	public class AddDebugToolsButton : GameEvent
	{
		public string Path;
		public Action OnClick;

		public AddDebugToolsButton( string path, Action onClick )
		{
			Set(path, onClick);
		}

		public AddDebugToolsButton Set( string path, Action onClick )
		{
			Path = path;
			OnClick = onClick;
			return this;
		}
	}

	public class AddDebugToolsLabel : GameEvent
	{
		public string Path;
		public Action<string> SetText;
		public string Text;

		public AddDebugToolsLabel()
		{
		}

		public AddDebugToolsLabel( string path, string text )
		{
			Set(path, text);
		}

		public AddDebugToolsLabel( string path, string text, ref Action<string> setText )
		{
			Set(path, text, ref setText);
		}

		/// <summary>
		/// Gives the caller a wrapper that reads the SetText field on every call. It keeps working
		/// after DebugTool fills that field while handling the event, and calls before then do
		/// nothing.
		/// </summary>
		public AddDebugToolsLabel Set( string path, string text, ref Action<string> setText )
		{
			Path = path;
			setText = s =>
			          {
				          if (SetText != null)
					          SetText(s);
			          };
			Text = text;
			return this;
		}

		/// <summary>
		/// This overload hands back no updater, though DebugTool still installs one in SetText.
		/// </summary>
		public AddDebugToolsLabel Set( string path, string text )
		{
			Path = path;
			Text = text;
			return this;
		}
	}

	public class CloseDebugTools : GameEvent
	{
	}

	/// <summary>
	/// An empty Path activates the root section.
	/// </summary>
	public class ActivateDebugToolsSection : GameEvent
	{
		public string Path;

		public ActivateDebugToolsSection Set( string path )
		{
			Path = path;
			return this;
		}
	}
}
