/*
 * Reports a finished fusion by the material id it started from and the id it produced; Set fills
 * both and returns the instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Events
{
    public class CraftingMaterialFusedEvent: GameEvent
    {
        public int StartedMaterialId { get; private set; }
        public int ResultMaterialId { get; private set; }

        public CraftingMaterialFusedEvent Set(int startMaterialId, int resultMaterialId)
        {
            StartedMaterialId = startMaterialId;
            ResultMaterialId = resultMaterialId;

            return this;
        }
    }
}
