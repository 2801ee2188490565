/*
 * Shows what a pending hospital revive will cost and how many units it covers, with Queue Max and
 * Queue All buttons. The owner passes in a map from unit flag to revive count and two click
 * callbacks. InitializeData builds a zero-cost entry for every resource, wires the callbacks into
 * the buttons and spawns the four child widgets in parallel. UpdateData runs after initialization
 * and on each ApplyParameters. It recomputes the costs from the units system, fills in missing
 * resources with zero, shows the summed count and sets whether each button can be clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium;
using ElroRia.Millenium.GameResources.Widgets.Cost;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnitsSystem = PELSALIA.Millennium.UnitsSystem;

namespace ElroRia.Millenium.Units.Widgets.Hospital
{
    [Serializable]
    public class BuildingHospitalReviveResourcesWidgetSlotContent : SlotContent
    {
        public BuildingHospitalReviveParameters Parameters;
    }

    [Serializable]
    public class BuildingHospitalReviveParameters:WidgetParameters
    {
        /// <summary>
        /// Unit flag to number of units selected for revival; the owning tab supplies this map.
        /// </summary>
        public Dictionary<int, long> UnitFlagToReviveCount;
        public Action OnQueueMaxClicked { get; set; }
        public Action OnQueueAllClicked { get; set; }
        public bool CanUseMaxAffordableReviveUnits { get; set; }
    }
    public class BuildingHospitalReviveResourcesWidget : Widget<BuildingHospitalReviveParameters>
    {
        /// <summary>
        /// Template with one zero entry per resource stat id, used to pad the cost display.
        /// </summary>
        Dictionary<int, long> _defaultResources;
         UnitsSystem UnitSystem => Systems.Get<UnitsSystem>();

        private MillenniumStatsSystem StatsSystem => Systems.Get<MillenniumStatsSystem>();
        
        [SerializeField] [SlotConstrain(typeof(ResourceCostsDisplay))] protected SlotContent ResourcesCostDisplay;
        [SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent QueueMax;
        [SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent QueueAll;
        [SerializeField] [SlotConstrain(typeof(ValueIconLabel))] protected ValueIconLabelSlotContent ReviveCount;
        
        
        protected override IPromise InitializeData()
        {
            _defaultResources = new Dictionary<int, long>();
            for (int i = 0; i < StatsSystem.Resources.Count; i++)
            {
                ResourceModel resource = StatsSystem.Resources[i];
                // Seeding every resource's possessed stat id with 0 makes the cost display list
                // all resources, even those the revive does not need; Dictionary.Add throws if two
                // resources share a stat id.
                _defaultResources.Add(resource.PossessedStat.Id,0);
            }
            
            // The callbacks are copied into the button parameters before the buttons are spawned
            // below with those same parameter objects.
            QueueMax.Parameters.Action = Model.OnQueueMaxClicked;
            QueueAll.Parameters.Action = Model.OnQueueAllClicked;
            
            return Promise.All(
                SpawnContentInLayout(ResourcesCostDisplay, new ResourceCostsDisplayParameters().Set(_defaultResources)),
                SpawnContentInLayout(QueueMax, QueueMax.Parameters),
                SpawnContentInLayout(QueueAll, QueueAll.Parameters),
                SpawnContentInLayout(ReviveCount, ReviveCount.Parameters)
            );
        }

        public void UpdateData()
        {
            // Costs are keyed by resource stat id. Ids that the units system leaves out are filled
            // from the zero template, so a revive that costs only one resource still shows zeros
            // for the others.
            var costDictionary = UnitSystem.GetReviveCosts(Model.UnitFlagToReviveCount);
            foreach (int costId in _defaultResources.Keys)
            {
                if(!costDictionary.ContainsKey(costId))
                    costDictionary[costId] = _defaultResources[costId];
            }
            
            ResourcesCostDisplay.As<ResourceCostsDisplay>().SetCosts(costDictionary);
            // Total units selected across all flags: for example, {3: 5, 7: 2} shows 7.
            long reviveCount=0;
            foreach (var count in Model.UnitFlagToReviveCount.Values)
                reviveCount += count;
            ReviveCount.As<ValueIconLabel>().SetText(DoubleExtensions.ToQuantityStringFull(reviveCount));
            // Queue All needs at least one hospitalized unit. Queue Max also needs the
            // CanUseMaxAffordableReviveUnits flag, which the owner computes; this widget never
            // sets it.
            QueueAll.As<DefaultButtonWidget>().Interactable = UnitSystem.GetHospitalizedTotalCount() > 0 ;
            QueueMax.As<DefaultButtonWidget>().Interactable = UnitSystem.GetHospitalizedTotalCount() > 0 && Model.CanUseMaxAffordableReviveUnits;
        }

        public override void ApplyParameters(BuildingHospitalReviveParameters parameters)
        {
            base.ApplyParameters(parameters);
            // UpdateData reads the map from Model, so the map is stored there before the redraw.
            Model.UnitFlagToReviveCount = parameters.UnitFlagToReviveCount;
            UpdateData();
        }
        
        public override void OnInitialized()
        {
            base.OnInitialized();
            // Runs once the spawned children exist, because UpdateData reaches into all of them
            // through As<>.
            UpdateData();
        }
    }
}
