/*
 * A widget with a button that opens an information dialog. The button is hidden unless title and
 * description text are configured. On click it builds dialog parameters from localization keys, or
 * from pre-localized strings when a key is null, and adds table rows. The parameters class carries
 * both serialized fields and properties that are set only at runtime, and explicit
 * DialogParameters replace everything that was built.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Scripts.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Button that opens an information dialog when clicked on
    /// </summary>
    public class InformationButton : Widget<InformationButtonParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Button;

        protected override IPromise InitializeData()
        {
            Button.Parameters.Action = OpenInformationDialog;

            return SpawnContentInLayout(Button, Button.Parameters);
        }

        public override void OnInitialized()
        {
            // The button shows when both keys are set or both localized strings are non-empty. For
            // example, a title key with a null description key and empty strings hides it.
            var isDialogNameEmpty = Model.DialogTitle == null || Model.DialogDescription == null;
            var isDialogTitleEmpty = string.IsNullOrEmpty(Model.DialogTitleLocalized) || 
                                     string.IsNullOrEmpty(Model.DialogDescriptionLocalized);

            Button.As<DefaultButtonWidget>().Visible = !isDialogNameEmpty || !isDialogTitleEmpty;

            // Visibility is set before the base initialization runs.
            base.OnInitialized();
        }

        private void OpenInformationDialog()
        {
            // A key takes priority over the pre-localized string for each text.
            var dialogDescriptionText = Model.DialogDescription != null ? Model.DialogDescription.Text() : Model.DialogDescriptionLocalized;
            var dialogTitleText = Model.DialogTitle != null ? Model.DialogTitle.Text() : Model.DialogTitleLocalized;

            var informationDialogParameters =
                new InformationDialogParameters(
                    Model.DialogSize,
                    dialogDescriptionText,
                    dialogTitleText,
                    () => {})
                { TableParameters = GetInformationDialogTableEntryParameters() };

            // The dialog asset name always comes from DialogToOpen. When DialogParameters is set,
            // the built information parameters are discarded.
            var eventData = new OpenDialog().Set(Model.DialogToOpen.AssetName, Model.DialogParameters == null
                ? informationDialogParameters
                : Model.DialogParameters);

            EventsManager.SendEvent(eventData);
        }
        
        /// <summary>
        /// Each row gives at most three cells: missing cells become empty strings and any cells
        /// past the third are ignored. Runtime TableContent entries are added after all rows.
        /// TableRowContent must not be null, because its Count is read.
        /// </summary>
        protected List<object> GetInformationDialogTableEntryParameters()
        {
            var parameters = new List<object>();

            for (var i = 0; i < Model.TableRowContent.Count; i++)
            {
                var cellCount = Model.TableRowContent[i].Cells.Count;
                var firstCell = cellCount > 0 ? Model.TableRowContent[i].Cells[0].Text() : String.Empty;
                var secondCell = cellCount > 1 ? Model.TableRowContent[i].Cells[1].Text() : String.Empty;
                var thirdCell = cellCount > 2 ? Model.TableRowContent[i].Cells[2].Text() : String.Empty;

                parameters.Add(new InformationDialogTableEntryParameters().Set(firstCell, secondCell, thirdCell));
            }

            if (Model.TableContent != null)
            {
                parameters.AddRange(Model.TableContent);
            }
        
            return parameters;
        }
    }

    [Serializable]
    public class InformationButtonParameters : WidgetParameters
    {
        public DialogSizeConfig DialogSize;
        public AssetReference DialogToOpen;
        public LocalizationKey DialogTitle;
        public LocalizationKey DialogDescription;
        public List<InformationTableRow> TableRowContent;

        /// <summary>
        /// These are auto-properties, so Unity does not serialize them; they are set only from
        /// code.
        /// </summary>
        public string DialogTitleLocalized { get; set; }
        public string DialogDescriptionLocalized { get; set; }
        public List<object> TableContent { get; set; }
        public DialogParameters DialogParameters { get; private set; }

        /// <summary>
        /// Returns this instance so the call can be chained.
        /// </summary>
        public InformationButtonParameters Set(DialogParameters dialogParameters)
        {
            DialogParameters = dialogParameters;
            
            return this;
        }
    }
    [Serializable]
    public class InformationTableRow
    {
        /// <summary>
        /// Only the first three cells are read when building the dialog table.
        /// </summary>
        public List<LocalizationKey> Cells;

    }

    [Serializable]
    public class InformationButtonSlotContent : SlotContent
    {
        public InformationButtonParameters Parameters = new InformationButtonParameters();
    }
}
