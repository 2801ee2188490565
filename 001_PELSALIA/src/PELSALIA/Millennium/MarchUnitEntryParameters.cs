/*
 * Data for one march unit row: unit identity, display strings, owned, maximum and chosen counts,
 * tier, and the shared march setup model.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MarchUnitEntryParameters : WidgetParameters
    {
        public int WodId;
        public string UnitIconSpriteId;
        public string UnitName;
        public string UnitClass;
        public long OwnedUnitCount;
        public long MaxUnitCount;
        public long CurrentUnitCount;
        public int UnitTier;
        public MarchSetupModel MarchSetupModel;
    }
}
