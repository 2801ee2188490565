/*
 * Read-only access to balancing data: the game config plus crafting, quests, research,
 * consumables, stats and buildings metadata, as passed to IBalancingTest.
 */
using ElroRia.Millenium.Balancing;

namespace PELSALIA.Millennium
{
    public interface IBalancingDataProvider
    {
        GameConfig GameConfig { get; }
        CraftingMetadata CraftingMetadata { get; }
        QuestsMetadata QuestsMetadata { get; }
        ResearchMetadata ResearchMetadata { get; }
        ConsumablesMetadata ConsumablesMetadata { get; }
        StatsMetadata StatsMetadata { get; }
        BuildingsMetadata BuildingsMetadata { get; }
    }
}
