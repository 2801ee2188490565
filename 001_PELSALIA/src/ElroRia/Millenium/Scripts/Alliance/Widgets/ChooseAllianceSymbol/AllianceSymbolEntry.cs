/*
 * A clickable tile for one alliance symbol. It loads the symbol's sprite from AllianceSystem and
 * tints the first Image it finds with the model's normal color. When the entry is selectable, a
 * click raises the Selected event with this entry. OnSelectedChanged then switches the tint and,
 * on selection, passes the symbol id to the model's callback.
 */
using ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol {
    public class AllianceSymbolEntry : Widget<AllianceSymbolEntryParameters>, IListEntry {
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Image;

        private Image BackgroundImage;

        public event System.Action<IListEntry> Selected;

        protected override IPromise InitializeData() {
            Image.Parameters.SpriteId = Systems.Get<ElroRia.Millenium.Alliance.AllianceSystem>().GetSymbolSpriteById(Model.SymbolId);
            // GetComponentInChildren also searches this object itself, so the first Image found is
            // the one that gets tinted.
            BackgroundImage = GetComponentInChildren<Image>();
            BackgroundImage.color = Model.NormalColor.Value;
            if (Model.Selectable) {
                // Non-selectable entries get no click listener, so they can never raise Selected.
                GetComponentInChildren<Button>().onClick.AddListener(OnClicked);
            }
            return Promise.All(
                SpawnContentInLayout(Image, Image.Parameters)
            );
        }

        /// <summary>
        /// Reports this entry to any Selected subscribers.
        /// </summary>
        private void OnClicked() {
            if (Selected != null) {
                Selected(this);
            }
        }

        /// <summary>
        /// Only a change to selected calls Model.OnSelected. Losing the selection just restores the
        /// normal tint.
        /// </summary>
        public void OnSelectedChanged(bool state) {
            if (state) {
                BackgroundImage.color = Model.SelectedColor.Value; 
                if (Model.OnSelected != null) {
                    Model.OnSelected(Model.SymbolId);
                }
            } else {
                BackgroundImage.color = Model.NormalColor.Value;
            }
        }

        public void OnIndexChanged(int index) {
        }
    }
}
