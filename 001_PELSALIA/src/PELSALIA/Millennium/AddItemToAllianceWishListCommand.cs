/*
 * Asks the server to add one item, identified by its WodId, to an alliance's wish list. On success
 * it broadcasts the catalog items returned in the reply. On an error reply it opens the error
 * dialog, then throws a CommandException carrying the error and this command's message id.
 */
using Com.Elroria.Millennium.Protobuf.Alliance.Catalog;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.CoreTracking;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class AddItemToAllianceWishListCommand : ClientServerCommand<AddItemToAllianceWishListRequest, AddItemToAllianceWishListResponse>
    {
        private const int ITEMS_TO_WISH_FOR = 1;

        public AddItemToAllianceWishListCommand(long allianceId, int itemWodId) : base(((int)GooglePlayServicesAllianceCatalogHandlingMessageCode.ALLIANCECATALOG_MSGID_ADD_ITEM_TO_ALLIANCE_WISHLIST_REQ))
        {
            Request.AllianceId = allianceId;
            Request.ItemWodId = itemWodId;
        }

        public override void ProcessResponse(AddItemToAllianceWishListResponse response)
        {
            if (response.Error == null)
            {
                // The reply's full item list is passed on, not just the item that was added.
                EventsManager.SendEvent(new ServerAllianceCatalogUpdatedEvent().Set(response.Items));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        /// <summary>
        /// Empty, so in mock mode no catalog event is raised.
        /// </summary>
        public override void ProcessMockResponse()
        {
            
        }
    }
}
