/*
 * Splunk event for a timed-out network command; it records the command and the timeout duration.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Monitoring.Events
{
    public class CommandTimeoutSplunkEvent : BaseSplunkEvent
    {
        public CommandTimeoutSplunkEvent(int commandId, double timeOutTime) : base(6001)
        {
            // The command id is stored as EventType, so it is sent as eventType and is also
            // resolved to a command name below.
            EventType = commandId;
            TimeOutTime = timeOutTime.ToString();
        }

        public string TimeOutTime { get; private set; }

        protected override Dictionary<string, string> Serialize()
        {
            var result = base.Serialize();
            // Casting to GameCommands gives the member name; an id with no matching member comes
            // out as its number.
            result[SplunkParamConstants.ParamEventName] = System.Convert.ToString((GameCommands)EventType);
            result[SplunkParamConstants.ParamPerformanceAdditionInfo] = TimeOutTime;

            return result;
        }
    }
}
