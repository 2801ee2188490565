/*
 * Asks the server to create every system mail through a cheat request, and on success asks for the
 * System mail category to be fetched again. Any error from the server is thrown as a
 * CommandException.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class CheatSystemMailsCommand : ClientServerCommand<CreateAllSystemMailsCheatRequest, CreateAllSystemMailsCheatResponse>
    {
        public CheatSystemMailsCommand() : base((int)GameCommands.CheatSystemMails)
        {
        }

        public override void ProcessResponse(CreateAllSystemMailsCheatResponse response)
        {
            // A null Error means success, and only then is the refetch event sent. It names just
            // the System category, so other categories are not reloaded.
            if (response.Error== null)
                EventsManager.SendEvent(new GetMailsRequestEvent().Set(new List<Category>{Category.System}));
            else
                throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
