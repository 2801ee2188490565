/*
 * Asks the server to equip or unequip one item on the hero. On success it sends a stats event when
 * stats changed, and then the hero's updated equipment id list. Any server error is thrown as a
 * CommandException.
 */
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Hero;
using Com.Elroria.Millennium.Protobuf.Misc;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	public sealed class HeroEquipItemCommand : ClientServerCommand<HeroEquipRequest, HeroEquipResponse>
	{
		/// <summary>
		/// The event's bool is mapped to the request enum: true becomes HeroEquipType.Equip and
		/// false becomes HeroEquipType.Unequip.
		/// </summary>
		public HeroEquipItemCommand(HeroEquipItemRequestEvent eventData) : base((int)GameCommands.HeroEquipItem)
        {
            Request.EquipmentId = eventData.EquipmentId;
            Request.EquipType = eventData.Equip ? HeroEquipType.Equip : HeroEquipType.Unequip;
        }

        public override void ProcessResponse(HeroEquipResponse response)
        {
            if (response.Error == null)
            {
	            // The stats event is skipped when StatList is null or empty.
	            if (response.StatList!= null && response.StatList.Count > 0)
	            {
		            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));	
	            }
	            
	            // Sent on every success, even when there were no stat changes.
	            EventsManager.SendEvent(new ServerHeroEquipmentUpdatedEvent().Set(response.EquipmentIdList));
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
