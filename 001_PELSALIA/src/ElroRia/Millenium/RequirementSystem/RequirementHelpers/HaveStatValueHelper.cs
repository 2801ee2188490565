/*
 * Checks and watches stat-threshold requirements. A requirement is met when the stats system's
 * current value for the stat id is at least the quantity. Initialize must run first, because every
 * other member uses the stats, localization and affix systems it fetches. Monitors share one list,
 * and the StatsUpdatedEvent listener is added when the first monitor arrives.
 * StopMonitoringRequirement removes the listener once the list is empty. Each stats update
 * re-evaluates the monitors and calls back only when a result changes.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits;
using PELSALIA.Millennium;
using ElroRia.Millenium.RequirementSystem.MonitorInfo;
using ElroRia.Millennium;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.RequirementSystem.RequirementHelpers
{
    public class HaveStatValueHelper :IRequirementSystemHelper<GameConfigScriptable>, IHasRequirementButtonType
    { 
        private MillenniumStatsSystem _statsSystem;
        private LocalizationSystem _localizationSystem;
        
        private Affixes _affixes;
        
        private List<RequirementMonitorInfo> _monitorsList = new List<RequirementMonitorInfo>();

        /// <summary>
        /// Localization template that receives the localized stat name and the required quantity as
        /// format arguments.
        /// </summary>
        private string _statRequirementDescLocKey = "requirementstatvalue_desc";

        public GameConfigScriptable Config { get; set; }

        public IRequirementSystemHelper Initialize(GameConfigScriptable config)
        {
            Config = config;
            _affixes = Systems.Get<IAffixesHolder>().Affixes;
            _statsSystem = Systems.Get<MillenniumStatsSystem>();
            _localizationSystem = Systems.Get<LocalizationSystem>();
            return this;
        }
        
        public string GetDescription(int targetId, int quantity)
        {
            var statModifier = _statsSystem.GetStatModifier(targetId);
            
            // A modifier's custom key is used only when it is non-empty. Otherwise the affix name
            // pattern is filled with the stat wod's name, which then has to be found by
            // GetStatWodById.
            var affixKey = statModifier != null && !String.IsNullOrEmpty(statModifier.CustomLocalizationKey)
                ? statModifier.CustomLocalizationKey
                : _affixes.Name.Format(_statsSystem.GetStatWodById(targetId).Name);
            
            return _localizationSystem.Text(_statRequirementDescLocKey, _localizationSystem.Text(affixKey), quantity);
        }

        public string GetColorizedDescription(int targetId, int quantity, ColorReference metColorReference, ColorReference unmetColorReference)
        {
            var colorReference = IsFulfilled(targetId, quantity) ? metColorReference : unmetColorReference;
            // Wraps the description in a rich-text color tag, using the met color's hex when the
            // requirement holds now and the unmet color's hex otherwise.
            return $"<color={colorReference.Value.ToRgbHex()}>{GetDescription(targetId, quantity)}</color>";
        }
        
        public string GetIcon(int targetId)
        {
            var statWod = _statsSystem.GetStatWodById(targetId);
            return _affixes.Icon.Format(statWod.Name);
        }

        public void MonitorRequirement(long targetId, int quantity, Action<bool> changedCallback)
        {
            // The state at registration is stored, so the first stats update calls back only if it
            // differs. A duplicate registration is kept as a separate entry.
            _monitorsList.Add(new RequirementMonitorInfo(targetId, quantity, changedCallback, IsFulfilled(targetId, quantity)));
            
            // Subscribing only on the first entry keeps a single listener for the whole list.
            if (_monitorsList.Count == 1)
            {
                EventsManager.AddListener<StatsUpdatedEvent>(OnStatsUpdatedEvent);
            }
        }

        public void UnMonitorRequirement(long targetId, int quantity, Action<bool> changedCallback)
        {
            // Matching uses delegate equality, so the same callback is needed. Unlike
            // StopMonitoringRequirement, this leaves the stats listener registered even when the
            // list becomes empty.
            _monitorsList.RemoveAll(monitor => monitor.TargetId == targetId && monitor.Quantity==quantity && monitor.ChangedCallback == changedCallback);
        }
        
        public void StopMonitoringRequirement(long targetId, int quantity, Action<bool> changedCallback)
        {
            _monitorsList.RemoveAll(monitor => monitor.TargetId == targetId && monitor.Quantity == quantity && monitor.ChangedCallback == changedCallback);
            
            if (_monitorsList.Count == 0)
            {
                EventsManager.RemoveListener<StatsUpdatedEvent>(OnStatsUpdatedEvent);
            }
        }
        
        private void OnStatsUpdatedEvent(StatsUpdatedEvent eventData)
        {
            // Callbacks run inside this loop and may add or remove monitors, so a copy is walked
            // and monitors removed meanwhile are skipped.
            var monitors = new List<RequirementMonitorInfo>(_monitorsList);
            for (int i = 0; i < monitors.Count; i++)
            {
                var monitor = monitors[i];
                if (_monitorsList.Contains(monitor))
                    UpdateMonitor(monitor, IsFulfilledInternal(monitor.TargetId, monitor.Quantity));
            }
        }

        public bool IsFulfilled(long targetId, int quantity)
        {
            return IsFulfilledInternal(targetId, quantity);
        }
        
        private bool IsFulfilledInternal(long targetId, int quantity)
        {
            int targetStatQuantity = quantity;
            // The long id is cast to int for the lookup. For example, a value of 9.5 against a
            // quantity of 10 is unmet, and 10.0 is met.
            double currentMemberStatValue = _statsSystem.GetStatValueById((int)targetId);
            return currentMemberStatValue >= targetStatQuantity;
        }
        
        private void UpdateMonitor(RequirementMonitorInfo monitor, bool fulfilled)
        {
            //Only dispatch the callback if the fulfilled value has changed
            if (monitor.Fulfilled != fulfilled)
            {
                // The stored state changes only after the callback returns, so a callback that
                // throws sees the same change reported again on the next update.
                monitor.ChangedCallback(fulfilled);
                monitor.Fulfilled = fulfilled;
            }
        }

        public bool GetButtonVisible(long targetId, int quantity)
        {
            // This requirement offers no button: it is hidden and its action does nothing, though
            // the type still reports Goto.
            return false;
        }

        public Action GetButtonAction(int targetId, int quantity)
        {
            return () => {};
        }

        public RequirementButtonType GetButtonType(long targetId, int quantity)
        {
            return RequirementButtonType.Goto;
        }
    }
}
