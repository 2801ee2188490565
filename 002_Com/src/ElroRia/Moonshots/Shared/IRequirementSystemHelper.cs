/*
 * Requirement helper contract. By target ID and quantity it gives descriptions, colourised
 * descriptions, icons, fulfilment checks and an optional button. It can also watch a requirement
 * with a bool change callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public interface IRequirementSystemHelper
    {
        string GetDescription(int targetId, int quantity);

        string GetColorizedDescription(int targetId, int quantity, ColorReference metColor, ColorReference unmetColor);

        string GetIcon(int targetId);

        void MonitorRequirement(long requirementWod, int quantity, Action<bool> changedCallback);

        void UnMonitorRequirement(long requirementWod, int quantity, Action<bool> changedCallback);

        /// <summary>
        /// IsFulfilled, GetButtonVisible and the monitor calls take long IDs, while GetDescription
        /// and GetButtonAction take int target IDs.
        /// </summary>
        bool IsFulfilled(long targetId, int quantity);

        bool GetButtonVisible(long targetId, int quantity);

        Action GetButtonAction(int targetId, int quantity);
    }

    /// <summary>
    /// Typed helper that takes its config asset (the game config, or the buildings metadata).
    /// </summary>
    public interface IRequirementSystemHelper<T> : IRequirementSystemHelper where T: ScriptableObject
    {
        T Config { get; set; }

        /// <summary>
        /// Initialize takes the ScriptableObject config and returns the non-generic helper, so
        /// calls can chain onto it.
        /// </summary>
        IRequirementSystemHelper Initialize(T config);
    }
}
