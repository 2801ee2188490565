/*
 * Checks and watches research requirements, which are met as soon as the player owns the given
 * research level, and supplies their text, icon and a button that goes to the research. Initialize
 * must run first to fetch the research system. Monitoring follows the same pattern as the building
 * helper. The first watcher subscribes to research updates, each update re-queries every watcher,
 * and a callback fires only when that watcher's state flips.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millennium;
using ElroRia.Millenium.Research;
using ElroRia.Millenium.RequirementSystem.MonitorInfo;
using ElroRia.Millenium.Research.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Shared.Async;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.UI.GoTo;
using UnityEngine.Assertions;

namespace ElroRia.Millenium.RequirementSystem.RequirementHelpers
{
    public class HaveResearchRequirementHelper : IRequirementSystemHelper<GameConfigScriptable>, IHasRequirementButtonType
    {
        private ResearchSystem _researchSystem;
        /// <summary>
        /// Watchers registered through MonitorRequirement, duplicates included; both removal
        /// methods drop every entry that matches target, quantity and callback.
        /// </summary>
        private List<RequirementMonitorInfo> _monitorsList = new List<RequirementMonitorInfo>();

        /// <summary>
        /// Localization key whose text receives the level number.
        /// </summary>
        private string _levelLocaFormat = "generic_level_name";
        /// <summary>
        /// Used for levels above 1: the research name {1} is left plain and only the level text {2}
        /// is colored.
        /// </summary>
        private string _formatForLevelMore1 = "{1} ( <color={0}>{2}</color> )";
        /// <summary>
        /// Used for level 1 or below: the name and the level text are colored together.
        /// </summary>
        private string _formatForLevel1 = "<color={0}>{1} ({2})</color>";

        public GameConfigScriptable Config { get; set; }

        public IRequirementSystemHelper Initialize(GameConfigScriptable config)
        {
            Config = config;
            _researchSystem = Systems.Get<ResearchSystem>();

            return this;
        }

        public string GetDescription(int levelId, int quantity)
        {
            return _researchSystem.GetResearchName(levelId);
        }

        /// <summary>
        /// Example: level 3 produces the name followed by the colored level text in parentheses,
        /// while level 1 colors the whole "name (level)" string. The color is the met or unmet one
        /// according to IsFulfilled.
        /// </summary>
        public string GetColorizedDescription(int levelId, int quantity, ColorReference metColorReference, ColorReference unmetColorReference)
        {
            var color = IsFulfilled(levelId, quantity) ? metColorReference : unmetColorReference;
            int level = _researchSystem.GetResearchLevelsWod(levelId).Level;
            var levelDescription = Systems.Get<LocalizationSystem>().Text(_levelLocaFormat, level);

            return string.Format(level > 1 ? _formatForLevelMore1 : _formatForLevel1, color.Value.ToRgbHex(), _researchSystem.GetResearchName(levelId), levelDescription);
        }

        public string GetIcon(int wodId)
        {
            return _researchSystem.GetResearchIcon(wodId);
        }

        /// <summary>
        /// Stores the current state so that only later changes trigger the callback, and subscribes
        /// only when the list goes from empty to one entry.
        /// </summary>
        public void MonitorRequirement(long levelId, int quantity, Action<bool> changedCallback)
        {
            _monitorsList.Add(new RequirementMonitorInfo(levelId, quantity, changedCallback, IsFulfilled(levelId, quantity)));

            if (_monitorsList.Count == 1)
            {
                EventsManager.AddListener<ResearchUpdatedEvent>(OnResearchUpdatedEvent);
            }
        }

        /// <summary>
        /// Leaves the ResearchUpdatedEvent listener registered even when this empties the list;
        /// StopMonitoringRequirement removes it.
        /// </summary>
        public void UnMonitorRequirement(long levelId, int quantity, Action<bool> changedCallback)
        {
            _monitorsList.RemoveAll(monitor => monitor.TargetId == levelId &&
                                                                        monitor.Quantity == quantity &&
                                                                        monitor.ChangedCallback == changedCallback);
        }

        public void StopMonitoringRequirement(long levelId, int quantity, Action<bool> changedCallback)
        {
            _monitorsList.RemoveAll(monitor => monitor.TargetId == levelId &&
                                                                        monitor.Quantity == quantity &&
                                                                        monitor.ChangedCallback == changedCallback);

            // The event listener is removed once the last monitor is removed.
            if (_monitorsList.Count == 0)
            {
                EventsManager.RemoveListener<ResearchUpdatedEvent>(OnResearchUpdatedEvent);
            }
        }

        void UpdateMonitor(RequirementMonitorInfo monitor, bool fulfilled)
        {
            if (monitor.Fulfilled != fulfilled)
            {
                monitor.ChangedCallback(fulfilled);
                monitor.Fulfilled = fulfilled;
            }
        }

        /// <summary>
        /// The event data is not read; each watcher is re-queried through IsFulfilled.
        /// </summary>
        void OnResearchUpdatedEvent(ResearchUpdatedEvent eventData)
        {
            for (var i = 0; i < _monitorsList.Count; i++)
            {
                var monitor = _monitorsList[i];
                UpdateMonitor(monitor, IsFulfilled(monitor.TargetId, monitor.Quantity));
            }
        }

        /// <summary>
        /// quantity is ignored, and levelId is narrowed from long to int for the research system.
        /// </summary>
        public bool IsFulfilled(long levelId, int quantity)
        {
            return _researchSystem.DoesPlayerOwnResearchLevel((int)levelId);
        }

        public bool GetButtonVisible(long levelId, int quantity)
        {
            var fulfilled = IsFulfilled(levelId, quantity);
            return !fulfilled;
        }

        /// <summary>
        /// The closure captures levelId, so the research to open is fixed when the action is
        /// created.
        /// </summary>
        public Action GetButtonAction(int levelId, int quantity)
        {
            return () => { EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToResearch, levelId)); };
        }

        /// <summary>
        /// Always Goto, whatever the target or ownership state.
        /// </summary>
        public RequirementButtonType GetButtonType(long targetId, int quantity)
        {
            return RequirementButtonType.Goto;
        }
    }
}
