/*
 * Base for crafting material list entries, where ItemId -1 marks an empty slot. For a real item,
 * ApplyParameters fills the name, the icon image and the formatted owned amount. The deprecated
 * icon and TextAdjust apply in every case. A click calls the Model's Action with the item id and,
 * for a real item, raises selection. UpdateState then shows the selected background.
 */
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
    public abstract class CraftingItemBaseEntry<T> : ListEntry<T> where 
        T : CraftingItemEntryParameters, new()
    {
        [SerializeField] protected StyledTextMeshProUgui TopText;
        [SerializeField] protected CraftingItemImage Image;
        [SerializeField] protected Button ActionButton;
        [SerializeField] protected StyledTextMeshProUgui Name;
        [SerializeField] protected Image SelectedBackground;
        [SerializeField] protected ImageMoonshots DeprecatedIcon;
        [SerializeField] protected LocalizationKey _valueQuantityFormatLocKey;

        protected override IPromise InitializeData()
        {
            ApplyParameters(Model);
            return Promise.Resolved();
        }

        public override void ApplyParameters(T parameters)
        {
            base.ApplyParameters(parameters);
            Model = parameters;

            // For an empty slot the name, image and amount are not touched. TextAdjust below hides
            // the two texts.
            if (Model.ItemId != -1)
            {
                Name.Text = Model.Name;
                var craftingItemImageParameters = new CraftingItemImageParameters
                {
                    Icon = Model.Icon,
                    Color = Model.Color
                };

                Image.ApplyParameters(craftingItemImageParameters);
                // The owned amount is formatted with the quantity format key by the localization
                // system.
                TopText.Text = Systems.Get<MillenniumLocalizationSystem>().FormattedNumber(Model.OwnAmount, _valueQuantityFormatLocKey.Key);
            }
            DeprecatedIcon.Visible = Model.IsDeprecated;
            TextAdjust();
        }

        /// <summary>
        /// The name and the amount show only for a real item, so an empty slot shows neither.
        /// </summary>
        protected void TextAdjust()
        {
            Name.Active = Model.ItemId != -1;
            TopText.Active = Model.ItemId != -1;
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            ActionButton.onClick.AddListener(ItemClicked);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            ActionButton.onClick.RemoveListener(ItemClicked);
            // RemoveAll clears every listener registered through this.Listeners() on this entry.
            this.Listeners().RemoveAll();
        }

        void ItemClicked()
        {
            // Action receives -1 for an empty slot. Only a real item goes on to become selected.
            if (Model.Action != null)
            {
                Model.Action(Model.ItemId);
            }

            if (Model.ItemId != -1)
            {
                RaiseSelected();
            }
        }

        protected override void UpdateState()
        {
            base.UpdateState();
            // The background follows IsSelected each time the base state is updated.
            SelectedBackground.gameObject.SetActive(IsSelected);
        }
    }
}
