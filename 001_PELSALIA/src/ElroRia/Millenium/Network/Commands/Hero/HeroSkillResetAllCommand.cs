/*
 * Asks the server to reset every hero skill, paid for with a consumable that can be bought in the
 * same step. On success it first resets the skills in the local HeroSystem, then sends events for
 * stats, the hero and inventory, and finally a notification. A server error is thrown as a
 * CommandException instead.
 */
using ElroRia.Millenium.Hero;
using ElroRia.Millenium.Hero.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Hero;
using Com.Elroria.Millennium.Protobuf.Misc;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Hero
{
    /// <summary>
    /// Sends a request to the server to reset all hero skills to their base level
    /// </summary>
    public class HeroSkillResetAllCommand : ClientServerCommand<HeroSkillResetAllRequest, HeroSkillResetAllResponse>
    {
        /// <summary>
        /// Only the consumable id and the purchase flag are sent. The request carries no skill
        /// data.
        /// </summary>
        public HeroSkillResetAllCommand(int consumableId, bool purchaseAndUse) : base((int)GameCommands.HeroSkillResetAll)
        {
            Request.ConsumableWodId = consumableId;
            Request.PurchaseAndUse = purchaseAndUse;
        }

        public override void ProcessResponse(HeroSkillResetAllResponse response)
        {
            if (response.Error == null)
            {
                // The same HeroSystem instance is used for the reset and for reading skills and
                // the notification preset below.
                HeroSystem heroSystem = Systems.Get<HeroSystem>();
                // The local reset comes before the HeroUpdatedEvent, so that event reads the
                // skills after they have been reset.
                heroSystem.ResetHeroSkills();
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                // Null is passed for the hero, so only the skill list from the HeroSystem is
                // supplied.
                EventsManager.SendEvent(new HeroUpdatedEvent().Set(null, heroSystem.HeroSkills, null));
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.RemainingConsumable));
                // The notification id comes from the HeroSystem helper's change-preset
                // notification.
                EventsManager.SendEvent(new NotificationEvent(heroSystem.Helper.NotificationHeroChangePreset.Id));
            }
            else
            {
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
