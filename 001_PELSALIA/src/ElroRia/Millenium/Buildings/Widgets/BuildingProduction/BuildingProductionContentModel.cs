using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Buildings.Widgets.BuildingProduction
{
    public class BuildingProductionContentModel : IBuildingProductionContentModel
    {
        private ResourceModel _productionResource;

        /// <summary>
        /// A null income or capacity counts as 0; quantities are truncated toward zero by the cast,
        /// so 12.9 becomes 12.
        /// </summary>
        public BuildingProductionContentModel(ResourceModel productionResource, IQuantityItemWod newIncome, IQuantityItemWod newCapacity)
        {
            _productionResource = productionResource;
            BuildingCapacity = newCapacity != null ? (long)newCapacity.Quantity : 0;
            BuildingHourlyIncome = newIncome != null ? (long)newIncome.Quantity : 0;
        }

        /// <summary>
        /// the production of the building the widget is attached to
        /// </summary>
        public long BuildingHourlyIncome { get; private set; }

        /// <summary>
        /// the storage of the building the widget is attached to
        /// </summary>
        public long BuildingCapacity { get; private set; }

        /// <summary>
        /// the total of all storages, combined, for the given resource
        /// </summary>
        public long OverallCapacity
        {
            // Without a resource model the overall figures read as 0 rather than failing.
            get { return _productionResource != null ? (long)_productionResource.Capacity : 0; }
        }

        public ResourceModel Resource
        {
            get { return _productionResource; }
        }

        /// <summary>
        /// the total production of all the buildings of the given type, including the buildings again transfer resource jobs
        /// </summary>
        public long OverallHourlyIncome
        {
            get { return _productionResource != null ? (long)_productionResource.Production : 0; }
        }
    }
}
