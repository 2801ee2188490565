/*
 * Provides the shared row for one alliance member: name, might, portrait with a clickable icon
 * button, and one "affirmative" button. Subclasses supply that button's action and may override
 * its localization key, the portrait, and how the button spawns. InitializeData fills slot
 * parameters from the model and spawns everything in parallel. OnDataChanged re-derives the same
 * values and pushes them into the already-spawned widgets instead of respawning. Clicking the icon
 * opens the member's player profile.
 */
using System;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen
{
    /// <summary>
    /// T needs a parameterless constructor because the list-entry machinery creates the model type.
    /// </summary>
    public abstract class AllianceMembersEntryBase<T> : ListEntry<T> where T : AllianceMembersEntryParameters, new()
    {
        [SlotConstrain(typeof(LabelWidget))] [SerializeField] protected LabelSlotContent PlayerName;
        [SlotConstrain(typeof(ExpandingButton))] [SerializeField] protected ExpandingButtonSlotContent PlayerIconButton;
        [SlotConstrain(typeof(LabelWidget))] [SerializeField] protected LabelSlotContent PlayerMight;
        [SlotConstrain(typeof(DefaultButtonWidget))] [SerializeField] protected DefaultButtonSlotContent AffirmativeButton;
        [SlotConstrain(typeof(ImageWidget))] [SerializeField] protected ImageSlotContent PlayerIcon;

        /// <summary>
        /// True when this row shows the local player; recomputed on every data change from
        /// AccountSystem.PlayerId.
        /// </summary>
        protected bool IsSelf;
        protected AllianceSystem AllianceSystem;

        /// <summary>
        /// Called on both initialization and data change, so the returned action can depend on the
        /// current model.
        /// </summary>
        protected abstract Action GetAffirmitiveButtonAction();

        protected override IPromise InitializeData()
        {
            // AllianceSystem is cached first because InitializeParameters and GetPortraitIcon,
            // overridable hooks, may use it.
            AllianceSystem = Systems.Get<AllianceSystem>();
            InitializeParameters();
            PlayerName.Parameters.Text = Model.MemberName;
            AffirmativeButton.Parameters.Action = GetAffirmitiveButtonAction();
            AffirmativeButton.Parameters.LocId = GetAffirmativeLocaKey();
            PlayerIconButton.Parameters.Action = OnIconClicked;
            // Might is formatted with zero decimals and inserted into the label's localized text;
            // for might 0 or below the text is empty, and OnInitialized also hides the label.
            PlayerMight.Parameters.LocalizedText = Model.Might > 0 ? PlayerMight.Parameters.LocId.Text(Systems.Get<LocalizationSystem>().Number(Model.Might, 0)) : string.Empty;
            var playerId = Systems.Get<PELSALIA.Millennium.AccountSystem>().PlayerId;
            IsSelf = playerId == Model.MemberId;
            // All four spawns run together; the entry counts as initialized only when every one,
            // including the chained portrait pair, has resolved.
            return Promise.All(SpawnContentInLayout(PlayerName, PlayerName.Parameters), SpawnContentInLayout(PlayerMight, PlayerMight.Parameters), SpawnAffirmativeButton(), SpawnPortrait());
        }

        protected virtual void InitializeParameters() { }

        protected virtual string GetPortraitIcon()
        {
            return AllianceSystem.AllianceRecruitmentHandler.GetMemberIconId(Model.VisualWodId);
        }

        /// <summary>
        /// The icon button spawns only after the portrait image, and neither spawns when the icon
        /// id is null or empty.
        /// </summary>
        protected virtual IPromise SpawnPortrait()
        {
            var icon = GetPortraitIcon();
            if (!string.IsNullOrEmpty(icon))
            {
                PlayerIcon.Parameters.SpriteId = icon;
                return SpawnContentInLayout(PlayerIcon, PlayerIcon.Parameters).Then(() => SpawnContentInLayout(PlayerIconButton, PlayerIconButton.Parameters));
            }
            return Promise.Resolved();
        }
        
        protected virtual IPromise SpawnAffirmativeButton()
        {
            return SpawnContentInLayout(AffirmativeButton, AffirmativeButton.Parameters);
        }

        /// <summary>
        /// By default the key already set on the button's parameters is kept, so the assignment in
        /// InitializeData leaves it unchanged.
        /// </summary>
        protected virtual LocalizationKey GetAffirmativeLocaKey()
        {
            return AffirmativeButton.Parameters.LocId;
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            
            // PlayerIcon and PlayerMight are accessed through As<> here because their widget
            // instances exist only after spawning.
            PlayerIcon.As<ImageWidget>().SetPreserveAspect(true);
            PlayerMight.As<LabelWidget>().Visible = Model.Might > 0;
        }
        
        protected override IPromise OnDataChanged()
        {
            InitializeParameters();
            AffirmativeButton.Parameters.LocId = GetAffirmativeLocaKey();
            AffirmativeButton.Parameters.Action = GetAffirmitiveButtonAction();
            
            // Update the players id in case the account data was changed before.
            IsSelf = Systems.Get<PELSALIA.Millennium.AccountSystem>().PlayerId == Model.MemberId;

            // The button may not exist, for instance if a subclass's SpawnAffirmativeButton did
            // not spawn it, so new parameters are applied only to a live instance.
            if (AffirmativeButton.contentInstance)
            {
                AffirmativeButton.As<DefaultButtonWidget>().ApplyParameters(AffirmativeButton.Parameters);
            }
            
            PlayerName.As<LabelWidget>().SetTextRaw(Model.MemberName);
            // The might text is rebuilt even for zero might; the next line hides the label in that
            // case.
            PlayerMight.As<LabelWidget>().SetTextRaw(PlayerMight.Parameters.LocId.Text((Systems.Get<LocalizationSystem>().Number(Model.Might, 0))));
            PlayerMight.As<LabelWidget>().Visible = Model.Might > 0;
            
            var iconId = GetPortraitIcon();
            // Only a null icon id skips the sprite update here, whereas SpawnPortrait also skips
            // empty ids.
            if (iconId != null && PlayerIcon != null)
            {
                PlayerIcon.As<ImageWidget>().SetSprite(iconId);
            }
            return base.OnDataChanged();
        }

        protected virtual void OnIconClicked()
        {
            Systems.Get<Millenium.PlayerProfile.PlayerProfileSystem>().OpenPlayerProfileScreen(Model.MemberId);
        }
    }
}
