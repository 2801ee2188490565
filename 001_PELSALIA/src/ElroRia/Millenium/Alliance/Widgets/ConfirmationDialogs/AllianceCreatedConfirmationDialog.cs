/*
 * Shows a dialog confirming that an alliance was created, putting fixed English text into its one
 * label slot and spawning that label alongside the base dialog setup.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.ConfirmationDialogs
{
    public class AllianceCreatedConfirmationDialog : DialogWidget<AllianceCreatedConfirmationDialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))] 
        protected LabelSlotContent Content;
        
        protected override IPromise InitializeData()
        {
            // The text goes onto the slot's own parameters before spawning, because
            // SpawnContentInLayout receives those same parameters.
            Content.Parameters.Text = "Congratulation you have successfully created an Alliance";
            return Promise.All(base.InitializeData(), SpawnContentInLayout(Content, Content.Parameters));
        }
    }

    public class AllianceCreatedConfirmationDialogParameters : DialogParameters
    {
        public Com.Elroria.Millennium.Protobuf.Alliance.Alliance Alliance;

        public AllianceCreatedConfirmationDialogParameters(Com.Elroria.Millennium.Protobuf.Alliance.Alliance alliance)
        {
            Alliance = alliance;
        }

        /// <summary>
        /// The parameterless form leaves Alliance null.
        /// </summary>
        public AllianceCreatedConfirmationDialogParameters()
        {
            
        }
    }
}
