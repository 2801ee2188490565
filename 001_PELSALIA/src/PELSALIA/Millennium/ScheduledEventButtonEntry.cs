/*
 * A list entry that shows a single button. The button's label key and click action come from the
 * entry's model and are copied into the button slot's parameters. The slot content is then spawned
 * alongside the base initialization.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [SuppressMessage("ReSharper", "UnassignedField.Global")]
    public class ScheduledEventButtonEntry : ListEntry<ScheduledEventButtonEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Button;

        protected override IPromise InitializeData()
        {
            // These must be assigned before SpawnContentInLayout below, which receives these same
            // parameters.
            Button.Parameters.LocId = Model.LocalizationKey;
            Button.Parameters.Action = Model.Action;
            return Promise.All(base.InitializeData(), SpawnContentInLayout(Button, Button.Parameters));
        }
    }

    public class ScheduledEventButtonEntryParameters : WidgetParameters
    {
        public Action Action;

        public LocalizationKey LocalizationKey;
    }
}
