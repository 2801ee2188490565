/*
 * Widget parameters holding a start-complete-animation callback, set through Set, which returns
 * the same instance for chaining.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class HudRecommendedTextParameters : WidgetParameters
    {
        public Action StartCompleteAnimation { get; private set; }

        public HudRecommendedTextParameters Set(Action startCompleteAnimation)
        {
            StartCompleteAnimation = startCompleteAnimation;
            return this;
        }
    }
}
