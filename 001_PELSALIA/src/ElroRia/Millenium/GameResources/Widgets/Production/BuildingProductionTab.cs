/*
 * Fills a building screen tab with four production entries: this building's hourly income, the
 * overall hourly income, this building's capacity and the overall city capacity. InitializeData
 * gets the production model for the slot's current building id. It writes values, capacity titles
 * and one shared resource icon into each slot's Parameters, then spawns the entries after the base
 * initialization. Hourly income gets extra boost text while a buff is active. While the building
 * is under construction, the tab also listens for the building task ending and pushes new values
 * into the entries it already spawned.
 */
using ElroRia.Millenium.Buildings.Widgets.BuildingProduction;
using ElroRia.Millenium.Buildings;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.GameResources.Widgets.Production
{
    public class BuildingProductionTab : TabWidget<BuildingScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(ProductionEntry))]
        protected ProductionEntrySlotContent BuildingHourlyIncome;

        [SerializeField, SlotConstrain(typeof(ProductionEntry))]
        protected ProductionEntrySlotContent OverallHourlyIncome;

        [SerializeField, SlotConstrain(typeof(ProductionEntry))]
        protected ProductionEntrySlotContent BuildingCapacity;

        [SerializeField, SlotConstrain(typeof(ProductionEntry))]
        protected ProductionEntrySlotContent OverallCityCapacity;

        [SerializeField]
        private LocalizationKey _boostStringFormat;

        private IActiveBuff _activeBuff;
        private MillenniumBuildingSystem _buildingSystem;

        /// <summary>
        /// Fetches the building system on first use and caches it for later reads.
        /// </summary>
        private MillenniumBuildingSystem BuildingSystem
        {
            get
            {
                _buildingSystem = _buildingSystem ?? Systems.Get<MillenniumBuildingSystem>();
                return _buildingSystem;
            }
        }

        /// <summary>
        /// While the slot is under construction, the previous level's id replaces GetBuildingId.
        /// The tab then shows figures for the level that is already standing, not for the one being
        /// built.
        /// </summary>
        private int GetCurrentBuildingId()
        {
            int currentBuildingId = BuildingSystem.GetBuildingId(Model.BuildingSlotId);
            if (BuildingSystem.IsBuildingUnderConstruction(Model.BuildingSlotId))
            {
                currentBuildingId = BuildingSystem.GetPreviousLevelBuildingId(Model.BuildingSlotId);
            }
            return currentBuildingId;
        }

        /// <summary>
        /// Returns empty text when no buff is active. Otherwise it multiplies the buff's time-buff
        /// quantity by the building's hourly income and truncates the result to int before
        /// formatting. For example, 0.3 × 55 = 16.5 becomes 16.
        /// </summary>
        private string GetActiveBuffString(IBuildingProductionContentModel productionModel)
        {
            var buffString = string.Empty;

            if (_activeBuff != null)
            {
                var currentTimeBuff = Systems.Get<ConsumablesSystem>().GetHandler<ConsumableTimeBuffHandler>().GetTimeBuffQuantity(_activeBuff.WodId);
                buffString = _boostStringFormat.Text((int)(currentTimeBuff * productionModel.BuildingHourlyIncome));
            }

            return buffString;
        }

        protected override IPromise InitializeData()
        {
            var productionModel = BuildingSystem.GetProductionModel(GetCurrentBuildingId());
            
            // Cached so GetActiveBuffString, which the refresh handler also calls, sees the buff
            // found here.
            _activeBuff = BuildingSystem.GetActiveBuffByBuildingSlotId(Model.BuildingSlotId);

            // With no model, the slots keep whatever parameters they already hold and are still
            // spawned below.
            if (productionModel != null)
            {
                BuildingHourlyIncome.Parameters.Value = productionModel.BuildingHourlyIncome.ToQuantityStringFull() + GetActiveBuffString(productionModel);
                OverallHourlyIncome.Parameters.Value = productionModel.OverallHourlyIncome.ToQuantityStringFull();
                BuildingCapacity.Parameters.Value = productionModel.BuildingCapacity.ToQuantityStringFull();
                OverallCityCapacity.Parameters.Value = productionModel.OverallCapacity.ToQuantityStringFull();

                LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
                // Capacity titles come from affix templates and the resource's name id, and go
                // into TitleText. ProductionEntry shows TitleText only when its Title key is null.
                BuildingCapacity.Parameters.TitleText = localizationSystem.Text(Systems.Get<IAffixesHolder>().Affixes.ResourceProductionCapacityName.Format(productionModel.Resource.NameId));
                OverallCityCapacity.Parameters.TitleText = localizationSystem.Text(Systems.Get<IAffixesHolder>().Affixes.ResourceOverallProductionCapacityName.Format(productionModel.Resource.NameId));

                string icon = productionModel.Resource.IconId;

                OverallHourlyIncome.Parameters.ResourceIconId =
                    BuildingHourlyIncome.Parameters.ResourceIconId =
                        BuildingCapacity.Parameters.ResourceIconId =
                            OverallCityCapacity.Parameters.ResourceIconId =
                                icon;
            }

            // Parameters must be filled before this sequence, because each spawn receives them.
            // The base initialization runs first, then the entries spawn one after another.
            return Promise.Sequence(() => base.InitializeData(), () => SpawnContentInLayout(BuildingHourlyIncome, BuildingHourlyIncome.Parameters),
                    () => SpawnContentInLayout(OverallHourlyIncome, OverallHourlyIncome.Parameters),
                    () => SpawnContentInLayout(BuildingCapacity, BuildingCapacity.Parameters),
                    () => SpawnContentInLayout(OverallCityCapacity, OverallCityCapacity.Parameters)
                    );
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            var buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            // The refresh listener is added only if construction is running when listeners are
            // added.
            if (buildingSystem.IsBuildingUnderConstruction(Model.BuildingSlotId))
            {
                this.Listeners().Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
            }
        }

        private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData)
        {
            // Reacts only to a "BUILDING" task update that has no active task.
            // GetCurrentBuildingId is evaluated again, so once the slot has left construction the
            // new level's figures are read.
            if (eventData.ActiveTask == null && eventData.TaskType == "BUILDING")
            {
                var productionModel = BuildingSystem.GetProductionModel(GetCurrentBuildingId());
                // A cancelled first construction leaves no model: the entries keep what they show.
                if (productionModel == null)
                {
                    return;
                }
                // The entries are already spawned, so values go through UpdateValue instead of
                // Parameters. Titles and icons stay as they were, and the buff text uses the buff
                // cached at initialization.
                BuildingHourlyIncome.As<ProductionEntry>().UpdateValue(productionModel.BuildingHourlyIncome.ToQuantityStringFull() + GetActiveBuffString(productionModel));
                OverallHourlyIncome.As<ProductionEntry>().UpdateValue(productionModel.OverallHourlyIncome.ToQuantityStringFull());
                BuildingCapacity.As<ProductionEntry>().UpdateValue(productionModel.BuildingCapacity.ToQuantityStringFull());
                OverallCityCapacity.As<ProductionEntry>().UpdateValue(productionModel.OverallCapacity.ToQuantityStringFull());

            }
        }

        protected override void RemoveListeners()
        {
            // Clears every listener on this widget, including the task listener, before the base
            // removal runs.
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }
    }
}
