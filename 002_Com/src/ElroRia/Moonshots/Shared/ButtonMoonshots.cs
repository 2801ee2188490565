using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// The framework's button.
    /// </summary>
    public class ButtonMoonshots : Button
    {
    }
}
