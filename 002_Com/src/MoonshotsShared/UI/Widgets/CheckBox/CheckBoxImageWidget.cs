/*
 * A checkbox that also spawns an image slot. A model Sprite takes precedence over the sprite id,
 * and the base content and image spawn together under Promise.All.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace MoonshotsShared.UI.Widgets.CheckBox
{
    public class CheckBoxImageWidget : SimpleCheckBoxWidget
    {
        // Slots
        [SlotConstrain(typeof(ImageWidget))]
        [SerializeField]
        protected ImageSlotContent Image;

        protected override IPromise InitializeData()
        {
            // Only one of SpriteId or Sprite is written, and the other keeps whatever the slot
            // parameters already held.
            if (Model.Icon == null)
                Image.Parameters.SpriteId = Model.SpriteId;
            else
                Image.Parameters.Sprite = Model.Icon;

            return Promise.All
            (
                base.InitializeData(),
                SpawnContentInLayout(Image, Image.Parameters)
            );
        }
    }
}
