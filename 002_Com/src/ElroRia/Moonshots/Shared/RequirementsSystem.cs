using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Answers for requirements and costs: a requirement goes to the helper registered for its
    /// type key, a cost goes to StatRequirementHelper and the item handlers.
    /// </summary>
    public abstract class RequirementsSystem : MoonshotsMonoBehaviour, ISystem
    {
        [SerializeField]
        private ColorReference _requirementMetColor = null;

        [SerializeField]
        private ColorReference _requirementUnmetColor = null;

        /// <summary>
        /// Icon id of a cost item, formatted with the item's name.
        /// </summary>
        [SerializeField]
        protected string ItemIconFormat = "{0}_icon";

        /// <summary>
        /// Requirement type key (as GetRequirementType returns it) to the helper that checks it.
        /// </summary>
        protected readonly Dictionary<string, IRequirementSystemHelper> _requirementHelpers = new Dictionary<string, IRequirementSystemHelper>();

        /// <summary>
        /// Item id to item, used to name the icons of costs.
        /// </summary>
        protected Dictionary<int, IItemWod> _allwodsDictionary = new Dictionary<int, IItemWod>();

        public ColorReference RequirementMetColor { get { return _requirementMetColor; } }
        public ColorReference RequirementUnmetColor { get { return _requirementUnmetColor; } }

        public virtual void AwakeSystem() { }
        public virtual void PostAwakeSystem() { }

        public abstract string GetRequirementType(int requirementTypeId);

        public string GetRequirementType(IActualRequirementWod requirementWod)
        {
            return GetRequirementType(requirementWod.TypeId);
        }

        public bool GetFulfilled(IActualRequirementWod requirementWod)
        {
            var helper = GetHelper(requirementWod);
            return helper != null && helper.IsFulfilled(requirementWod.TargetId, requirementWod.Quantity);
        }

        public bool GetFulfilled(IQuantityItemWod costWod)
        {
            return StatRequirementHelper.IsFulfilled(costWod);
        }

        public string GetDescription(IActualRequirementWod requirementWod)
        {
            var helper = GetHelper(requirementWod);
            return helper != null ? helper.GetDescription(requirementWod.TargetId, requirementWod.Quantity) : string.Empty;
        }

        public string GetColorizedDescription(IActualRequirementWod requirementWod, ColorReference metColor, ColorReference unmetColor)
        {
            var helper = GetHelper(requirementWod);
            return helper != null ? helper.GetColorizedDescription(requirementWod.TargetId, requirementWod.Quantity, metColor, unmetColor) : string.Empty;
        }

        public string GetColorizedDescription(IQuantityItemWod costWod, ColorReference metColor, ColorReference unmetColor)
        {
            return StatRequirementHelper.GetColorizedDescription(costWod, metColor, unmetColor);
        }

        public string GetIcon(IActualRequirementWod requirementWod)
        {
            var helper = GetHelper(requirementWod);
            return helper != null ? helper.GetIcon(requirementWod.TargetId) : "Unknown";
        }

        public string GetIcon(IQuantityItemWod costWod)
        {
            IItemWod item;
            // Items missing from the metadata get the same placeholder as unknown requirements.
            return _allwodsDictionary.TryGetValue(costWod.Id, out item) ? string.Format(ItemIconFormat, item.Name) : "Unknown";
        }

        /// <summary>
        /// Unmonitor with the same requirement and callback that were used to monitor.
        /// </summary>
        public void MonitorRequirement(IActualRequirementWod requirementWod, Action<bool> changedCallback)
        {
            var helper = GetHelper(requirementWod);
            if (helper != null)
            {
                helper.MonitorRequirement(requirementWod.TargetId, requirementWod.Quantity, changedCallback);
            }
        }

        public void MonitorRequirement(IQuantityItemWod costWod, Action<bool> changedCallback)
        {
            StatRequirementHelper.MonitorRequirement(costWod, changedCallback);
        }

        public void UnMonitorRequirement(IActualRequirementWod requirementWod, Action<bool> changedCallback)
        {
            var helper = GetHelper(requirementWod);
            if (helper != null)
            {
                helper.UnMonitorRequirement(requirementWod.TargetId, requirementWod.Quantity, changedCallback);
            }
        }

        public void UnMonitorRequirement(IQuantityItemWod costWod, Action<bool> changedCallback)
        {
            StatRequirementHelper.UnMonitorRequirement(costWod, changedCallback);
        }

        public bool GetButtonVisible(IActualRequirementWod requirementWod)
        {
            var helper = GetHelper(requirementWod);
            return helper != null && helper.GetButtonVisible(requirementWod.TargetId, requirementWod.Quantity);
        }

        public Action GetButtonAction(IActualRequirementWod requirementWod)
        {
            var helper = GetHelper(requirementWod);
            return helper != null ? helper.GetButtonAction(requirementWod.TargetId, requirementWod.Quantity) : () => { };
        }

        /// <summary>
        /// The item's handler gets the amount still missing, e.g. 30 for a cost of 80 with 50 owned.
        /// </summary>
        public Action GetButtonAction(IQuantityItemWod costWod)
        {
            IItemWodHandler itemHandler = Systems.Get<IWodIdInfoProvider>().GetHandler(costWod.Id);
            long amountNeeded = (long)Math.Ceiling(costWod.Quantity - itemHandler.GetOwnedAmmount(costWod.Id));
            return itemHandler.GetOnGetMoreAction(costWod.Id, amountNeeded);
        }

        /// <summary>
        /// Null, with a warning, when no helper is registered for the requirement's type.
        /// </summary>
        private IRequirementSystemHelper GetHelper(IActualRequirementWod requirementWod)
        {
            IRequirementSystemHelper helper;
            if (_requirementHelpers.TryGetValue(GetRequirementType(requirementWod.TypeId), out helper))
            {
                return helper;
            }

            Debug.LogWarning("No requirement helper for type " + requirementWod.TypeId + ". Check RequirementsSystem.");
            return null;
        }
    }
}
