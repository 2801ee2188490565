/*
 * Fetches the wished catalog items for an alliance by its id. On success it raises the same
 * catalog-updated event as the wish-list add and remove commands, so all three refresh catalog
 * listeners the same way. An error reply opens the error dialog, then throws a CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Alliance.Catalog;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GetAllianceCatalogWishedItemsCommand : ClientServerCommand<GetAllianceCatalogWishedItemsRequest, GetAllianceCatalogWishedItemsResponse>
    {
        public GetAllianceCatalogWishedItemsCommand(long allianceId) : base(((int)GooglePlayServicesAllianceCatalogHandlingMessageCode.ALLIANCECATALOG_MSGID_GET_ALLIANCE_CATALOG_WISHED_ITEMS_REQ))
        {
            Request.AllianceId = allianceId;
        }

        public override void ProcessResponse(GetAllianceCatalogWishedItemsResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerAllianceCatalogUpdatedEvent().Set(response.Items));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        /// <summary>
        /// Empty, so mock mode raises no event.
        /// </summary>
        public override void ProcessMockResponse()
        {
        }
    }
}
