/*
 * Screen widget with a GameObject and ID, plus activate, deactivate and dispose calls.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public interface IScreenWidget
    {
        GameObject GameObject { get; }
        string     WidgetId   { get; }

        void Activate();
        void Deactivate();
        void Dispose();
    }
}
