/*
 * Defines the parameters and row widget for one unit or trap line in a battle details card. The
 * row sets the name, the survived count and the died count, then spawns its three labels together
 * with Promise.All.
 */
using ElroRia.Millenium.Units;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
	public class MailBattleDetailsUnitListEntryParameters : WidgetParameters
	{
		public ReportUnitData Data;
	}

	public sealed class MailBattleDetailsUnitListEntry : ListEntry<MailBattleDetailsUnitListEntryParameters>
	{
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent UnitName;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent UnitSurvived;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent UnitKilled;

		protected override IPromise InitializeData()
		{
			// IsUnit decides which system localizes the id: UnitsSystem for units, TrapsSystem
			// otherwise, because trap rows share this parameter type.
			UnitName.Parameters.Text = Model.Data.IsUnit
				? Systems.Get<UnitsSystem>().GetLocalizedName(Model.Data.UnitWodId)
				: Systems.Get<TrapsSystem>().GetLocalizedName(Model.Data.UnitWodId);

			// Both counts go through LocalizationSystem.Number for locale-aware formatting.
			UnitSurvived.Parameters.Text = Systems.Get<LocalizationSystem>().Number(Model.Data.UnitStayed);
			UnitKilled.Parameters.Text = Systems.Get<LocalizationSystem>().Number(Model.Data.UnitsDied);

			return Promise.All(new IPromise[]
			{
				SpawnContentInLayout(UnitName, UnitName.Parameters),
				SpawnContentInLayout(UnitSurvived, UnitSurvived.Parameters),
				SpawnContentInLayout(UnitKilled, UnitKilled.Parameters)
			});
		}
	}
}
