/*
 * Asks the server to remove one item, identified by WodId, from an alliance's wish list. On
 * success it forwards the catalog items from the reply. An error reply opens the error dialog and
 * throws a CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Alliance.Catalog;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class RemoveItemFromAllianceWishListCommand : ClientServerCommand<RemoveItemFromAllianceWishListRequest, RemoveItemFromAllianceWishListResponse>
    {
        public RemoveItemFromAllianceWishListCommand(long allianceId, int itemWodId) : base(((int)GooglePlayServicesAllianceCatalogHandlingMessageCode.ALLIANCECATALOG_MSGID_REMOVE_ITEM_FROM_ALLIANCE_WISHLIST_REQ))
        {
            Request.AllianceId = allianceId;
            Request.ItemWodId = itemWodId;
        }

        public override void ProcessResponse(RemoveItemFromAllianceWishListResponse response)
        {
            if (response.Error == null)
            {
                // Raises the same catalog-updated event as adding an item, with the full list from
                // the reply.
                EventsManager.SendEvent(new ServerAllianceCatalogUpdatedEvent().Set(response.Items));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            
        }
    }
}
