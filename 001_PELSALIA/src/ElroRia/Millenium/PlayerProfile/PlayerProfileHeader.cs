/*
 * Shows a player's profile header with portrait, alliance icon, name, status and might, kills and
 * loyalty figures, plus buttons to edit your own profile, view an alliance or hero, or mail
 * another player. InitializeData fills each slot's parameters from the model and spawns every slot
 * together. After that, OnInitialized, OnDataChanged and the event handlers write model values
 * straight into the spawned widgets. The name, icon and status handlers first copy the new value
 * into the model, then refresh everything. Alliance-related events only recompute which buttons
 * show and what the alliance button says.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Millenium.PlayerName.Events;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

#pragma warning disable 0649, 0414, 0169

namespace ElroRia.Millenium.PlayerProfile
{
    /// <summary>
    /// Display values for the header. InitializeData copies them into slot parameters, and
    /// SetDataToModel copies them into the spawned widgets.
    /// </summary>
    [System.Serializable]
    public class PlayerProfileHeaderParameters : WidgetParameters
    {
        /// <summary>
        /// Passed whole to the other-player hero screen, and its Name becomes the mail recipient.
        /// </summary>
        public PlayerProfileData PlayerProfileData;
        public long PlayerId;
        public string PlayerVisualSpriteId;
        /// <summary>
        /// A null or empty id means no alliance: the icon and its parent object are hidden.
        /// </summary>
        public string AllianceSpriteId;
        /// <summary>
        /// A value above zero counts as having an alliance. Zero or below, together with a
        /// recruitable player, turns the alliance button into an invite.
        /// </summary>
        public long AllianceId;
        public string PlayerNameText;
        public string PlayerStatusText;
        public string AllianceNameText;
        public double MightValue;
        public double KillsValue;
        public double LoyaltyValue;
        /// <summary>
        /// Picks the title key and shows the change buttons. It also hides the mail button and
        /// changes what the hero and alliance buttons open.
        /// </summary>
        public bool IsMyProfile;
        public bool IsSameAllianceMember;
        public int HeroVisualId;
        public string HeroName;
        public int HeroLevel;
        public WorldMapCoordinates BaseCoordinates;
    }

    public class PlayerProfileHeader : Widget<PlayerProfileHeaderParameters>
    {
        /// <summary>
        /// Every slot below is spawned in InitializeData. The later As&lt;...&gt;() calls read the
        /// spawned instance, so they only work after spawning finishes.
        /// </summary>
        [Header("Info Button"), SerializeField, SlotConstrain(typeof(InformationButton))]
        protected InformationButtonSlotContent InfoButton;
        
        [Header("Images"), SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent PlayerVisualImage;
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent AllianceIconImage;

        [Header("Labels"), SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent ProfileTitleLabel;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent PlayerNameLabel;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AllianceNameLabel;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent PlayerStatusLabel;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent MightTitleLabel;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent KillsTitleLabel;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent LoyaltyTitleLabel;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent MightValueLabel;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent KillsValueLabel;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent LoyaltyValueLabel;

        [Header("Action Buttons"), SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent ViewAllianceButton;
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent ViewHeroButton;
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent SendMail;

        [Header("Change Buttons"), SerializeField, SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent ChangePlayerNameButton;
        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent ChangePlayerVisualButton;
        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent ChangeStatusButton;
        /// <summary>
        /// Shown only on your own profile, alongside the three change buttons.
        /// </summary>
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent EditPlayerVisualImage;

        /// <summary>
        /// The title shows this key when IsMyProfile is true and OtherProfileTitleKey otherwise.
        /// </summary>
        [SerializeField] protected LocalizationKey YourProfileTitleKey;
        [SerializeField] protected LocalizationKey OtherProfileTitleKey;
        /// <summary>
        /// Texts for the alliance button: invite when the player has no alliance but can be
        /// recruited, view when AllianceId is above zero.
        /// </summary>
        [SerializeField] protected LocalizationKey _inviteKey;
        [SerializeField] protected LocalizationKey _viewAllianceKey;

        /// <summary>
        /// Only the AssetName of these references is used, to open the own-hero screen with tabs
        /// and the mail compose screen.
        /// </summary>
        [SerializeField] protected AssetReference _HeroScreenAssetReference;
        [SerializeField] protected AssetReference _MailComposeScreen;

        /// <summary>
        /// Recomputed from the recruitment handler on every SetElementVisibility call. It selects
        /// the invite branch of the alliance button.
        /// </summary>
        private bool _canBeRecruited = false;

        /// <summary>
        /// Sets parameters only, with no widget calls, because the widgets don't exist until the
        /// spawn promises resolve.
        /// </summary>
        protected override IPromise InitializeData()
        {
            LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
            LocalizationKey localizationKey = Model.IsMyProfile ? YourProfileTitleKey : OtherProfileTitleKey;

            this.ProfileTitleLabel.Parameters.LocId = localizationKey;

            this.PlayerVisualImage.Parameters.SpriteId = Model.PlayerVisualSpriteId;
            // An empty alliance sprite is replaced by "Unknown" so the image slot still gets an
            // id. SetElementVisibility hides the icon in that case anyway.
            this.AllianceIconImage.Parameters.SpriteId = string.IsNullOrEmpty(Model.AllianceSpriteId) ? "Unknown" : Model.AllianceSpriteId;

            this.PlayerNameLabel.Parameters.Text = Model.PlayerNameText;
            this.AllianceNameLabel.Parameters.Text = Model.AllianceNameText;
            this.PlayerStatusLabel.Parameters.Text = Model.PlayerStatusText;

            // The stats are doubles formatted through the localization system rather than by
            // ToString.
            this.MightValueLabel.Parameters.Text = localizationSystem.Number(Model.MightValue);
            this.KillsValueLabel.Parameters.Text = localizationSystem.Number(Model.KillsValue);
            this.LoyaltyValueLabel.Parameters.Text = localizationSystem.Number(Model.LoyaltyValue);

            ChangePlayerNameButton.Parameters.Action = OnChangePlayerNamePressed;
            ChangePlayerVisualButton.Parameters.Action = OnChangePlayerVisualPressed;
            ChangeStatusButton.Parameters.Action = OnChangePlayerStatusPressed;
            ViewAllianceButton.Parameters.Action = OnViewAlliancePressed;
            ViewHeroButton.Parameters.Action = OnViewHeroPressed;
            SendMail.Parameters.Action = OnSendMailPressed;

            // Player stat entries come first, then boost entries are appended to the same list, so
            // the info table lists stats before boosts.
            InfoButton.Parameters.TableContent = Systems.Get<PlayerProfileSystem>().GetInformationTableEntryParameters(ProfileStatsAndBoostType.PlayerStat);
            InfoButton.Parameters.TableContent.AddRange(Systems.Get<PlayerProfileSystem>().GetInformationTableEntryParameters(ProfileStatsAndBoostType.PlayerBoost));

            // Resolves once every one of the twenty slot fields has spawned with the parameters
            // set above.
            return Promise.All(
                SpawnContentInLayout(InfoButton, InfoButton.Parameters),

                SpawnContentInLayout(AllianceIconImage, AllianceIconImage.Parameters),

                SpawnContentInLayout(ProfileTitleLabel, ProfileTitleLabel.Parameters),
                SpawnContentInLayout(PlayerNameLabel, PlayerNameLabel.Parameters),
                SpawnContentInLayout(AllianceNameLabel, AllianceNameLabel.Parameters),
                SpawnContentInLayout(PlayerStatusLabel, PlayerStatusLabel.Parameters),
                SpawnContentInLayout(MightTitleLabel, MightTitleLabel.Parameters),
                SpawnContentInLayout(KillsTitleLabel, KillsTitleLabel.Parameters),
                SpawnContentInLayout(LoyaltyTitleLabel, LoyaltyTitleLabel.Parameters),
                SpawnContentInLayout(MightValueLabel, MightValueLabel.Parameters),
                SpawnContentInLayout(KillsValueLabel, KillsValueLabel.Parameters),
                SpawnContentInLayout(LoyaltyValueLabel, LoyaltyValueLabel.Parameters),
                SpawnContentInLayout(ViewAllianceButton, ViewAllianceButton.Parameters),
                SpawnContentInLayout(ViewHeroButton, ViewHeroButton.Parameters),

                SpawnContentInLayout(ChangePlayerNameButton, ChangePlayerNameButton.Parameters),
                SpawnContentInLayout(ChangePlayerVisualButton, ChangePlayerVisualButton.Parameters),
                SpawnContentInLayout(ChangeStatusButton, ChangeStatusButton.Parameters),

                SpawnContentInLayout(PlayerVisualImage, PlayerVisualImage.Parameters),
                SpawnContentInLayout(EditPlayerVisualImage, EditPlayerVisualImage.Parameters),
                SpawnContentInLayout(SendMail, SendMail.Parameters)
            );
        }

        /// <summary>
        /// Visibility is applied here, after base initialization, because SetElementVisibility
        /// reads the spawned widgets.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();

            SetElementVisibility();
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            // The blocked-player, recruit and candidate events share one handler that only reruns
            // SetElementVisibility.
            this.Listeners()
                .Add<ProfileIconEquippedEvent>(OnIconChanged)
                .Add<ProfileStatusChangeCompleteEvent>(OnStatusChanged)
                .Add<ChangePlayerNameResponseEvent>(OnNameChanged)
                .Add<BlockedPlayersUpdatedEvent>(OnAllianceSearchComplete)
                .Add<AllianceRecruitsUpdatedEvent>(OnAllianceSearchComplete)
                .Add<AllianceCandidatesUpdatedEvent>(OnAllianceSearchComplete)
                .Add<WorldMapPlayerInfoUpdatedEvent>(OnWorldMapPlayerInfoUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Clears every listener registered through this.Listeners(), including the seven added
            // in AddListeners.
            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Pushes the current model into the widgets before the base handling runs.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            SetDataToModel();

            return base.OnDataChanged();
        }

        /// <summary>
        /// Writes the model into already-spawned widgets. An empty player or alliance sprite id
        /// leaves that image's current sprite as it was.
        /// </summary>
        private void SetDataToModel()
        {
            var localizationSystem = Systems.Get<LocalizationSystem>();

            bool hasAlliance = !string.IsNullOrEmpty(Model.AllianceSpriteId);

            if (!string.IsNullOrEmpty(Model.PlayerVisualSpriteId))
            {
                PlayerVisualImage.As<ImageWidget>().SetSprite(Model.PlayerVisualSpriteId);
            }

            if (hasAlliance)
            {
                AllianceIconImage.As<ImageWidget>().SetSprite(Model.AllianceSpriteId);
            }

            AllianceIconImage.As<ImageWidget>().Visible = hasAlliance;
            // The parent object of the icon is toggled too, so whatever container holds the icon
            // disappears with it.
            AllianceIconImage.contentInstance.transform.parent.gameObject.SetActive(hasAlliance);

            LocalizationKey localizationKey = Model.IsMyProfile ? YourProfileTitleKey : OtherProfileTitleKey;
            ProfileTitleLabel.Parameters.LocId = localizationKey;
            // Stores the key and also sets the resolved text, since the widget already exists and
            // won't reread its parameters here.
            ProfileTitleLabel.As<LabelWidget>().SetText(localizationSystem.Text(localizationKey));

            PlayerNameLabel.As<LabelWidget>().SetText(Model.PlayerNameText);
            AllianceNameLabel.As<LabelWidget>().SetText(Model.AllianceNameText);
            PlayerStatusLabel.As<LabelWidget>().SetText(Model.PlayerStatusText);

            MightValueLabel.As<LabelWidget>().SetText(localizationSystem.Number(Model.MightValue));
            KillsValueLabel.As<LabelWidget>().SetText(localizationSystem.Number(Model.KillsValue));
            LoyaltyValueLabel.As<LabelWidget>().SetText(localizationSystem.Number(Model.LoyaltyValue));

            // Visibility runs after the texts. The alliance lookup comes last, so an unknown
            // alliance id triggers a candidates request.
            SetElementVisibility();
            SearchForUnknownAlliance();
        }

        private void SetElementVisibility()
        {
            _canBeRecruited = Systems.Get<AllianceSystem>().AllianceRecruitmentHandler.GetCanBeRecruited(Model.PlayerId, Model.AllianceId);

            ChangePlayerNameButton.As<ExpandingButton>().Visible = Model.IsMyProfile;
            ChangePlayerVisualButton.As<ExpandingButton>().Visible = Model.IsMyProfile;
            EditPlayerVisualImage.As<Widget>().Visible = Model.IsMyProfile;
            ChangeStatusButton.As<ExpandingButton>().Visible = Model.IsMyProfile;

            // A null or empty id hides the icon here, matching the check in SetDataToModel.
            AllianceIconImage.As<ImageWidget>().Visible = !string.IsNullOrEmpty(Model.AllianceSpriteId);

            SendMail.As<DefaultButtonWidget>().Visible = !Model.IsMyProfile;

            // && binds tighter than ||, so the button is interactable when (the alliance is known
            // and AllianceId > 0) or the player is recruitable. Example: AllianceId 5, not yet
            // known, not recruitable gives false. AllianceId 0 and recruitable gives true.
            ViewAllianceButton.As<DefaultButtonWidget>().Interactable = IsAllianceKnown && Model.AllianceId > 0 || _canBeRecruited;

            // When neither case holds, the button text is left as it was.
            if(Model.AllianceId > 0 || _canBeRecruited)
            {
                ViewAllianceButton.As<DefaultButtonWidget>().SetText(Model.AllianceId > 0 ? _viewAllianceKey.Text() : _inviteKey.Text());
            }
        }

        private void OnNameChanged(ChangePlayerNameResponseEvent eventData)
        {
            // On an error the old name stays, but the header is still refreshed.
            if (eventData.Error == null)
                Model.PlayerNameText = eventData.Player.Name;

            SetDataToModel();
        }

        private void OnIconChanged(ProfileIconEquippedEvent eventData)
        {
            // The event carries an icon id, which is mapped to a sprite id before the refresh.
            Model.PlayerVisualSpriteId = Systems.Get<PlayerProfileSystem>().GetSpriteIdByIconId(eventData.IconWodId);

            SetDataToModel();
        }

        private void OnStatusChanged(ProfileStatusChangeCompleteEvent requestEventData)
        {
            Model.PlayerStatusText = requestEventData.StatusMessage;

            SetDataToModel();
        }

        private void OnChangePlayerNamePressed()
        {
            ActivateConsumableDialog(Systems.Get<PlayerProfileSystem>().SystemHelper.ChangeNameConsumableId);
        }

        /// <summary>
        /// Queries the alliance system on each access, so its value can change after candidate data
        /// arrives.
        /// </summary>
        private bool IsAllianceKnown => Systems.Get<AllianceSystem>().GetAllianceCandidateById(Model.AllianceId) != null;

        /// <summary>
        /// Asks for candidates by alliance name when the id is set but unknown. The
        /// AllianceCandidatesUpdatedEvent listener then reruns SetElementVisibility, which rereads
        /// IsAllianceKnown.
        /// </summary>
        private void SearchForUnknownAlliance()
        {
            if (Model.AllianceId > 0 && !IsAllianceKnown)
            {
                EventsManager.SendEvent(new GetAllianceCandidatesForPlayerEvent().Set(Model.AllianceNameText));
            }
        }

        void ActivateConsumableDialog(int consumableId)
        {
            ConsumablesSystem       consumableSystem = Systems.Get<ConsumablesSystem>();
            InventorySystem         inventorySystem = Systems.Get<InventorySystem>();
            // Checks the inventory first, so an owned item is used before any purchase.
            bool                    hasConsumable = inventorySystem.GetConsumableCountById(consumableId, 0) > 0;

            if (hasConsumable)
            {
                consumableSystem.UseConsumableFromInventory(consumableId, 1);
            }
            else
            {
                // With none in inventory, one unit is bought and used in the same call.
                consumableSystem.BuyAndUseConsumable(consumableId, 1, true);
            }
        }

        /// <summary>
        /// Takes the base GameEvent so one method can serve three event types. The payload is
        /// ignored.
        /// </summary>
        private void OnAllianceSearchComplete(GameEvent eventData)
        {
            SetElementVisibility();
        }

        private void OnWorldMapPlayerInfoUpdatedEvent(WorldMapPlayerInfoUpdatedEvent eventData)
        {
            // Stores the world-map recruitment flag, then refreshes the button states.
            _canBeRecruited = eventData.WorldMapPlayerInfo.CanBeRecruitedByPlayer;
            SetElementVisibility();
        }

        private void OnChangePlayerVisualPressed()
        {
            Systems.Get<PlayerProfileSystem>().OpenChangeVisualScreen();
        }

        private void OnChangePlayerStatusPressed()
        {
            Systems.Get<PlayerProfileSystem>().OpenChangeStatusDialog();
        }

        /// <summary>
        /// Your own profile opens the alliance screen only when you are in an alliance, otherwise
        /// nothing happens. Another player with an alliance opens its public screen. A recruitable
        /// player without one receives an invite.
        /// </summary>
        private void OnViewAlliancePressed()
        {
            var allianceSystem = Systems.Get<AllianceSystem>();

            if (Model.IsMyProfile)
            {
                if (allianceSystem.IsPlayerInAlliance())
                {
                    EventsManager.SendEvent(new OpenScreen().Set( allianceSystem.AllianceHelper.AllianceScreen.AssetName ));
                }
            }
            else if (Model.AllianceId > 0)
            {
                Systems.Get<AllianceSystem>().AllianceHelper.OpenPublicAllianceScreen(Model.AllianceId);
            }
            else if (Model.AllianceId <= 0 && _canBeRecruited)
            {
                // Builds one invitation that pairs the viewing player's own alliance id with the
                // profile's player id.
                List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceInvitation> invitations = new List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceInvitation>() {
                    new Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceInvitation() {
                        AllianceId = allianceSystem.AllianceId,
                        PlayerId = Model.PlayerId
                    }
                };

                EventsManager.SendEvent(new SendAllianceInviteEvent().Set(invitations));
            }
        }

        /// <summary>
        /// Your own hero opens the tabbed hero screen. Another player's hero is opened with the
        /// model's hero fields and profile data.
        /// </summary>
        private void OnViewHeroPressed()
        {
            if (Model.IsMyProfile)
            {
                EventsManager.SendEvent(new OpenScreenWithTabs().Set(_HeroScreenAssetReference.AssetName));
            }
            else
            {
                Systems.Get<PlayerProfileSystem>().OpenViewHeroScreen(Model.PlayerId, Model.PlayerNameText, Model.HeroName, Model.HeroVisualId, Model.HeroLevel, Model.PlayerProfileData);
            }
        }

        private void OnSendMailPressed()
        {
            // The recipient comes from PlayerProfileData.Name, not from PlayerNameText.
            EventsManager.SendEvent(new OpenScreen().Set(_MailComposeScreen.AssetName,
                new MailComposeScreenParameters().Set(Model.PlayerProfileData.Name)));
        }
    }
}
