/*
 * Shows one vault level as a section: a title naming the level, followed by a list with the
 * duration, maximum investment and interest of each investment option at that level. The entry
 * data comes from VaultSystem, and the numbers are formatted through the localization system's
 * number formatting.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Localization;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class VaultManageLevelEntryParameters : WidgetParameters
    {
        /// <summary>
        /// Selects which level's options are listed and is inserted into the section title.
        /// </summary>
        public int VaultLevel;
    }

    /// <summary>
    /// List entry with infos about vault levels duration, interest, maximum investments.
    /// </summary>
    public class VaultManageLevelEntry : Widget<VaultManageLevelEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent VaultManageLevelList;

        [SerializeField]
        protected SectionTitleParameters SectionTitleParameters;

        [SerializeField]
        private LocalizationKey _vaultLevel;

        [SerializeField]
        private ScriptableString _section;

        protected override IPromise InitializeData()
        {
            // GetParameters puts the SectionTitleParameters object itself into the list, so
            // setting its Text right after this still reaches the title entry.
            VaultManageLevelList.Parameters.EntriesParameters = GetParameters();

            // set section title
            SectionTitleParameters.Text = _vaultLevel.Text(Model.VaultLevel);

            return Promise.Sequence(

                // spawn list
                () => SpawnContentInLayout(VaultManageLevelList, VaultManageLevelList.Parameters)
            );
        }

        //--------------------------------------------------------------------------------
        // Get a list of investment durations, investment interests
        // and max investments from current vault level
        //--------------------------------------------------------------------------------
        private List<object> GetParameters()
        {
            MillenniumLocalizationSystem locSystem = Systems.Get<MillenniumLocalizationSystem>();
            VaultSystem vaultSystem = Systems.Get<VaultSystem>();

            List<VaultLevelOption> options = vaultSystem.GetLevelOptions(Model.VaultLevel);

            // The list starts with the section title and a null slot, so option entries begin at
            // index 2.
            List<object> list = new List<object>
            {
                SectionTitleParameters,

                // Add none resource item
                null
               
            };

            for (int i = 0; i < options.Count; ++i)
            {
                VaultLevelOption option = options[i];

                StatFormatter duration;
                StatFormatter minimumCredits;
                StatFormatter maximumCredits;
                StatFormatter interest;

                // Options whose stats cannot be formatted are skipped, so the list can hold fewer
                // entries than there are options.
                if (!vaultSystem.GetFormattedStat(option.InvestmentOption, out duration, out minimumCredits, out maximumCredits, out interest))
                {
                    continue;
                }

                // calculate units and localize them
                string durationPerDay = locSystem.FormattedNumber(option.Duration, duration.Format(_section.Data));
                // Each value is formatted with a format taken from its StatFormatter for the
                // configured section.
                string interestPerDay = locSystem.FormattedNumber(option.Interest, interest.Format(_section.Data));
                string maxInvestmentPerDay = locSystem.FormattedNumber(option.MaxInvestment, minimumCredits.Format(_section.Data));

                // Set takes duration, maximum investment and interest, in that order.
                list.Add(new VaultManageLevelListEntryPamateres().Set(durationPerDay, maxInvestmentPerDay, interestPerDay));
            }

            return list;
        }
    }
}
