/*
 * Shows the sender's avatar in a chat row: a background colored by whether the message is the
 * player's own, an avatar sprite looked up from the message's icon id, and a button that opens the
 * sender's profile. When the data changes, the background is recolored and the sprite swapped in
 * place rather than spawned again.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Chat.Widgets
{
    public class ChatEntryAvatar : Widget<ChatTextBodyParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent Background;
        [SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent Vip;
        [SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent Avatar;
        [SerializeField, SlotConstrain(typeof(ExpandingButton))] protected ExpandingButtonSlotContent AvatarButton;
        
        [SerializeField] private ColorReference _ownBackgroundColor;
        [SerializeField] private ColorReference _otherBackgroundColor;

        private ImageWidget _backgroundImage;
        private ImageWidget _avatarImage;
        
        protected override IPromise InitializeData()
        {
            // The parameters are filled before spawning, so the widgets start with the right
            // color, sprite and click action.
            Background.Parameters.Color = Model.IsOwnMessage ? _ownBackgroundColor : _otherBackgroundColor;

            var playerProfileSystem = Systems.Get<PlayerProfileSystem>();
            Avatar.Parameters.SpriteId = playerProfileSystem.GetSpriteIdByIconId(Model.VisualWodId);
            AvatarButton.Parameters.Action = OnAvatarIconClicked;
            // The background and avatar spawn together, and the button spawns only after both have
            // finished.
            return Promise.All(SpawnContentInLayout(Background, Background.Parameters),
                SpawnContentInLayout(Avatar, Avatar.Parameters))
                .Then(() => SpawnContentInLayout(AvatarButton, AvatarButton.Parameters)); 
        }

        public override void OnInitialized()
        {
            _backgroundImage = Background.As<ImageWidget>();
            _avatarImage = Avatar.As<ImageWidget>();
            base.OnInitialized();
        }

        protected override IPromise OnDataChanged()
        {
            // The cached widgets are null until OnInitialized runs, so changes made before then
            // are skipped.
            if (_backgroundImage != null)
            {
               _backgroundImage.SetColor(Model.IsOwnMessage ? _ownBackgroundColor : _otherBackgroundColor);   
            }
            
            if (_avatarImage != null)
            {
                var playerProfileSystem = Systems.Get<PlayerProfileSystem>();
                string spriteId = playerProfileSystem.GetSpriteIdByIconId(Model.VisualWodId);
                // The sprite is set only when the id looked up differs from the one in the avatar
                // parameters.
                if (Avatar.Parameters.SpriteId != spriteId)
                    _avatarImage.SetSprite(spriteId);
            }
            
            return base.OnDataChanged();
        }

        private void OnAvatarIconClicked()
        {
            // Only positive player ids open a profile; a zero or negative id does nothing.
            if (Model.PlayerId > 0)
            {
                var playerProfileSystem = Systems.Get<PlayerProfileSystem>();
                playerProfileSystem.OpenPlayerProfileScreen(Model.PlayerId);
            }
        }
    }
}
