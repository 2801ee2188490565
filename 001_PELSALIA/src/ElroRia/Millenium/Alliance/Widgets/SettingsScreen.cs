/*
 * Tabbed screen with default parameters; all its behaviour comes from ScreenWithTabs.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets
{
    public class SettingsScreen : ScreenWithTabs<ScreenWithTabsParameters>
    {
    }
}
