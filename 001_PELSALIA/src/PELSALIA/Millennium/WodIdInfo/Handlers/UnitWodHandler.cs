/*
 * Unit handler. The name comes from the units system, the icon parameters carry only the unit's id
 * as a combat asset id, and the owned amount is always 0.
 */
using ElroRia.Millenium.Units;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.WodIdInfo.Handlers
{
    public sealed class UnitWodHandler : ItemWodHandler<UnitWod, UnitsSystem>
    {
        public override string GetName(int itemId)
        {
            return System.GetName(itemId);
        }

        public override object GetIconWidgetParameters(int itemId, object originalData)
        {
            return new CombatAssetEntryParameters
            {
                CombatAssetWodId = itemId,
            };
        }

        public override long GetOwnedAmmount(int itemId)
        {
            return 0;
        }
    }
}
