/*
 * Base class for an expandable list entry. A header button opens or closes a nested entry list, an
 * arrow image shows the state, and an optional action button and two labels sit alongside. The
 * open state is stored in Model.ShowAccordionContent: each toggle flips it, has the subclass
 * rebuild the nested entries through UpdateListEntriesParameters, swaps the arrow sprite and
 * pushes the new parameters to the nested list. Parameters are always prepared before the child
 * widgets are spawned or updated, and OnInitialized then applies the sprite, the completion hook
 * and the list spacing.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public abstract class ListEntryAccordion<T> : ListEntry<T> where T : IListEntryAccordionParameters, new()
    {
        /// <summary>
        /// Sprite names: the expand sprite shows while the entry is closed, and the collapse sprite
        /// while it is open.
        /// </summary>
        [SerializeField]
        private string _expandImageName = "down";
        [SerializeField]
        private string _collapseImageName = "up";
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        public ImageSlotContent ExpandImage;
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent UpperText;
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent LowerText;
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent Button;
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent ActionButton;
        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent EntryList;
        [SerializeField]
        protected LocalizationKey UpperTextKey;
        [SerializeField]
        protected LocalizationKey LowerTextKey;
        [SerializeField]
        private int _accordionListSpacing = 10;

        protected ListEntryAccordion() {}

        protected override IPromise InitializeData()
        {
            ActionButton.Parameters.LocId = Model.ButtonLocalizationKey;
            ActionButton.Parameters.Action = OnActionButton;
            Button.Parameters.Action = OnEntryClick;
            
            // Runs before spawning so the nested list and the other children start from the
            // parameters the subclass has prepared.
            UpdateComponentsParameters();

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(ExpandImage, ExpandImage.Parameters),
                SpawnContentInLayout(UpperText, UpperText.Parameters),
                SpawnLowerText(),
                SpawnContentInLayout(EntryList, EntryList.Parameters),
                SpawnContentInLayout(Button, Button.Parameters),
                SpawnContentInLayout(ActionButton, ActionButton.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            UpdateExpandImage();
            UpdateOnComplete();

            // The serialized spacing is applied here, once the nested list has been spawned.
            EntryList.As<EntryList>().SetSpacing(_accordionListSpacing);
        }

        private IPromise SpawnLowerText()
        {
            // The lower label is spawned only when it has a localization key; otherwise it has no
            // instance and UpdateComponentsData skips it.
            return LowerText.Parameters.LocId != null
                ? SpawnContentInLayout(LowerText, LowerText.Parameters)
                : Promise.Resolved();
        }

        protected override IPromise OnDataChanged()
        {
            UpdateComponentsParameters();
            UpdateComponentsData();
            
            UpdateExpandImage();
            return base.OnDataChanged();
        }

        private void UpdateExpandImage()
        {
            // With the default names, an open entry shows "up" and a closed one shows "down".
            ExpandImage.As<ImageWidget>().SetSprite(Model.ShowAccordionContent ? _collapseImageName : _expandImageName);
        }
        
        void ToggleAccordionContent()
        {
            // The flag is flipped first so that UpdateListEntriesParameters builds the entries for
            // the new state.
            Model.ShowAccordionContent = !Model.ShowAccordionContent;
            UpdateListEntriesParameters();
            UpdateExpandImage();
            EntryList.As<EntryList>().UpdateData(EntryList.Parameters);
        }
        
        /// <summary>
        /// Must fill EntryList.Parameters for the current ShowAccordionContent; it is called on
        /// setup, on each data change and on each toggle.
        /// </summary>
        public abstract void UpdateListEntriesParameters();

        protected virtual void UpdateComponentsParameters()
        {
            UpdateListEntriesParameters();
        }
        
        protected virtual void UpdateComponentsData()
        {
            UpperText.As<LabelWidget>().UpdateData(UpperText.Parameters);
            ExpandImage.As<ImageWidget>().UpdateData(ExpandImage.Parameters);
            ActionButton.As<DefaultButtonWidget>().UpdateData(ActionButton.Parameters);
            EntryList.As<EntryList>().UpdateData(EntryList.Parameters);
            
            var lowerTextWidget = LowerText.As<LabelWidget>();

            // A null result means the lower label was never spawned because it had no localization
            // key.
            if (lowerTextWidget != null)
            {
                lowerTextWidget.UpdateData(LowerText.Parameters);
            }
        }

        protected virtual void UpdateOnComplete()
        {
        }

        /// <summary>
        /// By default a header click only toggles the content; overrides can add to this or replace
        /// it.
        /// </summary>
        protected virtual void OnEntryClick()
        {
            ToggleAccordionContent();
        }

        protected virtual void OnActionButton()
        {
        }
    }
}
