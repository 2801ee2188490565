/*
 * Shows one quality option as a core image in that quality's fill color. Its button passes
 * Model.ItemId to the Model's Action and then selects the entry. The selected background starts
 * hidden and afterwards follows the base class's IsSelected in UpdateState.
 */
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
    public class CraftingEquipmentBlueprintQualityEntry : ListEntry<ItemAndActionParameters>
    {
        [SerializeField] protected ImageMoonshots CoreColor;
        [SerializeField] protected Button ActionButton;
        [SerializeField] protected ImageMoonshots SelectedBackground;


        protected override IPromise InitializeData()
        {
            ApplyParameters(Model);
            // Hidden after parameters are applied, so a fresh entry never starts highlighted until
            // UpdateState runs with a selection.
            SelectedBackground.Visible = false;
            return Promise.Resolved();
        }

        public override void ApplyParameters(ItemAndActionParameters parameters)
        {
            base.ApplyParameters(parameters);

            Model = parameters;

            // Model.ItemId is passed as the quality key to GetQualityColorConfig.
            ConsumableTierColors.TierColor craftingColorConfig = Systems.Get<CraftingSystem>().GetQualityColorConfig(Model.ItemId);
            CoreColor.color = craftingColorConfig.Fill.Value;
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            ActionButton.onClick.AddListener(OnClick);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // This clears every onClick handler on ActionButton, not only OnClick.
            ActionButton.onClick.RemoveAllListeners();
        }

        private void OnClick()
        {
            if (Model.Action != null)
            {
                Model.Action(Model.ItemId);
            }

            // Selection is raised even when Action is null, so an entry without an action can
            // still be selected.
            RaiseSelected();
        }
        
        protected override void UpdateState()
        {
            base.UpdateState();
            SelectedBackground.Visible = IsSelected;
        }
    }
}
