/*
 * A list row showing an item icon, a status icon, the item name and the quantity. InitializeData
 * spawns the four slots one after another in the listed order. ApplyParameters refreshes the
 * already spawned widgets in place and hides the status icon when the model has no status sprite
 * id.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium{
    public class MtfShippingEntry : ListEntry<MtfShippingEntryParameters> {
        [SerializeField, SlotConstrain (typeof (ImageWidget))]
        private ImageSlotContent _itemIcon;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent _statusIcon;
        

        [SerializeField, SlotConstrain (typeof (LabelWidget))]
        private LabelSlotContent _itemName;

        [SerializeField, SlotConstrain (typeof (LabelWidget))]
        protected LabelSlotContent _quantity;

        /// <summary>
        /// Set on the status icon in ApplyParameters to blank it before UpdateData applies the
        /// current sprite id.
        /// </summary>
        public Sprite Transparent;

        protected override IPromise InitializeData () {

            _itemIcon.Parameters.SpriteId = Model.IconSpriteId;
            // A null StatusSpriteId keeps the slot's existing sprite id; an empty string is not
            // null and replaces it.
            _statusIcon.Parameters.SpriteId = Model.StatusSpriteId ?? _statusIcon.Parameters.SpriteId;
            _itemName.Parameters.Text = Model.ItemName;
            _quantity.Parameters.Text = Model.Quantity;

            // Each spawn starts only after the previous one resolves.
            return Promise.Sequence (
                () => SpawnContentInLayout (_itemIcon, _itemIcon.Parameters),
                () => SpawnContentInLayout (_statusIcon, _statusIcon.Parameters),
                () => SpawnContentInLayout (_itemName, _itemName.Parameters),
                () => SpawnContentInLayout (_quantity, _quantity.Parameters)
                );
        }

        public override void ApplyParameters (MtfShippingEntryParameters parameters) {
            _itemName.Parameters.Text = Model.ItemName;
            _quantity.Parameters.Text = Model.Quantity;
            
            _itemName.As<LabelWidget> ().ApplyParameters (_itemName.Parameters);
            _quantity.As<LabelWidget> ().ApplyParameters (_quantity.Parameters);

            _itemIcon.Parameters.SpriteId = Model.IconSpriteId;
            _itemIcon.As<ImageWidget> ().UpdateData (_itemIcon.Parameters);

            _statusIcon.As<ImageWidget>().SetSprite(Transparent);
            // Same null fallback as in InitializeData: a null model status keeps the previous id.
            _statusIcon.Parameters.SpriteId = Model.StatusSpriteId ?? _statusIcon.Parameters.SpriteId;
            _statusIcon.As<ImageWidget> ().UpdateData (_statusIcon.Parameters);

            // Null or empty hides the icon, so a null status can leave an old id set while the
            // icon stays hidden.
            if (string.IsNullOrEmpty (Model.StatusSpriteId))
            {
                _statusIcon.As<ImageWidget>().Visible = false;
            }
            else{
                _statusIcon.As<ImageWidget>().Visible = true;
            }
        }

    }
}
