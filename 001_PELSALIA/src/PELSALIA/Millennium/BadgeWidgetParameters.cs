/*
 * Settings a spawner passes to BadgeWidget: placement, color, icon or number mode, starting value,
 * the key spawners use to find a parent, and optional highlight events.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class BadgeWidgetParameters : WidgetParameters
    {
        public BadgePositionConfig PositionConfig;
        public ColorReference BackgroundColor;
        public string SpriteId;
        public bool ShowIcon;
        public int BadgeValue;
        public LocalizationKey WidgetInSlotWithThisKey;
        public Action<Widget> DisopseInParentWidget;
        public ScriptableGameEventType StartHighlightAnimation;
        public ScriptableGameEventType StopHighglightAnimation;
    }
}
