/*
 * Exception raised for a command error reported by the server. Its constructor also sends a
 * NetworkCommandExceptionEvent, and it keeps the command id and error code for ToString.
 */
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Network.Exceptions
{
    public class CommandException : BaseCommandException
    {
        public CommandException(ErrorMessage errorMessage, int commandId) : base(errorMessage.Message)
        {
            // The event is sent as soon as the exception is constructed, before it is thrown, and
            // it takes the raw arguments rather than the properties set below.
            EventsManager.SendEvent(new NetworkCommandExceptionEvent().Set(commandId, errorMessage));

            CommandId = commandId;
            Code = errorMessage.Code;
        }

        public int CommandId { get; set; }

        public ErrorCodes Code { get; set; }

        public override string ToString()
        {
            // For id 12 the output is "Command: 12:X Code:Message", where X is the GameCommands
            // name for 12, or just 12 if no member has that value.
            return string.Format("Command: {0}:{1} {2}:{3}", CommandId, (GameCommands)CommandId, Code, Message);
        }
    }
}
