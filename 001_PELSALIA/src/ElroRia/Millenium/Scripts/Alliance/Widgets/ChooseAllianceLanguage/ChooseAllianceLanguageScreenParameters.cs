/*
 * Carries the language id to preselect and a callback that receives the confirmed language id.
 */
using System;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Quest.Widgets;


namespace ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceLanguage
{
	public class ChooseAllianceLanguageScreenParameters: ScreenParameters
	{
		public int PreselectedLanguageId;
		public Action<int> OnSelectedLanguage;
	}
}
