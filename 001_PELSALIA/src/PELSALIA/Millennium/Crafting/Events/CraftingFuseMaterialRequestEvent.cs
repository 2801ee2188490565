/*
 * Requests fusing a crafting material: Set stores the target material id and the quantities to
 * consume, then returns the same instance. The list is kept by reference, so later changes by the
 * caller show through.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Metadata;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace PELSALIA.Millennium.Crafting.Events
{
    public class CraftingFuseMaterialRequestEvent : GameEvent
    {
        public int MaterialId { get; private set; }
        public List<Quantity> MaterialsToUse { get; private set; }

        public CraftingFuseMaterialRequestEvent Set(int materialId, List<Quantity> materialsToUse)
        {
            MaterialId = materialId;
            MaterialsToUse = materialsToUse;

            return this;
        }
    }
}
