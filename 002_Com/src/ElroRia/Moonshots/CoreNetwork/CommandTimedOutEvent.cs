/*
 * Event that records a command id and a time-out time, both filled in through Set rather than a
 * constructor.
 */
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.CoreNetwork
{    public class CommandTimedOutEvent : GameEvent
    {
        public int CommandId { get; private set; }

        public double TimeOutTime { get; private set; }

        /// <summary>
        /// Returns this so the event can be filled and passed on in one expression.
        /// </summary>
        public CommandTimedOutEvent Set(int commandId, double timeOutTime)
        {
            CommandId = commandId;
            TimeOutTime = timeOutTime;

            return this;
        }
    }
}
