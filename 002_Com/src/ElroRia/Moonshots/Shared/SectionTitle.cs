/*
 * A section header that fills a label and an optional icon from its parameters. InitializeData
 * copies the text, the localization key and the sprite id into the slot parameters, then spawns
 * the label and the icon together. The icon comes from SpriteId when that is non-empty, otherwise
 * from a Sprite object, and is skipped when neither is set. Setting Text writes straight into the
 * spawned label.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared {
    public class SectionTitle : SectionTitleBase<SectionTitleParameters> { }

    public class SectionTitleBase<T> : Widget<T> where T : SectionTitleParameters, new() {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Icon;

        public string Text { set { Title.As<LabelWidget>().SetText(value); } }

        protected override IPromise InitializeData() {
            Title.Parameters.Text = Model.Text;
            Title.Parameters.LocId = Model.LocKey;
            Icon.Parameters.SpriteId = Model.SpriteId;
            return Promise.All(SpawnContentInLayout(Title, Title.Parameters), SpawnSprite());
        }

        private IPromise SpawnSprite() {
            if (!string.IsNullOrEmpty(Model.SpriteId)) {
                Icon.Parameters.SpriteId = Model.SpriteId;
                return SpawnContentInLayout(Icon, Icon.Parameters);
            }

            if (Model.Sprite != null) {
                Icon.Parameters.Sprite = Model.Sprite;
                return SpawnContentInLayout(Icon, Icon.Parameters);
            }

            return Promise.Resolved();
        }
    }
}
