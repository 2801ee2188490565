/*
 * Game event that announces a new event button activation timestamp. Set stores the value and
 * returns the same instance, so creating and sending can be chained.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class EventButtonActivationTimestampUpdatedEvent : GameEvent
{
    public long EventButtonActivationTimestamp { get; private set; }

    public EventButtonActivationTimestampUpdatedEvent Set(long eventButtonActivationTimestamp)
    {
        EventButtonActivationTimestamp = eventButtonActivationTimestamp;
        return this;
    }
}
}
