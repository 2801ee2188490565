/*
 * Requests an alliance's store items and forwards them in a store-updated event. On an error reply
 * it shows the error dialog and throws a CommandException carrying the error and message id.
 */
using Com.Elroria.Millennium.Protobuf.Alliance.Catalog;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GetAllianceStoreItemsCommand : ClientServerCommand<GetAllianceStoreItemsRequest, GetAllianceStoreItemsResponse>
    {
        public GetAllianceStoreItemsCommand(long allianceId) : base(((int)GooglePlayServicesAllianceCatalogHandlingMessageCode.ALLIANCECATALOG_MSGID_GET_ALLIANCE_STORE_ITEMS_REQ))
        {
            Request.AllianceId = allianceId;
        }

        public override void ProcessResponse(GetAllianceStoreItemsResponse response)
        {
            if (response.Error == null)
            {
                // Both alliance purchase commands raise this same event with the store list from
                // their own replies.
                EventsManager.SendEvent(new ServerAllianceStoreUpdatedEvent().Set(response.AllianceStoreItems));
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
