/*
 * Event carrying one long mercenary base id; Set assigns it and returns the event for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ServerTriedAutoMercBaseSpawnEvent : GameEvent
    {
        public long MercenaryBaseId { get; private set; }

        public ServerTriedAutoMercBaseSpawnEvent Set(long mercenaryBaseId)
        {
            MercenaryBaseId = mercenaryBaseId;
            return this;
        }
    }
}
