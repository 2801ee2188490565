/*
 * Holds one watched requirement: its target, its quantity, the callback to fire and the last
 * fulfilment state reported, so helpers can call back only when that state flips.
 */
using System;

namespace ElroRia.Millenium.RequirementSystem.MonitorInfo
{
    public class RequirementMonitorInfo
    {
        public Action<bool> ChangedCallback;
        public bool Fulfilled;
        public long TargetId;
        public int Quantity;

        public RequirementMonitorInfo(long targetId, int quantity, Action<bool> callback, bool fulfilled)
        {
            ChangedCallback = callback;
            Fulfilled = fulfilled;
            TargetId = targetId;
            Quantity = quantity;
        }
    }
}
