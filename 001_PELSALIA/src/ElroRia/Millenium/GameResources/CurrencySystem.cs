using System;
using ElroRia.Millenium.UI.Helpers.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.GameResources
{
    /// <summary>
    /// Gate of every hard-currency action: the action runs only when the player holds at least
    /// its cost in hard currency; otherwise a HardCurrencyActionRejectedEvent is sent and the
    /// action does not run. The server takes the currency when it carries the action out.
    /// </summary>
    public sealed class CurrencySystem : MonoBehaviour, ISystem
    {
        [SerializeField]
        private WodIdAsset _millenniumWodId;

        public WodIdAsset MillenniumWodId => _millenniumWodId;

        public void AwakeSystem()
        {
        }

        public void PostAwakeSystem()
        {
        }

        /// <summary>
        /// Prices amount consumables at their player-store cost.
        /// </summary>
        public void TryHardCurrencyAction(int consumableId, int amount, Action action, HardCurrencyActionType actionType)
        {
            double cost = Systems.Get<ConsumablesSystem>().GetCost(consumableId) * amount;
            TryHardCurrencyActionWithCost(cost, action, actionType);
        }

        public void TryHardCurrencyActionWithCost(double cost, Action action, HardCurrencyActionType actionType)
        {
            if (Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue < cost)
            {
                EventsManager.SendEvent(new HardCurrencyActionRejectedEvent());
                return;
            }

            action?.Invoke();
        }

        public string GetCurrencyIconName(int currencyStatId)
        {
            ResourceModel currency = Systems.Get<MillenniumStatsSystem>().GetResourceModelByStatId(currencyStatId);

            return currency != null ? currency.IconId : string.Empty;
        }
    }
}
