/*
 * Model for a resource entry: the observed resource, the send cap and the chosen quantity.
 */
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MarchResourceEntryParameters : WidgetParameters
    {
        public ResourceModel ResourceModel;
        public long Limit;
        public long CurrentResourceQuantity;
    }
}
