/*
 * A button widget on ExpandingButtonParameters that adds nothing to ButtonWidgetBase.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public class ExpandingToggleButton : ButtonWidgetBase<ExpandingButtonParameters>
    {
    }
}
