/*
 * Shows one player image from its parameters and, when pressed, sends a ProfileIconSelectedEvent
 * with that entry's icon id; the button listener follows the widget's listener lifecycle.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.PlayerProfile
{
    /// <summary>
    /// One player image in the icon select grid; pressing it picks that image for the screen.
    /// </summary>
    public class PlayerProfileIconSelectEntry : Widget<PlayerProfileIconSelectEntryParameters>
    {
        [SerializeField] protected ImageMoonshots Icon;
        [SerializeField] protected ButtonMoonshots ActionButton;

        protected override IPromise InitializeData()
        {
            AssetProvider.GetSpriteAndSet(Model.SpriteId, Icon);
            // The promise returned is already resolved and is not chained to the sprite load, so
            // initialization finishes without waiting for the image.
            return Promise.Resolved();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            ActionButton.onClick.AddListener(OnPressed);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            ActionButton.onClick.RemoveListener(OnPressed);
        }

        private void OnPressed()
        {
            EventsManager.SendEvent(new ProfileIconSelectedEvent(Model.IconId));
        }
    }
}
