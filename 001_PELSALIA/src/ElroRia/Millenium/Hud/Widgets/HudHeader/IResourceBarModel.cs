/*
 * A widget model exposing the list of resource models for the resource bar.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats.Resources;

namespace ElroRia.Millenium.Hud.Widgets.HudHeader
{
    public interface IResourceBarModel : IWidgetModel
    {
        List<ResourceModel> Resources { get; }
    }
}
