/*
 * Sends a new hero name, along with the consumable that pays for the rename and a flag for buying
 * it in the same step. On success it sends updates for stats, the hero and inventory. Unlike most
 * sibling commands, it does not throw on an error: it always finishes by raising a response event
 * that carries the error field, which is null on success.
 */
using ElroRia.Millenium.Hero;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Hero;
using Com.Elroria.Millennium.Protobuf.Misc;
using ElroRia.Millenium.Hero.Events;
using ElroRia.Millenium.Hero.Events.HeroNameCustomization;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Hero
{
    /// <summary>
    /// Sends a request to the server to update an existing name for the player's hero
    /// </summary>
    public class HeroNameCustomizationCommand : ClientServerCommand<HeroNameCustomizationRequest, HeroNameCustomizationResponse>
    {
        /// <summary>
        /// The name, consumable id and purchase flag are copied into the request as given. No
        /// checks are done here.
        /// </summary>
        public HeroNameCustomizationCommand(string name, int consumableId, bool purchaseAndUse) : base((int)GameCommands.HeroNameCustomization)
        {
            Request.Name = name;
            Request.ConsumableWodId = consumableId;
            Request.PurchaseAndUse = purchaseAndUse;
        }

        public override void ProcessResponse(HeroNameCustomizationResponse response)
        {
            // The three update events are sent only when Error is null. A failed response skips
            // them but still reaches the final response event.
            if (response.Error == null)
            {
	            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                // The hero comes from the response, but the skills come from the local HeroSystem.
                // The third argument is passed as null.
                EventsManager.SendEvent(new HeroUpdatedEvent().Set(response.Hero, Systems.Get<HeroSystem>().HeroSkills, null));
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.RemainingConsumable));
            }

            // This runs on both paths, so listeners receive an Error value either way.
            EventsManager.SendEvent(new HeroNameCustomizationResponseEvent() { Error = response.Error });
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
