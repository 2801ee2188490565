/*
 * Event naming a delayed runnable by a long class id and a UniqueTimeManagerClassType, plus a long
 * count of seconds until execution. Set assigns the three values in parameter order and returns
 * the event for chaining.
 */
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ExecuteDelayedRunnableCheatEvent : GameEvent
    {
        public long UniqueClassId { get; private set; }
        public UniqueTimeManagerClassType UniqueTimeManagerClassType { get; private set; }
        public long SecondsUntilExecution { get; private set; }

        public ExecuteDelayedRunnableCheatEvent Set(long uniqueClassId, UniqueTimeManagerClassType uniqueTimeManagerClassType, long secondsUntilExecution)
        {
            UniqueClassId = uniqueClassId;
            UniqueTimeManagerClassType = uniqueTimeManagerClassType;
            SecondsUntilExecution = secondsUntilExecution;
            return this;
        }
    }
}
