/*
 * Shows one production row: a resource icon, a context icon, a background, a header and a value
 * label. All are filled from the ProductionEntryParameters model and spawned together. UpdateValue
 * later replaces only the value text.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.GameResources.Widgets.Production
{
    public class ProductionEntry : Widget<ProductionEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent ResourceIcon;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent ContextIcon;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Background;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Header;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Value;

        protected override IPromise InitializeData()
        {
            ResourceIcon.Parameters.SpriteId = Model.ResourceIconId;

            // ContextIcon holds a Sprite reference rather than an id, so it is set through Sprite,
            // not SpriteId.
            ContextIcon.Parameters.Sprite = Model.ContextIcon;

            // Use LocId if available, use title if otherwise
            if (Model.Title != null) Header.Parameters.LocId = Model.Title;
            else Header.Parameters.Text = Model.TitleText;

            Value.Parameters.Text = Model.Value;

            // The returned promise settles once all five slots have spawned.
            return Promise.All(
                SpawnContentInLayout(ResourceIcon, ResourceIcon.Parameters),
                SpawnContentInLayout(ContextIcon, ContextIcon.Parameters),
                SpawnContentInLayout(Header, Header.Parameters),
                SpawnContentInLayout(Value, Value.Parameters),
                SpawnContentInLayout(Background, Background.Parameters)
                );
        }

        /// <summary>
        /// Writes the model as well, so the stored Value matches the label. Requires the Value slot
        /// to be already spawned as a LabelWidget.
        /// </summary>
        public void UpdateValue(string quantityValue)
        {
            Model.Value = quantityValue;
            Value.As<LabelWidget>().SetText(Model.Value);
        }
    }
}
