/*
 * Shows one blueprint material slot as an icon tinted by quality color, with one status marker,
 * and a button that hands the entry's parameters to a callback and selects the entry.
 * Initialization and later updates both go through ApplyParameters. A ChoosedMaterialQualityId of
 * -1 means no material is chosen, and DefaultQuality then colors the icon. When the base class
 * updates selection, UpdateState shows or hides SelectedBackground to match it.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
    public class CraftingEquipmentBlueprintMaterialEntry : ListEntry<CraftingEquipmentBlueprintMaterialEntryParameters>
    {
        [SerializeField] protected CraftingItemImage Image;

        [SerializeField] protected ImageMoonshots MaterialIsAvailable;

        [SerializeField] protected ImageMoonshots MaterialIsUnavailable;
        [SerializeField] protected ImageMoonshots MaterialIsRefreshed;

        [SerializeField] protected ImageMoonshots SelectedBackground;

        [SerializeField] protected Button Button;

        [SerializeField] protected List<GameObject> NonInteractableItems;

        protected override IPromise InitializeData()
        {
            // First display reuses ApplyParameters, so the initial look and any later update
            // follow the same path.
            ApplyParameters(Model);
            return Promise.Resolved();
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            Button.onClick.AddListener(OnMaterialClick);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            // RemoveAllListeners drops every onClick handler on this button, not only
            // OnMaterialClick.
            Button.onClick.RemoveAllListeners();
        }

        private void OnMaterialClick()
        {
            // With no OnClick callback, a click does nothing at all: the callback is not run and
            // the entry does not select itself.
            if (Model.OnClick != null)
            {
                Model.OnClick.Invoke(Model);
                // The callback runs before selection is raised, so it sees the clicked parameters
                // first.
                RaiseSelected();
            }
        }
        
        protected override void UpdateState()
        {
            base.UpdateState();
            
            SelectedBackground.Visible = IsSelected;
        }
        
        public override void ApplyParameters(CraftingEquipmentBlueprintMaterialEntryParameters parameters)
        {
            base.ApplyParameters(parameters);
            Model = parameters;
            var craftingSystem = Systems.Get<CraftingSystem>();
            // -1 is the "nothing chosen" value. For example, an id of 12 uses the Quality of
            // material 12, while -1 falls back to DefaultQuality.
            var materialQuality = Model.ChoosedMaterialQualityId == -1
                ? Model.DefaultQuality
                : craftingSystem.GetMaterialById(Model.ChoosedMaterialQualityId).Quality;
            var newParams = new CraftingItemImageParameters()
            {
                Icon = craftingSystem.GetMaterialIconByCharacteristicId(Model.MaterialCharacteristicId),
                Color = craftingSystem.GetQualityColorConfig(materialQuality)
            };
            Image.ApplyParameters(newParams);

            var isAvailable = Model.ChoosedMaterialQualityId != -1;
            // An active warning overrides availability: only MaterialIsRefreshed shows. Otherwise
            // exactly one of the available and unavailable markers is visible.
            MaterialIsAvailable.Visible = isAvailable && !Model.IsWarningActive;
            MaterialIsUnavailable.Visible = !isAvailable && !Model.IsWarningActive;
            MaterialIsRefreshed.Visible = Model.IsWarningActive;


            var isInteractable = Model.OnClick != null;

            // Every object in NonInteractableItems is set active when an OnClick callback exists
            // and inactive when it is null.
            for (var i = 0; i < NonInteractableItems.Count; i++)
            {
                NonInteractableItems[i].SetActive(isInteractable);
            }
        }
    }
}
