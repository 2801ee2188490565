/*
 * The parameters carry a coordinate callback and an optional title key into a dialog whose body is
 * a DialogRegionCoordinateInput slot. Initialization finishes the base dialog before that content
 * is spawned, and the title is applied once the dialog is initialized. On the affirmative action,
 * the dialog asks the input whether its coordinates are valid. If they are, it passes them to the
 * callback and closes; if not, it stays open and shows the input's invalid-entry label.
 */
namespace ElroRia.Millenium.UI.Widgets.Dialogs
{
    using System;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.Millenium;
    using Moonshots.Shared;
    using UnityEngine;

    public class DialogWithRegionCoordinatesParameters : DialogParameters
    {
        public Action<WorldMapCoordinates> ConfirmAction { get; private set; }
        public LocalizationKey TitleLocKey { get; private set; }
        
        public DialogWithRegionCoordinatesParameters Set(
            Action<WorldMapCoordinates> confirmAction,
            LocalizationKey locKey)
        {
            ConfirmAction = confirmAction;
            TitleLocKey = locKey;
            return this;
        }
    }

    public class DialogWithRegionCoordinates : DialogWidget<DialogWithRegionCoordinatesParameters>
    {
        [SerializeField, SlotConstrain(typeof(DialogRegionCoordinateInput))]
        protected SlotContent Content;
        
        protected override IPromise InitializeData()
        {
            // Promise.Sequence starts the content spawn only after the base initialization promise
            // settles.
            return Promise.Sequence(() => base.InitializeData(), () => SpawnContentInLayout(Content, null));
        }
        
        public override void OnInitialized()
        {
            base.OnInitialized();

            // When no title key is given, the title bar keeps whatever title it already had.
            if (Model.TitleLocKey != null)
                TitleBar.As<DialogTitleBar>().SetTitle(Model.TitleLocKey.Key);
        }

        protected override void OnAffirmative()
        {
            var input = Content.As<DialogRegionCoordinateInput>();

            if (input.CoordinatesAreValid())
            {
                // The callback receives the input widget's Coordinates object, and a null callback
                // is skipped. The dialog closes either way once validation passes.
                Model.ConfirmAction?.Invoke(input.Coordinates);
                
                Close();
            }
            else
            {
                input.ShowInvalidDescription();
            }
        }
    }
}
