/*
 * Exposes one building's hourly income and capacity next to the overall totals, all as long, for
 * one resource.
 */
using ElroRia.Millennium.Stats.Resources;

namespace ElroRia.Millenium.Buildings.Widgets.BuildingProduction
{
    public interface IBuildingProductionContentModel
    {
        long BuildingHourlyIncome { get; }
        long BuildingCapacity { get; }
        long OverallHourlyIncome { get; }
        long OverallCapacity { get; }
        ResourceModel Resource { get; }
    }
}
