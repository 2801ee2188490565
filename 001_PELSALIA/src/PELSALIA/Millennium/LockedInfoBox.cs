/*
 * Info box variant for locked content. After the base content finishes, it spawns a transparency
 * overlay and then a lock icon, in that order. All grouped texts get a custom text style,
 * mercenary bases show a fixed sprite, and pressing the icon does nothing.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
    public class LockedInfoBox : InfoBoxWidget {
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent LockIcon;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Transparency;

        [SerializeField]
        private Sprite _mercenaryBaseIcon;

        [SerializeField]
        private TextStyleConfig _customTextStyleConfig;

        protected override IPromise InitializeData() {
            // Promise.Sequence waits for each step, so the overlay spawns only after the base
            // content and the lock icon last.
            return Promise.Sequence(() => base.InitializeData(), () => SpawnContentInLayout(Transparency, Transparency.Parameters), () => SpawnContentInLayout(LockIcon, LockIcon.Parameters));
        }

        protected override LabelParameters GetTextParameters(InfoBoxGroup infoBoxGroup) {
            LabelParameters parameters = base.GetTextParameters(infoBoxGroup);
            parameters.TextStyle = _customTextStyleConfig;
            return parameters;
        }

        protected override void UpdateIconParameters() {
            if (Model.WorldMapObject != null && Model.WorldMapObject.MercenaryBaseData != null) {
                // The serialized sprite's name is used as the SpriteId; other objects fall back to
                // the player or tile icon.
                Icon.Parameters.SpriteId = _mercenaryBaseIcon.name;
            } else {
                base.UpdateIconParameters();
            }
        }

        /// <summary>
        /// Left empty so that pressing the icon never opens a player profile.
        /// </summary>
        protected override void OnIconButtonPressed() {
        }
    }
}
