/*
 * Turns hero events into hero server commands, one command per event, with the event's fields
 * passed through unchanged; no state is kept and no reply is chained. All listeners are added
 * together and removed together.
 */
using ElroRia.Millenium.Hero.Events;
using ElroRia.Millenium.Hero.Events.HeroNameCustomization;
using ElroRia.Millenium.Hero.Events.HeroVisualCustomization;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.Network.Commands.Hero;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Handlers
{
    public class HeroNetworkHandler : NetworkHandler
    {
        public override void AddListeners()
        {
            this.Listeners().Add<HeroFirstCustomizationEvent>(OnHeroFirstCustomizationEvent)
                            .Add<HeroQueryEvent>(OnHeroQueryEvent)
                            .Add<HeroSkillUpgradeEvent>(OnHeroSkillUpgradeEvent)
                            .Add<HeroSkillResetAllEvent>(OnHeroSkillResetAllEvent)
                            .Add<HeroNameCustomizationRequestEvent>(OnHeroNameCustomizationRequestEvent)
                            .Add<HeroVisualCustomizationRequestEvent>(OnHeroVisualCustomizationRequestEvent);
        }

        public override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void OnHeroFirstCustomizationEvent(HeroFirstCustomizationEvent eventData)
        {
            // First customization sends both visual and name in one command, whereas later changes
            // use separate name and visual commands.
            SendCommand(new HeroFirstCustomizationCommand(eventData.VisualWodId, eventData.HeroName));
        }

        private void OnHeroQueryEvent(HeroQueryEvent eventData)
        {
            // Hero query carries no parameters; the event's data is not read.
            SendCommand(new HeroQueryCommand());
        }

        private void OnHeroSkillUpgradeEvent(HeroSkillUpgradeEvent eventData)
        {
            // Only the characteristic's WodId is sent; any point cost is not checked here.
            SendCommand(new HeroSkillUpgradeCommand(eventData.CharacteristicWodId));
        }

        private void OnHeroSkillResetAllEvent(HeroSkillResetAllEvent eventData)
        {
            // Reset, rename and visual change all take a consumable id plus a PurchaseAndUse flag,
            // the same pair other handlers pass when spending consumables.
            SendCommand(new HeroSkillResetAllCommand(eventData.ConsumableId, eventData.PurchaseAndUse));
        }
        
        private void OnHeroNameCustomizationRequestEvent(HeroNameCustomizationRequestEvent eventData)
        {
            SendCommand(new HeroNameCustomizationCommand(eventData.Name, eventData.ConsumableId, eventData.PurchaseAndUse));
        }
        
        private void OnHeroVisualCustomizationRequestEvent(HeroVisualCustomizationRequestEvent eventData)
        {
            SendCommand(new HeroVisualCustomizationCommand(eventData.VisualWodId, eventData.ConsumableWodId, eventData.PurchaseAndUse));
        }

    }
}
