/*
 * Handles the active march boost consumable type. The effect value, the display value and the
 * localization keys all come from the ActiveMarchBoostWod that is looked up in the consumables
 * metadata by the consumable-specific id. It also speeds up a march by sending one
 * SpeedUpMarchEvent per unit. When buying first, those events are sent from the success callback
 * of a hard-currency action; otherwise they are sent directly.
 */
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Millenium.GameResources;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Consumables;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    public class ConsumableActiveMarchBoostHandler : ConsumableHandler
    {
        public override ConsumableType Type
        {
            get { return ConsumableType.ActiveMarchBoosts; }
        }

        protected override bool HasPrimaryEffectValue => true;

        public override double GetPrimaryEffectValue(int consumableSpecificId)
        {
            ActiveMarchBoostWod item = GameConfig.GetItem<ActiveMarchBoostWod>(ConsumablesSystem.ConsumablesMetadata.ActiveMarchBoosts, consumableSpecificId);
            return item.PrimaryEffect.Value;
        }

        protected override double GetDisplayPrimaryEffectValue(int consumableSpecificId)
        {
            // The raw effect value and its target stat id both go to the formatting helper, which
            // decides the number shown to the player.
            StatFormattingHelper helper = Systems.Get<MillenniumStatsSystem>().StatFormattingHelper;

            ActiveMarchBoostWod consumablesWod = GameConfig.GetItem<ActiveMarchBoostWod>(ConsumablesSystem.ConsumablesMetadata.ActiveMarchBoosts, consumableSpecificId);
            TargetStatEffect effect = consumablesWod.PrimaryEffect;

            return helper.GetDisplayValue(effect.Value, effect.TargetStatWodId);
        }

        protected override string GetPrimaryEffectLocaKey(int consumableSpecificId)
        {
            ActiveMarchBoostWod item = GameConfig.GetItem<ActiveMarchBoostWod>(ConsumablesSystem.ConsumablesMetadata.ActiveMarchBoosts, consumableSpecificId);
            return item.PrimaryEffect.Format();
        }

        /// <summary>
        /// This section overload formats the whole item rather than only its primary effect.
        /// </summary>
        protected override string GetPrimaryEffectLocaKey(int consumableSpecificId, string section)
        {
            ActiveMarchBoostWod item = GameConfig.GetItem<ActiveMarchBoostWod>(ConsumablesSystem.ConsumablesMetadata.ActiveMarchBoosts, consumableSpecificId);
            return item.Format(section);
        }

        /// <summary>
        /// Purchase and speed up for boost items
        /// </summary>
        /// <param name="consumableId">id of the speedUp item</param>
        /// <param name="amount"> how many to buy</param>
        /// <param name="marchTaskId">the id of the march to speed up</param>
        /// <param name="buyAndUse"> if need to purchase before use</param>
        public void UseMarchSpeedUpConsumable(int consumableId, int amount, long marchTaskId, bool buyAndUse)
        {
            // The base id is read once before any callback runs, so every event in the batch
            // refers to the same base.
            long baseId = Systems.Get<AccountSystem>().BaseId;
            if (buyAndUse)
            {
                // The events are sent only inside the callback given to TryHardCurrencyAction, so
                // nothing is sent unless that action invokes it. The consumable id and the full
                // amount are passed along with it.
                Systems.Get<CurrencySystem>().TryHardCurrencyAction(
                    consumableId,
                    amount,
                    () =>
                    {
                        // One event is sent per unit, each flagged true for buy-and-use. For
                        // example, an amount of 3 sends three identical events, and an amount of 0
                        // or less sends none.
                        for (int i = 0; i < amount; i++)
                        {
                            EventsManager.SendEvent(new SpeedUpMarchEvent().Set(baseId, consumableId, marchTaskId,  true));
                        }
                    },
                    HardCurrencyActionType.BuyAndUseConsumable);
            }
            else
            {
                // This is the same loop with the flag set to false, for consumables the player
                // already owns.
                for (int i = 0; i < amount; i++)
                {
                    EventsManager.SendEvent(new SpeedUpMarchEvent().Set(baseId, consumableId, marchTaskId, false));
                }
            }
        }
    }
}
