/*
 * Builds the battle details screen. It flattens the active player's side and the other side into
 * one list of per-participant entry parameters, with the active side first, then spawns the title
 * bar and that list together with Promise.All. Within each side the leader comes first, followed
 * by the remaining individuals in their original order.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Millenium.Mail.Widgets
{
	public class MailBattleDetailsScreenParameters : ScreenParameters
	{
		public MailBattleReportData Report;
	}

	public class MailBattleDetailsScreen : ScreenWidget<MailBattleDetailsScreenParameters>
	{
		[UnityEngine.SerializeField, SlotConstrain(typeof(ScreenTitleBarBase))] protected StringSlotContent TitleBar;
		[UnityEngine.SerializeField, SlotConstrain(typeof(EntryList))] protected EntryListSlotContent DetailsList;

		protected override IPromise InitializeData()
		{
			List<object> entries = GetListParameters(Model.Report.ActivePlayerDetails, true);
			entries.AddRange(GetListParameters(Model.Report.NonActivePlayerDetails, false));

			DetailsList.Parameters.EntriesParameters = entries;

			return Promise.All(new IPromise[]
			{
				SpawnContentInLayout(TitleBar, TitleBar.Parameters),
				SpawnContentInLayout(DetailsList, DetailsList.Parameters)
			});
		}

		/// <summary>
		/// Puts the leader entry first and skips any individual that compares equal to the leader,
		/// so the leader is not listed twice. For example, individuals [A, L, B] with leader L
		/// yield [L, A, B]. isActivePlayer is passed to every entry to choose its colours.
		/// </summary>
		private List<object> GetListParameters(MailReportBattleDetailsData data, bool isActivePlayer)
		{
			List<object> entries = new List<object>()
			{
				new MailBattleDetailsEntryParameters().Set(data.LeaderData, isActivePlayer)
			};

			for (int i = 0; i < data.Individuals.Count; i++)
			{
				if (data.Individuals[i] != data.LeaderData)
				{
					entries.Add(new MailBattleDetailsEntryParameters().Set(data.Individuals[i], isActivePlayer));
				}
			}

			return entries;
		}
	}
}
