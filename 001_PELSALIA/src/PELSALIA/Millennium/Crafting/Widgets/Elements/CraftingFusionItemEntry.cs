/*
 * Shows one material row in a fusion list: name, fusion value per item, owned amount, icon, a
 * usage slider, a background tinted when the item is used, and a trash icon for deprecated items.
 * RefreshParameters copies the Model into the slot parameters. InitializeData spawns each slot
 * from them, and ApplyParameters pushes them into the already spawned widgets. Slider moves write
 * UsedAmount back to the Model and report it through OnItemUseChanged. Each
 * CraftingFusionListUpdatedEvent caps the slider at the items still useful for the remaining cost.
 */
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
    public class CraftingFusionItemEntry : ListEntry<CraftingFusionItemEntryParameters>
    {
        [SerializeField][SlotConstrain(typeof(LabelWidget))] private LabelSlotContent Name;
        [SerializeField][SlotConstrain(typeof(LabelWidget))] private LabelSlotContent FusionValue;
        [SerializeField][SlotConstrain(typeof(LabelWidget))] private LabelSlotContent OwnAmount;
        [SerializeField][SlotConstrain(typeof(CraftingItemImage))] private SlotContent MaterialIcon;
        [SerializeField][SlotConstrain(typeof(SliderWithInputField))] private SliderSlotContent Usage;
        [SerializeField][SlotConstrain(typeof(ImageWidget))] private ImageSlotContent Background;
        [SerializeField][SlotConstrain(typeof(ImageWidget))] private ImageSlotContent TrashIcon;

        [SerializeField] private LocalizationKey _craftingValueLocKey;
        [SerializeField] private ColorReference _usedBackgroundColor;
        [SerializeField] private ColorReference _defaultBackgroundColor;
        [SerializeField] private LocalizationKey _craftingMaterialFusionValueLocKey;
        [SerializeField] private LocalizationKey _valueQuantityMultiplyLocKey;
        
        /// <summary>
        /// Built by RefreshParameters. It is used for spawning the icon and for reapplying it
        /// later.
        /// </summary>
        CraftingItemImageParameters _imageParameters;

        protected override IPromise InitializeData()
        {
            // This must run before spawning, so each slot is created with this Model's texts,
            // range, color and slider callback.
            RefreshParameters();

            return Promise.All
                   (
                    base.InitializeData(),
                    SpawnContentInLayout(Name, Name.Parameters),
                    SpawnContentInLayout(FusionValue, FusionValue.Parameters),
                    SpawnContentInLayout(OwnAmount, OwnAmount.Parameters),
                    SpawnContentInLayout(MaterialIcon, _imageParameters),
                    SpawnContentInLayout(Usage, Usage.Parameters),
                    SpawnContentInLayout(Background, Background.Parameters),
                    SpawnContentInLayout(TrashIcon, TrashIcon.Parameters));
        }
        
        public override void OnInitialized()
        {
            base.OnInitialized();

            // Set after initialization has finished, once the slot content exists.
            TrashIcon.As<Widget>().Visible = Model.IsDeprecated;
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<CraftingFusionListUpdatedEvent>(OnCraftignFusionListChanged);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // RemoveAll drops every listener registered through this.Listeners(), not only the
            // fusion event.
            this.Listeners().RemoveAll();
        }
        
        private void OnCraftignFusionListChanged(CraftingFusionListUpdatedEvent eventData)
        {
            // A negative remainder means the cost is already exceeded. The maximum is then frozen
            // at the current usage, so the slider can only go down.
            var remainingProgressValue = eventData.FusionCost - eventData.CurrentProgressValue;
            var sliderWithInputField = Usage.As<SliderWithInputField>();
            if (remainingProgressValue < 0.0)
            {
                sliderWithInputField.MaximumValue = Model.UsedAmount;
                return;
            }
            
            // Example: remaining 25 and fusion value 10 give 2 items, worth 20. Since 20 < 25, one
            // more is added, making 3. Adding a UsedAmount of 1 gives 4. Owning 3 caps it at 3. A
            // remainder of exactly 0 adds no items beyond the current usage.
            int possibleItemUse = (int)(remainingProgressValue / Model.FusionValue);
            double givenFusionValue = Model.FusionValue * possibleItemUse;
            possibleItemUse += givenFusionValue >= remainingProgressValue ? 0 : 1;
            possibleItemUse += (int)Model.UsedAmount;
            possibleItemUse = Mathf.Min(possibleItemUse, (int)Model.OwnAmount);
            sliderWithInputField.MaximumValue = possibleItemUse;

        }

        private void OnSliderInputChanged(float newValue)
        {
            // The slider's float is truncated toward zero into a whole item count.
            var usedAmount = (long) newValue;
            Model.UsedAmount = usedAmount;
            // The tint is recomputed from the new usage and applied straight to the spawned image.
            Background.Parameters.Color = Model.UsedAmount > 0 ? _usedBackgroundColor : _defaultBackgroundColor;
            Background.As<ImageWidget>().SetColor(Background.Parameters.Color);

            if (Model.OnItemUseChanged != null)
            {
                Model.OnItemUseChanged(Model.ItemId, usedAmount);
            }
        }

        public override void ApplyParameters(CraftingFusionItemEntryParameters parameters)
        {
            base.ApplyParameters(parameters);
            Model = parameters;

            RefreshParameters();
            Name.As<LabelWidget>().SetText(Name.Parameters.Text);
            FusionValue.As<LabelWidget>().SetText(FusionValue.Parameters.Text);
            OwnAmount.As<LabelWidget>().SetText(OwnAmount.Parameters.Text);
            Background.As<ImageWidget>().SetColor(Background.Parameters.Color);
            Usage.As<SliderWithInputField>().MaximumValue = Usage.Parameters.MaxValue;
            Usage.As<SliderWithInputField>().CurrentValue = Usage.Parameters.CurrentValue;
            MaterialIcon.As<CraftingItemImage>().ApplyParameters(_imageParameters);
            TrashIcon.As<Widget>().Visible = Model.IsDeprecated;
        }

        /// <summary>
        /// Fills the slot parameters from the Model. The slider range starts at 0 to OwnAmount, and
        /// the event handler later narrows the maximum.
        /// </summary>
        private void RefreshParameters()
        {
            Name.Parameters.Text = Model.Name;
            FusionValue.Parameters.Text = Systems
                                          .Get<LocalizationSystem>()
                                          .Text(_craftingMaterialFusionValueLocKey.Key, Model.FusionValue);
            OwnAmount.Parameters.Text = Systems
                                        .Get<LocalizationSystem>()
                                        .Text(_valueQuantityMultiplyLocKey.Key, Model.OwnAmount);
            // The slider reports changes back through OnSliderInputChanged, which updates the
            // Model and the background.
            Usage.Parameters.ValueChangedAction = OnSliderInputChanged;
            Usage.Parameters.MinValue = 0;
            Usage.Parameters.MaxValue = Model.OwnAmount;
            Usage.Parameters.CurrentValue = Model.UsedAmount;
            Background.Parameters.Color = Model.UsedAmount > 0 ? _usedBackgroundColor : _defaultBackgroundColor;
            _imageParameters = new CraftingItemImageParameters
            {
                Color = Model.Color,
                Icon = Model.Icon,
                IsInteractable = false
            };
        }
    }
}
