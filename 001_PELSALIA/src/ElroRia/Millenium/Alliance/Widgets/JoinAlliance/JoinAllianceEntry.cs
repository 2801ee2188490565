/*
 * Renders one alliance row and handles its buttons. JoinAllianceEntryParameters carries the
 * protobuf alliance record plus the invite category the row belongs to. InitializeData turns that
 * into slot parameters and spawns the labels, icon and buttons. When the row's data changes,
 * OnDataChanged writes the same values straight into the widgets that already exist.
 * SetDecideButtonText picks the decide button label from the category and the recruitment option,
 * and OnDecideButtonClicked sends join and close events by category. The decide button is disabled
 * for sent applications both at setup and on data changes.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Alliance;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance.Widgets.AllianceInvitesTab;
using ElroRia.Millenium.Alliance.Widgets.JoinAlliance;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.JoinAlliance
{
    public class JoinAllianceEntry : Widget<JoinAllianceEntryParameters>
    {

        #region Slots
        
        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField] protected LabelSlotContent AllianceTagName;
        
        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField] protected LabelSlotContent LeaderName;
        
        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField] protected LabelSlotContent AllianceHeadline;
        
        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField] protected LabelSlotContent Members;

        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField] protected LabelSlotContent GiftLevel;
        
        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField] protected LabelSlotContent Language;
        
        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField] protected LabelSlotContent AlliancePower;
        
        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField] protected LabelSlotContent KillCount;
        
        [SlotConstrain(typeof(ImageWidget))]
        [UnityEngine.SerializeField] protected ImageSlotContent AllianceIcon;
        
        [SlotConstrain(typeof(ExpandingButton))]
        [UnityEngine.SerializeField] protected ExpandingButtonSlotContent AllianceIconButton;
        
        [SlotConstrain(typeof(DefaultButtonWidget))]
        [UnityEngine.SerializeField] protected DefaultButtonSlotContent ViewButton;
        
        [SlotConstrain(typeof(DefaultButtonWidget))]
        [UnityEngine.SerializeField] protected DefaultButtonSlotContent DecideButton;


        #endregion

        /// <summary>
        /// Localization keys set in the inspector. _allianceMembers and _allianceLanguage each take
        /// one formatted argument, and _genericNameTag takes the tag and then the name.
        /// </summary>
        [UnityEngine.SerializeField] private LocalizationKey _allianceLanguage;
        [UnityEngine.SerializeField] private LocalizationKey _allianceMembers;
        [UnityEngine.SerializeField] private LocalizationKey _decideButton;
        [UnityEngine.SerializeField] private LocalizationKey _applyKey;
        [UnityEngine.SerializeField] private LocalizationKey _withdrawButton;
        [UnityEngine.SerializeField] private LocalizationKey _joinButton;
        [UnityEngine.SerializeField] private LocalizationKey _genericNameTag;
        
        protected override IPromise InitializeData()
        {
            // Slot parameters are set before spawning because SpawnContentInLayout reads them. The
            // icon button and the view button share OnViewButtonClicked.
            AllianceIcon.Parameters.SpriteId =
                Systems.Get<AllianceSystem>().GetSymbolSpriteById(Model.AllianceCandidate.AllianceSymbolWodId);
            ViewButton.Parameters.Action = OnViewButtonClicked;
            DecideButton.Parameters.Action = OnDecideButtonClicked;
            AllianceIconButton.Parameters.Action = OnViewButtonClicked;
            DecideButton.Parameters.LocId = SetDecideButtonText();
            
            AllianceTagName.Parameters.LocalizedText = _genericNameTag.Text(Model.AllianceCandidate.AllianceTag,
                Model.AllianceCandidate.AllianceName);
            LeaderName.Parameters.LocalizedText = Model.AllianceCandidate.AllianceLeader.Name;
            // The member count passes through the localization system's number formatting before
            // it goes into the members text.
            var localizedAllianceSizeString = Systems.Get<LocalizationSystem>().Number(Model.AllianceCandidate.AllianceSize.CurrentAllianceSize, 0);
            Members.Parameters.LocalizedText = LocalizeText(_allianceMembers, localizedAllianceSizeString);
            Language.Parameters.LocalizedText =
                LocalizeText(_allianceLanguage,
                    Systems.Get<ElroRia.Millenium.Localization.LanguageLocalizerSystem>()
                        .GetLocalizedLanguageName(Model.AllianceCandidate.AllianceLanguageWodId));
            // A null or empty headline becomes an empty string, so the label never receives null.
            AllianceHeadline.Parameters.Text = !string.IsNullOrEmpty(Model.AllianceCandidate.AllianceHeadline)
                ? Model.AllianceCandidate.AllianceHeadline
                : string.Empty;
            // All slots spawn in parallel except the icon button, which waits until the icon has
            // finished spawning.
            return Promise.All(
                SpawnContentInLayout(AllianceTagName, AllianceTagName.Parameters),
                SpawnContentInLayout(LeaderName, LeaderName.Parameters),
                SpawnContentInLayout(AllianceHeadline, AllianceHeadline.Parameters),
                SpawnContentInLayout(Members, Members.Parameters),
                SpawnContentInLayout(Language, Language.Parameters),
                SpawnContentInLayout(ViewButton, ViewButton.Parameters),
                SpawnContentInLayout(DecideButton, DecideButton.Parameters),
                SpawnContentInLayout(AllianceIcon, AllianceIcon.Parameters).Then(
                    () => SpawnContentInLayout(AllianceIconButton, AllianceIconButton.Parameters), null)
            );
        }
        
        /// <summary>
        /// Interactable is set here rather than in InitializeData because the button widget exists
        /// only after spawning. Rows for sent applications get a disabled decide button.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();
            DecideButton.As<DefaultButtonWidget>().Interactable =
                Model.InviteTypes != BaseAllianceInvitesCategoryType.SentApplications;
        }

        private void OnViewButtonClicked()
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            allianceSystem.AllianceHelper.OpenPublicAllianceScreen(Model.AllianceCandidate.AllianceId);
        }

        /// <summary>
        /// Formats a localization key with a single string argument through the localization
        /// system.
        /// </summary>
        private string LocalizeText(LocalizationKey locaKey, string locaParameter)
        {
            return Systems.Get<LocalizationSystem>().Text(locaKey, locaParameter);
        }

        private void OnDecideButtonClicked()
        {
            // Example: a received invitation sends JoinAllianceEvent and closes the active screen.
            // A search result (None) sends the same event but closes the screen only when
            // recruitment is Open. A sent application does nothing here, matching its disabled
            // button.
            switch (Model.InviteTypes)
            {
                case BaseAllianceInvitesCategoryType.SentApplications:
                    break;
                case BaseAllianceInvitesCategoryType.ReceivedInvitations:
                    EventsManager.SendEvent(new JoinAllianceEvent().Set(Model.AllianceCandidate.AllianceId));
                    EventsManager.SendEvent<CloseActiveScreen>(null);
                    break;
                case BaseAllianceInvitesCategoryType.None:
                    EventsManager.SendEvent(new JoinAllianceEvent().Set(Model.AllianceCandidate.AllianceId));
                    if (Model.AllianceCandidate.AllianceOpenRecruitment == OpenRecruitmentOption.Open)
                        EventsManager.SendEvent<CloseActiveScreen>(null);
                    break;
            }
        }

        /// <summary>
        /// Mirrors InitializeData on widgets that already exist, using SetText and SetTextRaw
        /// instead of respawning. A change to one of the two methods has to be copied to the other.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            AllianceIcon.As<ImageWidget>().SetSprite(
                Systems.Get<AllianceSystem>().GetSymbolSpriteById(Model.AllianceCandidate.AllianceSymbolWodId));
            // SetDecideButtonText returns a key, so Text() resolves it to a string before it
            // reaches the button.
            DecideButton.As<DefaultButtonWidget>().SetText(SetDecideButtonText().Text());
            DecideButton.As<DefaultButtonWidget>().Interactable =
                Model.InviteTypes != BaseAllianceInvitesCategoryType.SentApplications;
            var localizedAllianceSizeString = Systems.Get<LocalizationSystem>().Number(Model.AllianceCandidate.AllianceSize.CurrentAllianceSize, 0);
            Members.As<LabelWidget>().SetTextRaw(LocalizeText(_allianceMembers, localizedAllianceSizeString));
            Language.As<LabelWidget>().SetTextRaw(LocalizeText(_allianceLanguage,
                Systems.Get<ElroRia.Millenium.Localization.LanguageLocalizerSystem>()
                    .GetLocalizedLanguageName(Model.AllianceCandidate.AllianceLanguageWodId)));
            LeaderName.As<LabelWidget>().SetTextRaw(Model.AllianceCandidate.AllianceLeader.Name);
            AllianceTagName.As<LabelWidget>().SetTextRaw(_genericNameTag.Text(Model.AllianceCandidate.AllianceTag,
                Model.AllianceCandidate.AllianceName));
            var allianceHeadline = !string.IsNullOrEmpty(Model.AllianceCandidate.AllianceHeadline)
                ? Model.AllianceCandidate.AllianceHeadline
                : string.Empty;
            AllianceHeadline.As<LabelWidget>().SetTextRaw(allianceHeadline);
            return base.OnDataChanged();
        }

        /// <summary>
        /// A search result (None) for a RestrictedInvite alliance gets the apply label. Otherwise
        /// the category decides: received invitations get the decide label, sent applications the
        /// withdraw label, and everything else the join label, including None on an Open alliance.
        /// </summary>
        private LocalizationKey SetDecideButtonText()
        {
            if (Model.AllianceCandidate.AllianceOpenRecruitment == OpenRecruitmentOption.RestrictedInvite &&
                Model.InviteTypes == BaseAllianceInvitesCategoryType.None) return _applyKey;

            switch (Model.InviteTypes)
            {
                case BaseAllianceInvitesCategoryType.ReceivedInvitations:
                    return _decideButton;
                case BaseAllianceInvitesCategoryType.SentApplications:
                    return _withdrawButton;
                default:
                    return _joinButton;
            }
        }
    }

    /// <summary>
    /// Holds the data for one row. The parameterless constructor leaves AllianceCandidate unset,
    /// and the entry dereferences it during initialization, so it must be filled first.
    /// </summary>
    public class JoinAllianceEntryParameters : WidgetParameters
    {
        /// <summary>
        /// inviteTypes defaults to None. JoinAllianceTab passes SentApplications when an
        /// application to that alliance is already recorded.
        /// </summary>
        public JoinAllianceEntryParameters(Com.Elroria.Millennium.Protobuf.Alliance.Alliance alliance, BaseAllianceInvitesCategoryType inviteTypes = BaseAllianceInvitesCategoryType.None)
        {
            AllianceCandidate = alliance;
            InviteTypes = inviteTypes;
        }

        public JoinAllianceEntryParameters()
        {
        }

        public Com.Elroria.Millennium.Protobuf.Alliance.Alliance AllianceCandidate { get; set; }
        public BaseAllianceInvitesCategoryType InviteTypes { get; set; }
    }
}
