/*
 * Sends the chosen hero visual, along with the consumable that pays for it and a buy-and-use flag.
 * On success it sends events for the hero, inventory and stats. Like the name command, it does not
 * throw on an error: it always ends by raising a response event that carries the server's Error.
 */
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Hero;
using Com.Elroria.Millennium.Protobuf.Misc;
using ElroRia.Millenium.Hero;
using ElroRia.Millenium.Hero.Events;
using ElroRia.Millenium.Hero.Events.HeroVisualCustomization;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Events;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Hero
{
    public class HeroVisualCustomizationCommand : ClientServerCommand<HeroVisualCustomizationRequest, HeroVisualCustomizationResponse>
    {
        /// <summary>
        /// The visual id, consumable id and purchase flag are placed into the request exactly as
        /// given.
        /// </summary>
        public HeroVisualCustomizationCommand(int visualWodId, int consumableId, bool purchaseAndUse) : base((int)GameCommands.HeroVisualCustomization)
        {
            Request.ConsumableWodId = consumableId;
            Request.VisualWodId = visualWodId;
            Request.PurchaseAndUse = purchaseAndUse;
        }

        public override void ProcessResponse(HeroVisualCustomizationResponse response)
        {
            // The update events go out only when Error is null. The order here is hero, then
            // inventory, then stats.
            if (response.Error == null)
            {
                EventsManager.SendEvent(new HeroUpdatedEvent().Set(response.Hero, Systems.Get<HeroSystem>().HeroSkills, null));
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.RemainingConsumable));
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
            }

            // This runs whether or not there was an error, so listeners can tell success from
            // failure by checking Error.
            EventsManager.SendEvent(new HeroVisualCustomizationResponseEvent() { Error = response.Error });
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
