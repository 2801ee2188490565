using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// The transition shown while a screen or tab loads.
    /// </summary>
    public class WidgetLoadingTransition : MonoBehaviour
    {
    }
}
