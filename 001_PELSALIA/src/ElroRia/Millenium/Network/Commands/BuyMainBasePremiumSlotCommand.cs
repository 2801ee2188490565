/*
 * Requests the purchase of a main-base premium slot identified by a slot id. On success it
 * publishes the consumable list returned by the server, then the slot id echoed in the reply. An
 * error reply shows an error dialog and then throws a command exception tagged with this command's
 * message id. Mock processing is not supported and throws.
 */
namespace ElroRia.Millenium.Network.Commands
{
	using System;
	using Com.Elroria.Millennium.Protobuf.Base;
	using PELSALIA.Millennium;
	using ElroRia.Millenium.Network.Utils;
	using ElroRia.Moonshots.CoreNetwork;
	using ElroRia.Moonshots.Millenium.Events;
	using ElroRia.Moonshots.Millenium.Network.Exceptions;
	using ElroRia.Moonshots.Shared;
	
	//PREMIUMSLOT
	public class BuyMainBasePremiumSlotCommand : ClientServerCommand<BuyMainBasePremiumSlotRequest, BuyMainBasePremiumSlotResponse> 
	{
				
		public BuyMainBasePremiumSlotCommand(Int32 slotWodId) : base((Int32)global::ElroRia.Moonshots.CoreNetwork.MessageId.BaseBuyMainBasePremiumSlotRequest) 
		{
			Request.SlotWodId = slotWodId;
		}
		
		public override void ProcessMockResponse()
		{
			throw new NotImplementedException();
		}
		
		public override void ProcessResponse(BuyMainBasePremiumSlotResponse response)
		{
			if (response.Error == null)
			{
				// Notify
				EventsManager.SendEvent (new ServerInventoryUpdatedEvent().Set (response.ConsumableList));
				// The slot id comes from the response rather than the constructor argument, so
				// listeners get the server's view of which slot was bought.
				EventsManager.SendEvent (new ServerPremiumSlotsUpdatedEvent().Set (response.SlotWodId));
			}
			else
			{
				CommandsUtils.OpenErrorDialog (response.Error);
				throw new CommandException(response.Error, MessageId);
			}
		}
	}
}
