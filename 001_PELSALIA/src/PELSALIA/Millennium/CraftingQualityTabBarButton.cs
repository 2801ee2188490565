/*
 * Tab bar button for one quality level that shows an amount, a recycle badge, and border and
 * background colors that switch with selection. A click runs the model's action with its ItemId
 * and then raises selection. ApplyParameters swaps the model and repaints through UpdateState.
 */
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class CraftingQualityTabBarButton : ListEntry<CraftingQualityTabBarButtonParameters>
    {
        [SerializeField] protected ImageMoonshots Background;
        [SerializeField] protected ImageMoonshots Border;
        [SerializeField] protected ImageMoonshots QualityBackground;
        [SerializeField] protected ImageMoonshots RecycleBadge;

        [SerializeField] protected StyledTextMeshProUgui Text;
        [SerializeField] protected Button Button;
        
        [SerializeField] private Sprite _borderSprite;
        [SerializeField] private Sprite _borderSpriteActive;

        [SerializeField] private ColorReference _borderColor;
        [SerializeField] private ColorReference _borderColorActive;

        [SerializeField] private ColorReference _backgroundColor;
        [SerializeField] private ColorReference _backgroundColorActive;

        protected override IPromise InitializeData()
        {
            ApplyParameters(Model);
            return Promise.Resolved();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            Button.onClick.AddListener(OnButtonClick);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Removes every click listener on the button, not only OnButtonClick.
            Button.onClick.RemoveAllListeners();
        }
        
        private void OnButtonClick()
        {
            if (Model.Action != null)
            {
                Model.Action.Invoke(Model.ItemId);
            }
            
            // Selection is raised even when Action is null.
            RaiseSelected();
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            ApplyParameters(Model);
            UpdateState();
        }

        /// <summary>
        /// Stores the parameters without calling the base implementation, then repaints;
        /// InitializeData and OnInitialized both go through here.
        /// </summary>
        public override void ApplyParameters(CraftingQualityTabBarButtonParameters parameters)
        {
            Model = parameters;
            UpdateState();
        }

        protected override void UpdateState()
        {
            base.UpdateState();

            Border.sprite = IsSelected ? _borderSpriteActive : _borderSprite;
            Border.ColorReference = IsSelected ? _borderColorActive : _borderColor;
            Background.ColorReference = IsSelected ? _backgroundColorActive : _backgroundColor;
            // Model.Color must be set, since its Fill is read on every state update.
            QualityBackground.ColorReference = Model.Color.Fill;

            // Zero or negative amounts show a dash: 0 gives "-", while 1500 goes through
            // ToQuantityString.
            Text.Text = Model.AmountToShow > 0 ? Model.AmountToShow.ToQuantityString() : "-";
            RecycleBadge.Visible = Model.IsRecyclingActive;
        }
    }
}
