/*
 * Vault tab that lists each investment option of the current vault level as a clickable entry.
 * GetParameters turns each option into entry parameters carrying its state and day number, plus
 * duration and remaining seconds for the active investment only. Clicking an entry opens the
 * investment screen for that option. Any start, collect, withdraw, upgrade or finish event
 * rebuilds all entries and pushes them into the spawned list.
 */
using Com.Elroria.Millennium.Protobuf.Vault;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class VaultInvestmentTab : TabWidget<ScreenWithTabsParameters>
    {
        // widgets
        [SerializeField, SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent VaultInvestmentLevels;

        [SerializeField]
        private Sprite _calender;

        [SerializeField]
        private AssetReference _investmentScreen;

        [SerializeField]
        private LocalizationKey _vaultOptionFormatKey;

        protected override IPromise InitializeData()
        {
            // Entries are built before spawning so the list appears already filled, and base
            // initialization runs alongside the spawn.
            VaultInvestmentLevels.Parameters.EntriesParameters = GetParameters();

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(VaultInvestmentLevels, VaultInvestmentLevels.Parameters));
        }

        public List<object> GetParameters()
        {
            VaultSystem vaultSystem = Systems.Get<VaultSystem>();

            List<VaultLevelOption> options = vaultSystem.GetCurrentLevelOptions();
            VaultInvestmentData activeInvestment = vaultSystem.ActiveInvestment;

            List<object> list = new List<object>();

            for (int i = 0; i < options.Count; i++)
            {
                VaultLevelOption option = options[i];

                // Only the option that matches the active investment gets nonzero seconds; every
                // other option passes 0 for both duration and remaining time.
                bool isActive = activeInvestment != null && activeInvestment.InvestmentOption == option.InvestmentOption;

                // Both this and currentFormattedDay come from the same call: one becomes the icon
                // number string, the other is formatted into the title through
                // _vaultOptionFormatKey.
                int day = vaultSystem.GetFormattedDayForInvestmentOption(option.InvestmentOption);

                InvestmentState state = vaultSystem.GetInvestmentState(option.InvestmentOption);

                int currentFormattedDay = vaultSystem.GetFormattedDayForInvestmentOption(option.InvestmentOption);

                // The enum value cast to int becomes the entry id, and OnEntryClicked casts it
                // back to recover the option.
                list.Add(new VaultInvestmentTabEntryParameters((int)option.InvestmentOption, OnEntryClicked,
                    _vaultOptionFormatKey.Text(currentFormattedDay), iconName: _calender.name).Set(

                    day.ToString(),
                    isActive ? activeInvestment.InvestmentSeconds : 0,
                    isActive ? (int)activeInvestment.InvestmentSecondsRemaining : 0,
                    state, option.InvestmentOption));
            }

            return list;
        }

        // Click

        private void OnEntryClicked(int id)
        {
            // Reverses the cast made in GetParameters, so the id maps straight back to the clicked
            // option.
            InvestmentOption selected = (InvestmentOption)id;

            EventsManager.SendEvent(new OpenScreen().Set(_investmentScreen.AssetName, new VaultInvestmentScreenParameters().Set(selected)));
        }

        // Event Handling

        protected override void AddListeners()
        {
            // Each of these five vault events triggers the same full rebuild through
            // UpdateEntries.
            this.Listeners().
                Add<VaultStartedInvestmentEvent>(OnVaultStartedInvestmentEvent).
                Add<VaultCollectedInvestmentEvent>(OnVaultCollectedInvestmentEvent).
                Add<VaultWithdrawnInvestmentEvent>(OnVaultWithdrawnInvestmentEvent).
                Add<VaultUpgradedEvent>(OnVaultUpgradedEvent).
                Add<VaultInvestmentFinishedEvent>(OnVaultInvestmentFinishedEvent);
            

            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            // Base listeners are removed first, then everything registered on this widget's
            // listener set is cleared.
            this.Listeners().RemoveAll();
        }

        private void OnVaultUpgradedEvent(VaultUpgradedEvent eventData)
        {
            UpdateEntries();
        }

        private void OnVaultStartedInvestmentEvent(VaultStartedInvestmentEvent eventData)
        {
            UpdateEntries();
        }

        private void OnVaultWithdrawnInvestmentEvent(VaultWithdrawnInvestmentEvent eventData)
        {
            UpdateEntries();
        }

        private void OnVaultInvestmentFinishedEvent(VaultInvestmentFinishedEvent eventData)
        {
            UpdateEntries();
        }

        private void OnVaultCollectedInvestmentEvent(VaultCollectedInvestmentEvent eventData)
        {
            UpdateEntries();
        }

        /// <summary>
        /// Rebuilds every entry from VaultSystem and updates the existing EntryList in place
        /// instead of spawning it again.
        /// </summary>
        private void UpdateEntries()
        {
            VaultInvestmentLevels.Parameters.EntriesParameters = GetParameters();
            VaultInvestmentLevels.As<EntryList>().UpdateData(VaultInvestmentLevels.Parameters);
        }
    }
}
