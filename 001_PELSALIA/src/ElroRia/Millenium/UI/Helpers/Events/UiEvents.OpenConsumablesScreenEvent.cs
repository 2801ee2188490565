/*
 * Event payloads that ask the UI to open consumable, research, trap or unit production screens.
 * Each event keeps its ids in properties with private setters, and its Set methods assign them and
 * return the same instance, so a sender can build and send the event in one expression. UiHelper
 * reads these properties to pick the screen and build its parameters.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Helpers.Events
{
    public class OpenConsumableUsePackScreenEvent : GameEvent
    {
        public int PackId { get; private set; }
        /// <summary>
        /// Cost is a long and is passed unchanged into ConsumableUsePackScreenParameters.
        /// </summary>
        public long Cost { get; private set; }

        public OpenConsumableUsePackScreenEvent Set(int packId, long cost)
        {
            PackId = packId;
            Cost = cost;

            return this;
        }
    }

    public class OpenConsumablesScreenEvent : GameEvent
    {
        /// <summary>
        /// All three ids start at zero, which UiHelper treats like any negative id: as not set.
        /// When several are set, UiHelper uses the consumable id first, then the subcategory id,
        /// then the category id.
        /// </summary>
        public OpenConsumablesScreenEvent()
        {
            CategoryWodId = 0;
            SubCategoryWodId = 0;
            ConsumableWodId = 0;
        }
        
        public int CategoryWodId { get; private set; }
        public int SubCategoryWodId { get; private set; }
        public int ConsumableWodId { get; private set; }
        
        public OpenConsumablesScreenEvent SetCategory(int categoryWodId)
        {
            CategoryWodId = categoryWodId;

            return this;
        }
        
        public OpenConsumablesScreenEvent SetSubCategory(int subCategoryWodId)
        {
            SubCategoryWodId = subCategoryWodId;

            return this;
        }
        
        public OpenConsumablesScreenEvent SetConsumable(int consumableWodId)
        {
            ConsumableWodId = consumableWodId;

            return this;
        }
    }

    public class OpenResearchDetailsScreenEvent : GameEvent
    {
        public int ResearchCharacteristicId { get; private set; }

        public OpenResearchDetailsScreenEvent Set(int researchCharacteristicId)
        {
            ResearchCharacteristicId = researchCharacteristicId;

            return this;
        }
    }

    public class OpenTrapProductionScreenEvent : GameEvent
    {
        public int TrapId { get; private set; }

        public OpenTrapProductionScreenEvent Set(int trapId)
        {
            TrapId = trapId;

            return this;
        }
    }

    public class OpenUnitProductionScreenEvent : GameEvent
    {
        public int UnitId { get; private set; }

        public OpenUnitProductionScreenEvent Set(int unitId)
        {
            UnitId = unitId;

            return this;
        }
    }
}
