/*
 * Builds a kick confirmation dialog with two labels. Each label is formatted from its slot's
 * localization key with the caller's arguments, or falls back to raw text from the parameters. The
 * title is set, then both labels and the base dialog are started together.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.ConfirmationDialogs
{
    public class AllianceKickPlayerDialog : DialogWidget<AllianceKickPlayerDialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))] 
        protected LabelSlotContent UpperContent;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] 
        protected LabelSlotContent LowerCondent;

        protected override IPromise InitializeData()
        {
            // Explicit upper arguments take priority. When they are null or empty, LabelText
            // becomes the only format argument, so SetUpperParameters() with no arguments yields {
            // LabelText }.
            object[] upperParams = Model.UpperTextParams != null && Model.UpperTextParams.Length > 0
                ? Model.UpperTextParams
                : new object[] { Model.LabelText };
            
            // If the slot has no LocId, raw LabelText is shown and the argument array is ignored.
            UpperContent.Parameters.LocalizedText = UpperContent.Parameters.LocId != null
                ? UpperContent.Parameters.LocId.Text(upperParams)
                : Model.LabelText;

            object[] lowerParams = Model.LowerTextParams != null && Model.LowerTextParams.Length > 0
                ? Model.LowerTextParams
                : new object[] { Model.LowerLabelText };
            
            LowerCondent.Parameters.LocalizedText = LowerCondent.Parameters.LocId != null
                ? LowerCondent.Parameters.LocId.Text(lowerParams)
                : Model.LowerLabelText;
            
            // This is assigned before base.InitializeData is called below, so the title bar
            // parameters already hold TitleText.
            TitleBar.Parameters.TitleFormat = Model.TitleText;
            
            return Promise.All(
                SpawnContentInLayout(UpperContent, UpperContent.Parameters),
                SpawnContentInLayout(LowerCondent, LowerCondent.Parameters),
                base.InitializeData());
        }
    }
}
