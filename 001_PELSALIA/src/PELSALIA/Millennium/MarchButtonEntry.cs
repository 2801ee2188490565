/*
 * Shows a single button in a list that runs the Action from its parameters. The button is labeled
 * with the heal key when IsHealing is set and with the train-more-units key otherwise.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchButtonEntry : ListEntry<MarchButtonEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Button;

        [SerializeField] private LocalizationKey _trainMoreUnitsLocKey;
        [SerializeField] private LocalizationKey _healUnitsKey;

        protected override IPromise InitializeData()
        {
            Button.Parameters.Action = Model.Action;
            Button.Parameters.LocId = Model.IsHealing ? _healUnitsKey : _trainMoreUnitsLocKey;

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Button, Button.Parameters));
        }

        public override void ApplyParameters(MarchButtonEntryParameters parameters)
        {
            base.ApplyParameters(parameters);
            // Relabels the already spawned button when parameters are reapplied, because
            // InitializeData sets the label only before the first spawn.
            Button.Parameters.LocId = Model.IsHealing ? _healUnitsKey : _trainMoreUnitsLocKey;
            Button.As<DefaultButtonWidget>().SetText(Button.Parameters.LocId);
        }
    }

    public class MarchButtonEntryParameters : WidgetParameters
    {
        public Action Action;
        public bool IsHealing;
    }
}
