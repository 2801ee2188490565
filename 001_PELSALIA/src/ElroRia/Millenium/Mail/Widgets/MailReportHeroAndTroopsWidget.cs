/*
 * Builds the hero-and-troops section of an occupation report mail. It casts the mail data to the
 * occupation report type, spawns the hero widget when the report has a hero, and turns each troop
 * Quantity into an entry for the units list. Every spawn promise is gathered and combined into one
 * promise.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public sealed class MailReportHeroAndTroopsWidget : Widget<MailDataParameters>
    {
        [SerializeField, SlotConstrain(typeof(MailReportHeroWidget))]
        private SlotContent Hero;

        [SerializeField, SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent UnitsList;

        private MailOccupationReportData _currentModel;

        protected override IPromise InitializeData()
        {
            // The cast throws InvalidCastException if MailData holds any other report type.
            _currentModel = (MailOccupationReportData)Model.MailData;
            
            var promises = new List<IPromise>();
            
            if (_currentModel.HasHero)
            {
                // Only the first hero parameter set is used, even if HeroParameters holds more.
                promises.Add(SpawnContentInLayout(Hero, _currentModel.HeroParameters[0]));
            }

            var totalUnitsData = new List<object>();
            
            // Entries keep the order of Details.Troops. An empty troop list still spawns the units
            // list, just with no entries.
            for (int i = 0; i < _currentModel.Details.Troops.Count; i++)
            {
                totalUnitsData.Add(new MailReportHeroAndTroopsUnitEntryParameters()
                {
                    Data = _currentModel.Details.Troops[i]
                });
            }
            
            UnitsList.Parameters.EntriesParameters = totalUnitsData;

            promises.Add(SpawnContentInLayout(UnitsList, UnitsList.Parameters));

            return Promise.All(promises);
        }
    }
}
