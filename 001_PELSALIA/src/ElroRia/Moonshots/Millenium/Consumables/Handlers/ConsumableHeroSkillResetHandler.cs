/*
 * Handles hero skill reset consumables by replacing both the inventory path and the buy path with
 * a HeroSkillResetAllEvent, whose second argument is false when an owned consumable is used and
 * true when one is bought. Neither override uses the amount or the hard-currency flag.
 * OpenHeroResetSkillsDialog opens the shared use dialog, and that dialog's callback reaches one of
 * these two overrides.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Hero.Events;
using UnityEngine;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    /// <summary>
    /// Handler to use hero skill reset consumables.
    /// </summary>
    public class ConsumableHeroSkillResetHandler : ConsumableHandler
    {
        [SerializeField] AssetReference _resetHeroSkillsScreen;

        public override ConsumableType Type => ConsumableType.HeroSkillReset;

        public override void UseConsumableFromInventory(int consumableId, int amount)
        {
            EventsManager.SendEvent(new HeroSkillResetAllEvent().Set(consumableId, false));
        }

        public override void BuyAndUseConsumable(int consumableId, int amount, bool shouldTryForHardCurrency = true)
        {
            EventsManager.SendEvent(new HeroSkillResetAllEvent().Set(consumableId, true));
        }
        
        public void OpenHeroResetSkillsDialog(int consumableId)
        {
            OpenUseDialiogForConsumable(consumableId, _resetHeroSkillsScreen);
        }
    }
}
