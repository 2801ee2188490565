/*
 * Defines the members screen's parameters and a generic base screen that builds its member list.
 * InitializeData requests a member fetch and spawns an empty title bar and list. The list is
 * filled only when AllianceMembersUpdatedEvent or AllianceMemberUpdatedEvent arrives. Each update
 * clears the list model, rebuilds parallel entry and prefab lists, and pushes them back with
 * UpdateData. The own-alliance list reads members from AllianceSystem. The other-alliance list
 * uses members cached from the last non-null update event.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Scripts.Alliance.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen
{
    /// <summary>
    /// Set returns this so the id can be filled inline when building an OpenScreen event.
    /// </summary>
    [Serializable]
    public class AllianceMembersScreenParameters : ScreenParameters
    {
        public AllianceMembersScreenParameters()
        {
        }

        public long AllianceId
        {
            get;
            set;
        }

        public AllianceMembersScreenParameters Set(long allianceId)
        {
            AllianceId = allianceId;
            return this;
        }
    }
    public abstract class BaseAllianceMembersScreen<T> : ScreenWidget<T> where T : AllianceMembersScreenParameters, new()
    {
        [SlotConstrain(typeof(ScreenTitleBarBase))]
        [SerializeField] protected StringSlotContent TitleBar;
        
        [SlotConstrain(typeof(EntryList))]
        [SerializeField] protected EntryListSlotContent MemberList;

        /// <summary>
        /// Entry parameters and prefabs are matched by index, so every entry added in the compile
        /// methods is paired with exactly one prefab.
        /// </summary>
        public Widget RankEntryPrefab;
        public Widget MemberEntryPrefab;
        public Widget EmptyPlaceholderPrefab;
        
        /// <summary>
        /// Indexed by RankValue - 1, so RankValue 1 reads RankName[0]; the array needs at least as
        /// many keys as the highest rank value.
        /// </summary>
        public LocalizationKey[] RankName;
        
        /// <summary>
        /// Starts as an empty list, so building an other-alliance list before any event yields only
        /// rank headers.
        /// </summary>
        private List<AllianceMember> _otherAllianceMembers = new List<AllianceMember>();

        protected abstract void OnMemberClicked(long memberId);
        
        protected override IPromise InitializeData()
        {
            // The fetch is not awaited; the list spawns empty and is populated by the update
            // events.
            Systems.Get<AllianceSystem>().AllianceMemberHandler.FetchAllianceMembers(Model.AllianceId);
            
            return Promise.All(SpawnContentInLayout(TitleBar, TitleBar.Parameters), SpawnContentInLayout(MemberList, MemberList.Parameters));
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<AllianceMembersUpdatedEvent>(OnMembersUpdated)
                       .Add<AllianceMemberUpdatedEvent>(OnMemberUpdated);
        }
        
        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Whichever list is built, a 50-unit empty placeholder is always appended last.
        /// </summary>
        protected virtual void CompileMembers(EntryListParameters param, bool ownList)
        {
            var entries = new List<object>();
            var prefabs = new List<Widget>();

            if (ownList)
            {
                CompileOwnList(ref entries, ref prefabs); 
            }
            else
            {
                CompileOtherList(ref entries, ref prefabs);
            }
            
            entries.Add(new EmptyPlaceholderParameters() { Height = 50});
            prefabs.Add(EmptyPlaceholderPrefab);
            
            param.EntriesParameters = entries;
            param.EntryPrefabs = prefabs;
        }

        /// <summary>
        /// Filter hook for the own list only; CompileOtherList does not call it.
        /// </summary>
        protected virtual bool CanAddMemberToTheList(long playerId)
        {
            return true;
        }

        /// <summary>
        /// Rank wods are walked from the last to the first, each emitting a header followed by the
        /// matching members sorted by might. For wods [A, B], the result is B's header, B's
        /// members, then A's header, A's members. A header appears even when no member has that
        /// rank.
        /// </summary>
        protected virtual void CompileOwnList(ref List<object> entryList, ref List<Widget> prefabList)
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            var members = allianceSystem.AllianceMemberHandler.GetAllianceMembers();

            var rankWods = allianceSystem.AllianceRightsRankHandler.GetRankWods();

            for (var i = rankWods.Count - 1; i >= 0; i--)
            {
                var currentRankWod = rankWods[i];

                entryList.Add(new AllianceMembersRankEntryParameters()
                {
                    Rank = currentRankWod.RankValue,
                    RankName = RankName[currentRankWod.RankValue - 1],
                    RankIconSpriteId = currentRankWod.IconId,
                    
                });
                prefabList.Add(RankEntryPrefab);
                
                // The sorted copy is rebuilt for each rank, so every rank sees members in the same
                // might order.
                var memberValues = members.Values.ToList();
                // Descending by might, compared without narrowing.
                memberValues.Sort((a, b) => b.Might.CompareTo(a.Might));

                for (var j = 0; j < memberValues.Count; j++)
                {
                    var allianceMember = memberValues[j];

                    if (allianceMember.RankWodId != currentRankWod.Id)
                    {
                        continue;
                    }
                    
                    if (!CanAddMemberToTheList(allianceMember.Player.Id))
                    {
                        continue;
                    }
                    
                    // Might is cast to int for the entry, while sorting uses the uncast value.
                    var memberEntryParameters = new AllianceMembersEntryParameters(allianceMember.Player.Name, allianceMember.Player.Id,
                                                                                  allianceMember.EligibleToBeAllianceLeader, (int) allianceMember.Might,
                                                                                  allianceMember.Player.Icon).SetRankValue(currentRankWod.RankValue).Set(OnMemberClicked);
                    
                    entryList.Add(memberEntryParameters);
                    prefabList.Add(MemberEntryPrefab);
                }
            }
        }

        /// <summary>
        /// Same header-then-members layout as the own list, but members keep the order in which the
        /// event delivered them. Entries are marked as not in the own alliance, and no RankValue is
        /// set.
        /// </summary>
        private void CompileOtherList(ref List<object> entryList, ref List<Widget> prefabList)
        {
            // A null list from an event leaves only the placeholder that CompileMembers appends.
            if (_otherAllianceMembers == null)
            {
                return;
            }

            var allianceSystem = Systems.Get<AllianceSystem>();
            var otherMembers = _otherAllianceMembers;

            var rankWods = allianceSystem.AllianceRightsRankHandler.GetRankWods();

            for (var i = rankWods.Count - 1; i >= 0; i--)
            {
                var currentRankWod = rankWods[i];
                
                entryList.Add(new AllianceMembersRankEntryParameters()
                {
                    Rank = currentRankWod.RankValue,
                    RankName = RankName[currentRankWod.RankValue - 1],
                    RankIconSpriteId = currentRankWod.IconId,
                });
                prefabList.Add(RankEntryPrefab);

                for (var j = 0; j < otherMembers.Count; j++)
                {
                    if (otherMembers[j].RankWodId != currentRankWod.Id)
                    {
                        continue;
                    }

                    var memberEntryParameters = new AllianceMembersEntryParameters(otherMembers[j].Player.Name, 
                                                               otherMembers[j].Player.Id, 
                                                               otherMembers[j].EligibleToBeAllianceLeader, 
                                                               (int) otherMembers[j].Might,
                                                               otherMembers[j].Player.Icon, 
                                                               isMemberOfOwnAlliance:false).Set(OnMemberClicked);
                    
                    entryList.Add(memberEntryParameters);
                    prefabList.Add(MemberEntryPrefab);
                }
            }
        }

        /// <summary>
        /// A null event means the own alliance's list is rebuilt. A non-null event stores its
        /// members and builds the other-alliance list from them.
        /// </summary>
        private void OnMembersUpdated(AllianceMembersUpdatedEvent e)
        {
            if (e != null)
            {
                _otherAllianceMembers = e.AllianceMembers;
            }

            PopulateMemberList(e == null);
        }
        
        /// <summary>
        /// Any single-member update rebuilds the own list from AllianceSystem, whichever list is
        /// showing.
        /// </summary>
        private void OnMemberUpdated(AllianceMemberUpdatedEvent member)
        {
            PopulateMemberList(true);
        }

        private void PopulateMemberList(bool ownList)
        {
            var entryList = MemberList.As<EntryList>();
            // The model's lists are emptied before CompileMembers assigns the new ones, and
            // UpdateData then pushes the model to the spawned list.
            entryList.Model.EntriesParameters.Clear();
            entryList.Model.EntryPrefabs.Clear();
            CompileMembers(entryList.Model, ownList);
            entryList.UpdateData(entryList.Model);
        }        
    }
}
