/*
 * A widget model for a screen header: its title, the back and hard currency button actions, and
 * the hard currency resource.
 */
using System;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats.Resources;

namespace ElroRia.Millenium.UI.Widgets.Headers
{
    public interface IScreenHeaderModel : IWidgetModel
    {
        Action ScreenBackButtonAction { get; }
        string Title { get; }
        Action HardCurrencyButtonAction { get; }
        ResourceModel HardCurrency { get; }
    }
}
