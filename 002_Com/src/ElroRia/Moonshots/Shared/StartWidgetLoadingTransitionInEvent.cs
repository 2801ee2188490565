using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Asks the loading transition to cover the container; it calls back with itself once the
    /// container is covered.
    /// </summary>
    public class StartWidgetLoadingTransitionInEvent : GameEvent
    {
        public Action<WidgetLoadingTransition> OnCovered { get; private set; }

        public RectTransform Container { get; private set; }

        public StartWidgetLoadingTransitionInEvent Set(Action<WidgetLoadingTransition> onCovered, RectTransform container)
        {
            OnCovered = onCovered;
            Container = container;
            return this;
        }
    }
}
