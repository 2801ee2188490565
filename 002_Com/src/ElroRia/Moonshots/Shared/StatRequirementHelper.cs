namespace ElroRia.Moonshots.Shared {
    using System;
    using System.Collections.Generic;


    /// <summary>
    /// Static registry of cost monitors; it subscribes to StatsUpdatedEvent only while at least one
    /// monitor exists.
    /// </summary>
    public static class StatRequirementHelper {
        private static List<StatMonitorInfo> _monitorsList = new List<StatMonitorInfo>();

        /// <summary>
        /// Gets a simple description of the stat. e.g. the stat/required amount.
        /// </summary>
        /// <param name="costWod">The cost wod.</param>
        public static string GetDescription(IQuantityItemWod costWod) {
            return String.Format("{0} / {1}", Systems.Get<StatsSystem>().GetResourceStatValueByWodId(costWod.Id).ToQuantityString(),
                                 costWod.Quantity.ToQuantityString());
        }

        /// <summary>
        /// Gets a colorized description of the stat. e.g. <color={0}>stat value</color>/required amount. Warning: Unfortunately negative numbers will break the round trip (but will still be fine to put into text).
        /// </summary>
        public static string GetColorizedDescription(IQuantityItemWod costWod, ColorReference metColorReference, ColorReference unmetColorReference) {
            ColorReference colorToUse = IsFulfilled(costWod) ? metColorReference : unmetColorReference;
            IItemWodHandler itemHandler = Systems.Get<IWodIdInfoProvider>().GetHandler(costWod.Id);
            return String.Format("<color={0}>{1}</color> / {2}", colorToUse.Value.ToRgbHex(),
                                 itemHandler.GetOwnedAmmount(costWod.Id).ToQuantityString(), costWod.Quantity.ToQuantityString());
        }

        /// <summary>
        /// Receives a callback if the specified cost is fulfilled or not.
        /// </summary>
        /// <param name="costWod">The cost wod.</param>
        /// <param name="changedCallback">The changed callback.</param>
        public static void MonitorRequirement(IQuantityItemWod costWod, Action<bool> changedCallback) {
            // The current state is captured on registration, so the callback fires only on later
            // changes, never for the initial state.
            _monitorsList.Add(new StatMonitorInfo(costWod, changedCallback, IsFulfilled(costWod)));

            // The first monitor attaches the single shared listener, and later ones reuse it.
            if(_monitorsList.Count == 1) {
                EventsManager.AddListener<StatsUpdatedEvent>(OnStatsUpdatedEvent);
            }
        }

        public static void UnMonitorRequirement(IQuantityItemWod costWod, Action<bool> changedCallback) {
            // Matches by reference on both the cost object and the delegate, so the same pair
            // passed to MonitorRequirement is needed to remove it.
            _monitorsList.RemoveAll(monitor => monitor.QuantityWod == costWod && monitor.ChangedCallback == changedCallback);
            // Detaches once the list is empty so no handler remains on the event.
            if(_monitorsList.Count == 0) {
                EventsManager.RemoveListener<StatsUpdatedEvent>(OnStatsUpdatedEvent);
            }
        }

        /// <summary>
        /// The multiplier scales the required quantity, e.g. cost 50 with multiplier 3 needs 150
        /// owned.
        /// </summary>
        public static bool IsFulfilled(IQuantityItemWod costWod, long multiplier = 1) {
            IItemWodHandler itemHandler = Systems.Get<IWodIdInfoProvider>().GetHandler(costWod.Id);
            return IsFulfilledInternal(costWod.Quantity * multiplier, itemHandler.GetOwnedAmmount(costWod.Id));
        }

        private static bool IsFulfilledInternal(double desiredQuantity, double currentValue) {
            // Equal counts as fulfilled, e.g. owning 50 against a cost of 50 passes.
            return currentValue >= desiredQuantity;
        }

        /// <summary>
        /// Reads the owned value from the event's stat dictionary and not from the item handler,
        /// and it ignores any multiplier.
        /// </summary>
        private static void OnStatsUpdatedEvent(StatsUpdatedEvent eventData) {
            List<StatMonitorInfo> monitors = new List<StatMonitorInfo>(_monitorsList);
            for(int i = 0; i < monitors.Count; i++) {
                IValueStat newStat;
                // Monitors whose id is absent from this update keep their last state.
                if(_monitorsList.Contains(monitors[i]) && eventData.Stats.TryGetValue(monitors[i].QuantityWod.Id, out newStat)) {
                    UpdateMonitor(monitors[i], IsFulfilledInternal(monitors[i].QuantityWod.Quantity, newStat.Value));
                }
            }
        }

        private static void UpdateMonitor(StatMonitorInfo monitor, bool fulfilled) {
            // Fires only on a transition, so repeated updates with the same outcome stay silent.
            if(monitor.Fulfilled != fulfilled) {
                monitor.ChangedCallback(fulfilled);
                monitor.Fulfilled = fulfilled;
            }
        }
    }
}
