/*
 * Screen with tabs that shows a player's profile header and a bar of manage and mail buttons. On
 * init, the header spawns with placeholder values and a loading icon, and the boost tab starts
 * hidden. Each Activate hides the bar, resolves which player to show and sends a profile query.
 * When the reply arrives, the boost tab is shown only for the local player, and the header is
 * refilled from the data. Dispose makes the bar visible again.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.PlayerProfile
{
    public class PlayerProfileScreen : ScreenWithTabs<PlayerProfileScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(PlayerProfileHeader))]
        protected SlotContent Header;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent ManageButton;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent MailButton;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent BarImage;

        /// <summary>
        /// Hidden in OnInitialized and shown only when the received profile belongs to the local
        /// account.
        /// </summary>
        [SerializeField]
        private Widget _boostTab;

        PlayerProfileSystem _profileSystem;

        public override string Title => ScreenTitle;

        /// <summary>
        /// Header parameters are built here rather than taken from the model, so the header shows
        /// placeholders until the query returns.
        /// </summary>
        protected override IPromise InitializeData()
        {
            _profileSystem = Systems.Get<PlayerProfileSystem>();
            var initParams = CreateInitParams();

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Header, initParams),
                SpawnContentInLayout(BarImage, BarImage.Parameters),
                SpawnContentInLayout(ManageButton, ManageButton.Parameters),
                SpawnContentInLayout(MailButton, MailButton.Parameters)
            );
        }

        protected override void AddListeners()
        {
            this.Listeners().Add<PlayerProfileQueryReceivedEvent>(OnProfileParamsReceived);
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        /// <summary>
        /// A new request is sent on every activation, not only the first.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            SendProfileDataRequest();
        }

        /// <summary>
        /// Restores the bar that each request and each reply hide.
        /// </summary>
        public override void Dispose()
        {
            SetOtherProfileBarVisibility(true);
            base.Dispose();
        }

        public override void OnInitialized() {
            base.OnInitialized();
            SetTabVisibility(_boostTab, false);
        }

        /// <summary>
        /// Manage, mail and bar image are always switched together.
        /// </summary>
        private void SetOtherProfileBarVisibility(bool visValue)
        {
            ManageButton.contentInstance.gameObject.SetActive(visValue);
            MailButton.contentInstance.gameObject.SetActive(visValue);
            BarImage.contentInstance.gameObject.SetActive(visValue);
        }

        private void SendProfileDataRequest()
        {
            SetOtherProfileBarVisibility(false);
            // A PlayerId of 0 or below means the local player. The id is written back into the
            // model, so later activations query the same player.
            if (Model.PlayerId <= 0)
            {
                Model.PlayerId = Systems.Get<AccountSystem>().PlayerId;
            }
            EventsManager.SendEvent(new PlayerProfileQueryRequestEvent(Model.PlayerId));
        }

        private PlayerProfileHeaderParameters CreateInitParams()
        {
            var parameters = new PlayerProfileHeaderParameters()
            {
                //This is so that the profile cannot be changed
                IsMyProfile = false,
                IsSameAllianceMember = false,
                AllianceNameText = string.Empty,
                AllianceSpriteId = string.Empty,
                AllianceId = 0,
                KillsValue = 0,
                LoyaltyValue = 0,
                PlayerId = 0
            };
            parameters.LoyaltyValue = 0;
            parameters.MightValue = 0;
            parameters.PlayerNameText = string.Empty;
            // The loading icon's object name serves as the sprite id until the real visual
            // arrives.
            parameters.PlayerVisualSpriteId = _profileSystem.SystemHelper.PlayerProfileLoadingIcon.name;
            parameters.PlayerStatusText = string.Empty;

            return parameters;
        }

        private void OnProfileParamsReceived(PlayerProfileQueryReceivedEvent eventData)
        {
            var data = eventData.Data;

            var sameCommander = data.PlayerId == Systems.Get<AccountSystem>().PlayerId;
            SetTabVisibility(_boostTab, sameCommander);

            SetOtherProfileBarVisibility(false);

            // An AllianceId of 0 or below gives an empty sprite and the localized no-alliance text
            // in place of the alliance's name.
            var allianceIconSprite = data.AllianceId > 0 ? Systems.Get<ElroRia.Millenium.Alliance.AllianceSystem>().GetSymbolSpriteById(data.AllianceVisualId) : string.Empty;
            var allianceNameText = data.AllianceId > 0 ? data.AllianceName : Systems.Get<LocalizationSystem>().Text(_profileSystem.SystemHelper.NoAllianceTextKey);
            var visualSpriteName = _profileSystem.GetSpriteIdByIconId(data.VisualWodId);
            var currentAllianceId = Systems.Get<ElroRia.Millenium.Alliance.AllianceSystem>().AllianceId;
           
            var jsonValue = new PlayerProfileHeaderParameters
            {
                PlayerProfileData = data,
                PlayerId = data.PlayerId,
                IsMyProfile = sameCommander,
                IsSameAllianceMember = currentAllianceId != 0 && currentAllianceId == data.AllianceId,
                AllianceNameText = allianceNameText,
                AllianceSpriteId = allianceIconSprite,
                AllianceId = data.AllianceId,
                KillsValue = data.Kills,
                LoyaltyValue = data.Loyalty,
                MightValue = data.Might,
                PlayerNameText = data.Name,
                PlayerVisualSpriteId = visualSpriteName,
                PlayerStatusText = data.Status,
                HeroVisualId = data.HeroVisualId,
                HeroName = data.HeroName,
                HeroLevel = data.HeroLevel,
                BaseCoordinates = data.BaseCoordiantes
            };

            Header.As<PlayerProfileHeader>().UpdateData(jsonValue);

        }
    }
}
