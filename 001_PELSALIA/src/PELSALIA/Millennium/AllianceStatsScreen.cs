/*
 * Shows an alliance's statistics as two lists: members ranked by might, and alliance stat
 * categories. InitializeData first runs the base initialization and then spawns each slot in turn.
 * Only after that does it send a profile query for the model's alliance id. The
 * AllianceProfileUpdatedEvent reply rebuilds the parameter lists for both lists and pushes them
 * with UpdateData. OnInitialized applies the serialized padding and spacing to both lists.
 */
namespace PELSALIA.Millennium
{
    using System.Collections.Generic;
    using ElroRia.Millenium.PlayerProfile;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    [SlotParent(typeof(CenteredContentLayout))]
    public class AllianceStatsScreen : ScreenWidget<AllianceStatsScreenParameters>
    {
        #region Slot definitions

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent ScreenBackground;

        [SerializeField]
        [SlotConstrain(typeof(InformationWidget))]
        protected InformationSlotContent Information;

        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBarBase))]
        protected StringSlotContent TitleBar;

        [SerializeField]
        [SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent MembersTitle;

        [SerializeField]
        [SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent AllianceStatsTitle;

        [SerializeField]
        [SlotConstrain(typeof(CategoryEntryList))]
        protected CategoryEntryListSlotContent CategoryEntries;

        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent AllianceMembers;

        #endregion

        #region Serialized Fields

        /// <summary>
        /// The same bottom padding and entry spacing are applied to both lists.
        /// </summary>
        [SerializeField]
        private int _bottomPadding = 125;

        [SerializeField]
        private int _entrySpacing = 10;
        #endregion

        #region Widget interface

        /// <summary>
        /// Initializes the data provider.
        /// </summary>
        protected override IPromise InitializeData()
        {
            // The info button's table is filled with entries for the alliance stat type before the
            // Information slot is spawned.
            Information.Parameters.InfoButtonParameters.TableContent = Systems.Get<PlayerProfileSystem>().GetInformationTableEntryParameters(ProfileStatsAndBoostType.AllianceStat);

            // Sequence starts each step only after the previous one resolves, so slots are created
            // in this order. The query is sent only after every slot exists, so the reply handler
            // can reach both lists.
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(ScreenBackground, ScreenBackground.Parameters),
                () => SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                () => SpawnContentInLayout(Information, Information.Parameters),
                () => SpawnContentInLayout(MembersTitle, MembersTitle.Parameters),
                () => SpawnContentInLayout(AllianceMembers, AllianceMembers.Parameters),
                () => SpawnContentInLayout(AllianceStatsTitle, AllianceStatsTitle.Parameters),
                () => SpawnContentInLayout(CategoryEntries, CategoryEntries.Parameters)
            ).Then(() =>
            {
                EventsManager.SendEvent(new AllianceProfileQueryEvent().Set(Model.AllianceId));
            });
        }

        /// <summary>
        /// Applies the serialized padding and spacing to the member list and the category list,
        /// with equal values for each.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();

            AllianceMembers.As<EntryList>().SetBottomPadding(_bottomPadding);
            AllianceMembers.As<EntryList>().SetSpacing(_entrySpacing);
            CategoryEntries.As<CategoryEntryList>().SetBottomPadding(_bottomPadding);
            CategoryEntries.As<CategoryEntryList>().SetSpacing(_entrySpacing);
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners()
                .Add<AllianceProfileUpdatedEvent>(OnAllianceProfileUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            this.Listeners().RemoveAll();
        }
        
        /// <summary>
        /// There is no alliance id check, so any profile update replaces both lists. Stats are
        /// rebuilt first and members second.
        /// </summary>
        private void OnAllianceProfileUpdatedEvent(AllianceProfileUpdatedEvent eventData)
        {
            UpdateEntries(eventData.ProfileStats);
            UpdateMembersList(eventData.MightLeaderboardEntries);
        }

        /// <summary>
        /// Requests only the alliance stat category, built with the category list's own item
        /// prefab.
        /// </summary>
        private List<object> GetProfileStatParameters(List<IValueStat> statList)
        {
            var statsIds = new List<ProfileStatsAndBoostType>
            {
                ProfileStatsAndBoostType.AllianceStat
            };
            return Systems.Get<PlayerProfileSystem>().CreateStatSetEntries(statList, statsIds, CategoryEntries.Parameters.CategoryItemPrefab);
        }

        private List<object> GetMembersMightParameters(List<Com.Elroria.Millennium.Protobuf.Alliance.General.AllianceMightRanking> mightLeaderboardEntries)
        {
            var entryParameters = new List<object>();

            // Entries keep the order in which the leaderboard lists them. An empty leaderboard
            // yields an empty member list.
            for (int i = 0; i < mightLeaderboardEntries.Count; i++)
            {
                entryParameters.Add(
                    new AllianceStatsMemberEntryParameters().Set(
                        mightLeaderboardEntries[i].PlayerName,
                        mightLeaderboardEntries[i].MightPoints
                        ) 
                    );
            }
            return entryParameters;
        }

        private void UpdateEntries(List<IValueStat> statList)
        {
            // The entries are replaced as a whole, not merged, before the list is told to refresh.
            CategoryEntries.Parameters.EntriesParameters = GetProfileStatParameters(statList);

            CategoryEntries.As<CategoryEntryList>().UpdateData(CategoryEntries.Parameters);
        }

        private void UpdateMembersList(List<Com.Elroria.Millennium.Protobuf.Alliance.General.AllianceMightRanking> mightLeaderboardEntries)
        {
            // The member rows are rebuilt from scratch on every update and then pushed to the
            // spawned list through UpdateData.
            AllianceMembers.Parameters.EntriesParameters = GetMembersMightParameters(mightLeaderboardEntries);

            AllianceMembers.As<EntryList>().UpdateData(AllianceMembers.Parameters);
        }

        #endregion
    }
}
