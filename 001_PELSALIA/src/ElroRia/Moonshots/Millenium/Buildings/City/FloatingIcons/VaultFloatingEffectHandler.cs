/*
 * Chooses the vault building's floating icon from VaultSystem state. Each subscribed vault event
 * (update, upgrade, investment started, finished, collected, withdrawn) only calls UpdateData.
 * GetActiveAction is the override that maps the current vault state to an icon type.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Buildings.City.FloatingIcons
{
    public class VaultFloatingEffectHandler : FloatingEffectHandler
    {
        private VaultSystem _vaultSystem;
        /// <summary>
        /// Resolved from Systems on first use and cached for the handler's lifetime.
        /// </summary>
        protected VaultSystem VaultSystem => _vaultSystem ?? (_vaultSystem = Systems.Get<VaultSystem>());

        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners()
                .Add<VaultUpdatedEvent>(OnVaultUpdatedEvent)
                .Add<VaultInvestmentFinishedEvent>(OnVaultInvestmentFinishedEvent)
                .Add<VaultCollectedInvestmentEvent>(OnVaultCollectedInvestmentEvent)
                .Add<VaultStartedInvestmentEvent>(OnVaultStartedInvestmentEvent)
                .Add<VaultWithdrawnInvestmentEvent>(OnVaultWithdrawnInvestmentEvent)
                .Add<VaultUpgradedEvent>(OnVaultUpgradedEvent)
                ;
        }

        private void OnVaultUpgradedEvent(VaultUpgradedEvent vaultUpgradedEvent)
        {
            UpdateData();
        }

        private void OnVaultInvestmentFinishedEvent(VaultInvestmentFinishedEvent vaultUpgradedEvent)
        {
            UpdateData();
        }

        private void OnVaultWithdrawnInvestmentEvent(VaultWithdrawnInvestmentEvent vaultWithdrawnInvestmentEvent)
        {
            UpdateData();
        }

        private void OnVaultStartedInvestmentEvent(VaultStartedInvestmentEvent vaultStartedInvestmentEvent)
        {
            UpdateData();
        }

        private void OnVaultCollectedInvestmentEvent(VaultCollectedInvestmentEvent vaultCollectedInvestmentEvent)
        {
            UpdateData();
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Drops every listener registered through this.Listeners(), including the vault
            // subscriptions added in AddListeners.
            this.Listeners().RemoveAll();
        }

        protected void OnVaultUpdatedEvent(VaultUpdatedEvent eventData)
        {
            UpdateData();
        }

        /// <summary>
        /// The checks run in priority order. Level 0 gives Locked. Otherwise a finished investment
        /// gives VaultCollect, a locally new vault gives VaultUpgraded, no active investment gives
        /// VaultIdle, and a running investment leaves None. forceRemovePrevious is taken from the
        /// initial value, so it is false only for Locked and true for every unlocked vault, even
        /// when a later branch picks an icon.
        /// </summary>
        protected override FloatingActionType GetActiveAction(out bool forceRemovePrevious)
        {
            var action = VaultSystem.CurrentVaultLevel == 0 ? FloatingActionType.Locked : FloatingActionType.None;
            forceRemovePrevious = action == FloatingActionType.None;

            if (action != FloatingActionType.Locked)
            {
                if (VaultSystem.FinishedInvestment != null)
                {
                    action = FloatingActionType.VaultCollect;
                }
                else if (VaultSystem.LocalIsVaultNew)
                {
                    action = FloatingActionType.VaultUpgraded;
                }
                else if (VaultSystem.ActiveInvestment == null)
                {
                    action = FloatingActionType.VaultIdle;
                }
            }

            return action;
        }
    }
}
