/*
 * Carries a possessed-resource id and a cost for a resource-pack event. Set assigns both together
 * and returns this instance; subclasses may also change the id.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.GoTo.Events
{
    public class GoToResourcePackEvent : GameEvent
    {
        public GoToResourcePackEvent() { }
        public int ResourcePossessedId { get; protected set; }
        public long Cost { get; private set; }

        public GoToResourcePackEvent Set(int resourcePossessedId, long cost)
        {
            ResourcePossessedId = resourcePossessedId;
            Cost = cost;
            return this;
        }
    }
}
