/*
 * Toggle widget model set in code: a bool callback, a starting value, and Interactable defaulting
 * to true.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class ToggleButtonWidgetParameters : IWidgetModel
    {
        public Action<bool> Action { get; set; }
        public bool StartingValue;
        public bool Interactable = true;
    }
}
