/*
 * Builds the alliance management screen for the local player's alliance. InitializeData caches the
 * alliance system, fills the option list from the manage handler's categories and sets the
 * applicants button's visibility from the player's invite rights. It then runs base initialization
 * before spawning the title bar, header, banner, march entry, list and applicants button in turn.
 * OnInitialized writes the localized title into the title bar. The listeners close the screen if
 * the player is kicked, and rebuild the list and button visibility when the player's own
 * membership changes.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.Banners;
using ElroRia.Millenium.UI.Widgets.Buttons.Customization;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets
{
    public class AllianceScreen : ScreenWidget<ScreenParameters>
    {
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ScreenTitleBarBase))]
        protected StringSlotContent TitleBar;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(AllianceScreenHeader))]
        protected SlotContent Header;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent OptionsLists;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(Banner))]
        protected BannerSlotContent Banner;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent _messageAllButton;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent _applicantsButton;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(AllianceMarchBanner))]
        private MarchEntrySlotContent _marchEntry;

        /// <summary>
        /// The Key of this localization key is applied to the title bar in OnInitialized.
        /// </summary>
        public LocalizationKey TitleKey;

        /// <summary>
        /// Set at the start of InitializeData; the handlers below read it, so they rely on that
        /// having run first.
        /// </summary>
        private AllianceSystem _allianceSystem;

        protected override IPromise InitializeData()
        {
            _allianceSystem = Systems.Get<AllianceSystem>();

            // The out argument fills EntriesIds in the same pass, so the ids stay in the same
            // order as their entry parameters.
            OptionsLists.Parameters.EntriesParameters = GetOptionEntriesParameters(out OptionsLists.Parameters.EntriesIds);
            _messageAllButton.Parameters.Action = OnMessageAllButtonPressed;
            _applicantsButton.Parameters.Action = OnApplicantsButtonPressed;
            _applicantsButton.Parameters.Visible = _allianceSystem.AllianceRightsRankHandler.CanManageAllianceInvites();

            // Unlike the profile screen, base initialization runs first here. With no player
            // alliance, the header gets id 0 and no action callback.
            return Promise.Sequence(() => base.InitializeData(),
                () => SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                () => SpawnContentInLayout(Header, new AllianceScreenHeaderParameters(_allianceSystem.PlayerAlliance != null ? _allianceSystem.PlayerAlliance.AllianceId : 0, null)),
                () => SpawnContentInLayout(Banner, Banner.Parameters),
                () => SpawnContentInLayout(_marchEntry, _marchEntry.Parameters),
                () => SpawnContentInLayout(OptionsLists, OptionsLists.Parameters), 
                () => SpawnContentInLayout(_applicantsButton, _applicantsButton.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            TitleBar.As<ScreenTitleBarBase>().SetTitle(TitleKey.Key);
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners()
                .Add<AllianceMemberKickedEvent>(OnAllianceMemberKickedEvent)
                .Add<AllianceMemberUpdatedEvent>(OnAllianceMemberUpdatedEvent);
        }

        /// <summary>
        /// Walks the category ids from the manage handler and resolves each one to its type and
        /// localized title. Every entry gets its category id and OnEntryPressed as its press
        /// callback. For categories [3, 7] this returns two parameter objects with ids 3 and 7, and
        /// entryIds becomes [3, 7]. An empty category list yields two empty lists.
        /// </summary>
        private List<object> GetOptionEntriesParameters(out List<int> entryIds)
        {
            entryIds = new List<int>();
            List<EntryButtonWidgetParameters> optionButtonParams = new List<EntryButtonWidgetParameters>();

            List<int> categories = _allianceSystem.AllianceManageHandler.GetAllianceScreenCategories();

            for (int i = 0; i < categories.Count; i++)
            {
                AllianceScreenCategoryType categoryType = _allianceSystem.AllianceManageHandler.GetAllianceScreenCategoryType(categories[i]);
                string title = _allianceSystem.AllianceManageHandler.GetLocalizedAllianScreenTitle(categoryType);
                optionButtonParams.Add(new EntryButtonWidgetParameters(categories[i], OnEntryPressed, title, string.Empty, string.Empty, true, string.Empty));
                entryIds.Add(categories[i]);
            }

            // Widened to List<object> so the result can be assigned to EntriesParameters.
            return optionButtonParams.ConvertAll(widget => (object)widget);
        }

        private void OnApplicantsButtonPressed()
        {
            // Resolves the screen name from the send/view invites category and opens that screen
            // on the applications tab, named by the tab's asset name.
            string applicationsTypeName = Systems.Get<AllianceSystem>().AllianceHelper.GetAllianceManageScreenCategoryNameByType(ManageAllianceScreenCategoryType.SendViewInvites);
            EventsManager.SendEvent(new OpenScreen().Set(applicationsTypeName,
                new ScreenWithTabsParameters().Set(_allianceSystem.AllianceHelper.SendViewAllianceInviteScreenApplicationsTab.AssetName)));
        }

        private void OnMessageAllButtonPressed()
        {
        }

        /// <summary>
        /// categoryId is the id given to the entry in GetOptionEntriesParameters; it is mapped back
        /// to its type before the action runs.
        /// </summary>
        private void OnEntryPressed(int categoryId)
        {
            AllianceScreenCategoryType categoryType = _allianceSystem.AllianceManageHandler.GetAllianceScreenCategoryType(categoryId);
            Systems.Get<AllianceSystem>().AllianceManageHandler.PerformActionByAllianceScreenCategoryType(categoryType);
        }

        private void OnAllianceMemberKickedEvent(AllianceMemberKickedEvent eventData)
        {
            // Only the local player's own kick closes this screen; kicks of other members are
            // ignored.
            if (eventData.GotSelfKicked)
            {
                EventsManager.SendEvent(new CloseScreen().Set(Id));
            }
        }

        private void OnAllianceMemberUpdatedEvent(AllianceMemberUpdatedEvent eventData)
        {
            if (eventData.IsSelf)
            {
                // Rebuilds entries and ids with the same helper used at initialization, then
                // pushes them into the already spawned EntryList.
                OptionsLists.Parameters.EntriesParameters = GetOptionEntriesParameters(out OptionsLists.Parameters.EntriesIds);
                OptionsLists.As<EntryList>().UpdateData(OptionsLists.Parameters);
                // Visibility is set on the spawned widget itself and re-checked against the
                // current invite rights.
                _applicantsButton.As<DefaultButtonWidget>().Visible = _allianceSystem.AllianceRightsRankHandler.CanManageAllianceInvites();
            }
        }
    }
}
