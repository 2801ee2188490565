/*
 * Exposes a Unity UI Button through GetButton.
 */
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public interface HasButton
    {
        Button GetButton();
    }
}
