/*
 * Displays one building in a list. It shows a square icon, a rich-text label with the name,
 * description and any missing-requirement note, a locked overlay when requirements are unmet, and
 * a button. Clicking the button passes the building's item id to the action stored in the model.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Buildings.Widgets.BuildingList
{
    public class BuildingEntry : ListEntry<ItemAndActionParameters>, IHasWodId, HasButton
    {
        [SerializeField] private ColorReference _titleColorReference;
        [SerializeField] private ColorReference _descriptionColorReference;
        [SerializeField] private ColorReference _requirementColorReference;

        [SerializeField] private TextStyleConfig _titleStyle;
        [SerializeField] private TextStyleConfig _descriptionRequirementStyle;

        [SerializeField] private LocalizationKey _requirementMissing;
        
        [NotNull] [SerializeField] protected ImageSlotContentBehaviour Icon;
        [NotNull] [SerializeField] protected LabelSlotContentBehaviour Text;
        [NotNull] [SerializeField] protected ExpandingButtonSlotContentBehaviour Button;
        [NotNull] [SerializeField] protected WidgetParametersSlotContentBehaviour LockedWidget;

        /// <summary>
        /// Placeholders: 0 name, 1 description, 2 requirement note, 3 and 4 font sizes, 5 to 7
        /// colour hex values, 8 a newline placed after the name.
        /// </summary>
        [SerializeField] [Multiline] private string _textFormat = "<size={3}><color={5}>{0}{8}</color></size><size={4}><color={6}>{1}</color><color={7}>{2}</color></size>";

        protected override IPromise InitializeData()
        {
            var buildingSystem = Systems.Get<BuildingSystem>();
            
            Button.SlotParameters.Action = new Action(OnEntryClick);
            Icon.SlotParameters.SpriteId = buildingSystem.GetSquaredIcon(Model.ItemId);
            // The locked overlay spawns automatically only for buildings whose requirements are
            // not yet fulfilled.
            LockedWidget.AutoSpawn = !buildingSystem.IsRequirementsFulfilled(Model.ItemId);
            // When requirements are met, the note is empty; otherwise it is the
            // missing-requirement text preceded by a newline.
            Text.LabelParameters.Text = String.Format(_textFormat,
                buildingSystem.GetLocalizedName(Model.ItemId),
                buildingSystem.GetLocalizedDescription(Model.ItemId),
                buildingSystem.IsRequirementsFulfilled(Model.ItemId) ? String.Empty : Constants.Environment.NewLine + Systems.Get<LocalizationSystem>().Text(_requirementMissing),
                _titleStyle.FontSize, //3
                _descriptionRequirementStyle.FontSize, //4
                _titleColorReference.Value.ToRgbHex(), //5
                _descriptionColorReference.Value.ToRgbHex(), //6
                _requirementColorReference.Value.ToRgbHex(), //7
                Constants.Environment.NewLine
            );
            // Rich text is needed so the size and colour tags in the format are rendered instead
            // of shown as text.
            Text.LabelParameters.RichText = true;
            return base.InitializeData();
        }

        public override void Dispose()
        {
            var label = Text.As<LabelWidget>();

            // The Unity object test is false when the label is missing or destroyed.
            if (label)
            {
                // Turns rich text back off so the label does not keep this entry's setting after
                // disposal.
                label.SetRichText(false);
            }

            base.Dispose();
        }

        private void OnEntryClick()
        {
            // The model's action receives the item id, so one callback can serve every entry in
            // the list.
            Model.Action(Model.ItemId);
        }

        public int GetWodId() => Model.ItemId;

        public Button GetButton() => Button.As<Widget>().GetComponent<Button>();
    }
}
