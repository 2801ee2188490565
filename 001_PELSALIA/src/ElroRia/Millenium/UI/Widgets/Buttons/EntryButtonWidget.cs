/*
 * Gives EntryButtonWidgetBase a concrete, non-generic component type using
 * EntryButtonWidgetParameters.
 */
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.Buttons.Customization;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Buttons
{
    public class EntryButtonWidget : EntryButtonWidgetBase<EntryButtonWidgetParameters> {}
}
