/*
 * A mail report list entry that shows one unit's localized name and its formatted amount, both
 * taken from the Quantity in its parameters.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.Units;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public class MailReportHeroAndTroopsUnitEntryParameters : WidgetParameters
    {
        public Quantity Data;
    }
    public sealed class MailReportHeroAndTroopsUnitEntry : ListEntry<MailReportHeroAndTroopsUnitEntryParameters>
    {
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent UnitName;
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent UnitAmount;

        /// <summary>
        /// Both label texts are set before the spawns because each label is spawned from its own
        /// Parameters. The returned promise resolves only after the base initialization and both
        /// label spawns have all completed.
        /// </summary>
        protected override IPromise InitializeData()
        {
            
            UnitName.Parameters.Text = Systems.Get<UnitsSystem>().GetLocalizedName(Model.Data.WodId);
            UnitAmount.Parameters.Text = Systems.Get<LocalizationSystem>().Number(Model.Data.Amount);
            
            return Promise.All(base.InitializeData(),
                base.SpawnContentInLayout(UnitName, UnitName.Parameters),
                base.SpawnContentInLayout(UnitAmount, UnitAmount.Parameters));
        }
    }
}
