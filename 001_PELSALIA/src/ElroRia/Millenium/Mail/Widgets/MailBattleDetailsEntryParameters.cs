/*
 * Parameters for one battle-details entry: an individual report and whether it sits on the active
 * player's side.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Mail.Widgets
{
	public class MailBattleDetailsEntryParameters : WidgetParameters
	{
		public MailReportBattleDetailsIndividualData Report;
		public bool IsOnActivePlayerSide;

		/// <summary>
		/// Fills both fields and returns this same instance, so creation and setup can be chained.
		/// </summary>
		public MailBattleDetailsEntryParameters Set(MailReportBattleDetailsIndividualData report, bool isOnActivePlayerSide)
		{
			Report = report;
			IsOnActivePlayerSide = isOnActivePlayerSide;
			return this;
		}
	}
}
