/*
 * Callbacks for layout initialization and disposal, and for widget initialization.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public interface ISpawnable
    {
        void OnLayoutDispose();

        void OnLayoutInitialize();

        void OnWidgetInitialized();
    }
}
