/*
 * Shows a player's portrait, alliance icon, player name and alliance name, plus buttons to change
 * the name and portrait. InitializeData copies the model into slot parameters and spawns every
 * slot. After all spawns finish, SetDataToModel pushes the model into the live widgets, applies
 * visibility and fires alliance-related queries. Name, icon and alliance events update the model
 * or visibility, and SetIconId gives callers outside the widget the same icon path. The
 * change-name button uses a consumable from inventory or buys one.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.PlayerName.Events;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using System;
using System.Linq;
using UnityEngine;

namespace ElroRia.Millenium.PlayerProfile
{
    public class PlayerProfileIconAndNameWidget : Widget<PlayerProfileIconAndNameWidgetParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent PlayerVisualImage;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent AllianceIconImage;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent PlayerNameLabel;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AllianceNameLabel;

        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent ChangePlayerNameButton;

        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent ChangePlayerVisualButton;

        protected override IPromise InitializeData()
        {
            PlayerVisualImage.Parameters.SpriteId = Model.PlayerVisualSpriteId;
            AllianceIconImage.Parameters.SpriteId = Model.AllianceSpriteId;
            PlayerNameLabel.Parameters.Text = Model.PlayerNameText;
            AllianceNameLabel.Parameters.Text = Model.AllianceNameText;
            // Actions are set on the parameters before spawning so that the spawned buttons carry
            // them.
            ChangePlayerNameButton.Parameters.Action = OnChangePlayerNamePressed;
            ChangePlayerVisualButton.Parameters.Action = OnChangePlayerVisualPressed;
            // The data and visibility pass is chained onto all spawns because it reads the
            // widgets, which only exist once their content has spawned.
            return Promise.All
            (
                SpawnContentInLayout(PlayerVisualImage, PlayerVisualImage.Parameters),
                SpawnContentInLayout(AllianceIconImage, AllianceIconImage.Parameters),
                SpawnContentInLayout(PlayerNameLabel, PlayerNameLabel.Parameters),
                SpawnContentInLayout(AllianceNameLabel, AllianceNameLabel.Parameters),
                SpawnContentInLayout(ChangePlayerNameButton, ChangePlayerNameButton.Parameters),

                SpawnContentInLayout(ChangePlayerVisualButton, ChangePlayerVisualButton.Parameters)
             ).Then(SetDataToModel, null);
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<ProfileIconEquippedEvent>(OnIconChanged)
                .Add<ChangePlayerNameResponseEvent>(OnNameChanged)

                .Add<BlockedPlayersUpdatedEvent>(OnAllianceSearchComplete)
                .Add<AllianceRecruitsUpdatedEvent>(OnAllianceSearchComplete)
                .Add<AllianceCandidatesUpdatedEvent>(OnAllianceSearchComplete);
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        /// <summary>
        /// An external model change re-applies everything, which includes re-sending the alliance
        /// queries.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            SetDataToModel();
            return base.OnDataChanged();
        }

        /// <summary>
        /// Depends on the alliance sprite id, not on AllianceId. A model with an id but an empty
        /// sprite counts as having no alliance.
        /// </summary>
        private bool HasAlliance
        {
            get
            {
                return !string.IsNullOrEmpty(Model.AllianceSpriteId);
            }
        }

        private void SetDataToModel()
        {
            if (!string.IsNullOrEmpty(Model.PlayerVisualSpriteId))
            {
                PlayerVisualImage.As<ImageWidget>().SetSprite(Model.PlayerVisualSpriteId);
            }

            if (HasAlliance)
            {
                AllianceIconImage.As<ImageWidget>().SetSprite(Model.AllianceSpriteId);
            }
            // Hides both the widget and its parent GameObject, so the icon's container disappears
            // as well as the image.
            AllianceIconImage.As<ImageWidget>().Visible = HasAlliance;
            AllianceIconImage.contentInstance.transform.parent.gameObject.SetActive(HasAlliance);

            PlayerNameLabel.As<LabelWidget>().SetText(Model.PlayerNameText);
            AllianceNameLabel.As<LabelWidget>().SetText(Model.AllianceNameText);

            SetElementVisibility();
            SearchForUnknownAlliance();
            SearchForBlockedPlayers();
        }

        private void SetElementVisibility()
        {
            ChangePlayerNameButton.As<ExpandingButton>().Visible = Model.AllowChangeProfile;
            ChangePlayerVisualButton.As<ExpandingButton>().Visible = Model.AllowChangeProfile;
            AllianceIconImage.As<ImageWidget>().Visible = HasAlliance;
        }

        /// <summary>
        /// A failed rename leaves the old name in place but still refreshes the widgets.
        /// </summary>
        private void OnNameChanged(ChangePlayerNameResponseEvent eventData)
        {
            if (eventData.Error == null)
            {
                Model.PlayerNameText = eventData.Player.Name;
            }
            SetDataToModel();
        }

        /// <summary>
        /// The event carries an icon id, which the profile system maps to the sprite id stored in
        /// the model.
        /// </summary>
        private void OnIconChanged(ProfileIconEquippedEvent eventData)
        {
            Model.PlayerVisualSpriteId = Systems.Get<PlayerProfileSystem>().GetSpriteIdByIconId(eventData.IconWodId);
            SetDataToModel();
        }

        private void OnChangePlayerNamePressed()
        {
            ActivateConsumableDialog(Systems.Get<PlayerProfileSystem>().SystemHelper.ChangeNameConsumableId);
        }

        private bool IsAllianceKnown
        {
            get
            {
                // True when the alliance system already holds a candidate with this id.
                return Systems.Get<AllianceSystem>().GetAllianceCandidateById(Model.AllianceId) != null;
            }
        }

        /// <summary>
        /// For a real alliance (id above 0) the alliance system does not know yet, requests
        /// candidates by the alliance's name. The resulting update event only re-runs
        /// SetElementVisibility, so the search is not sent again.
        /// </summary>
        private void SearchForUnknownAlliance()
        {
            if (Model.AllianceId > 0 && !IsAllianceKnown)
            {
                var searchAllianceEvent = new GetAllianceCandidatesForPlayerEvent()
                    .Set(Model.AllianceNameText);

                EventsManager.SendEvent(searchAllianceEvent);
            }
        }

        private void SearchForBlockedPlayers()
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            // All three must hold: the viewed player has no alliance, the local player is in one,
            // and the local player may manage invites. Only then are blocked players and invite
            // candidates fetched.
            if (Model.AllianceId <= 0 && allianceSystem.PlayerAlliance != null && allianceSystem.AllianceRightsRankHandler.CanManageAllianceInvites())
            {
                var blockedPlayersQuery = new GetBlockedPlayersQueryEvent().Set(allianceSystem.AllianceId);
                EventsManager.SendEvent(blockedPlayersQuery);

                var playersForInvitations = new FindPlayersToJoinAllianceEvent()
                    .Set(allianceSystem.AllianceId, string.Empty);
                EventsManager.SendEvent(playersForInvitations);
            }
        }

        /// <summary>
        /// Consumes one owned item when the inventory count is above zero. Otherwise it buys one
        /// and uses it.
        /// </summary>
        private void ActivateConsumableDialog(int consumableId)
        {
            var consumablesSystem = Systems.Get<ConsumablesSystem>();
            var hasConumableItem = Systems.Get<InventorySystem>().GetConsumableCountById(consumableId) > 0;
            if (hasConumableItem)
            {
                consumablesSystem.UseConsumableFromInventory(consumableId, 1);
            }
            else
            {
                consumablesSystem.BuyAndUseConsumable(consumableId, 1, true);
            }
        }

        /// <summary>
        /// Only visibility is refreshed, not SetDataToModel, so these events do not trigger new
        /// searches.
        /// </summary>
        private void OnAllianceSearchComplete(GameEvent eventData)
        {
            SetElementVisibility();
        }

        private void OnChangePlayerVisualPressed()
        {
             Systems.Get<PlayerProfileSystem>().OpenChangeVisualScreen();           
        }

        /// <summary>
        /// Same mapping as OnIconChanged, for callers that pick an icon directly.
        /// </summary>
        public void SetIconId(int selectedIconId)
        {
            Model.PlayerVisualSpriteId = Systems.Get<PlayerProfileSystem>().GetSpriteIdByIconId(selectedIconId);
            SetDataToModel();
        }
    }
}
