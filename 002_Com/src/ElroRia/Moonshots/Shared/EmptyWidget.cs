/*
 * Widget with nothing to load; its data initialization resolves at once.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class EmptyWidget : Widget<WidgetParameters>
    {
        protected override IPromise InitializeData()
        {
            return Promise.Resolved();
        }
    }
}
