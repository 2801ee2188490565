/*
 * Tracks the local player's alliance membership on the client. It reacts to server events about
 * joining, creating, leaving, disbanding and updating alliances, keeps the current alliance id and
 * rank plus a merged copy of the player's alliance, and rebroadcasts client-side events for
 * screens to consume. Five handler objects share this system as their back-reference and receive
 * the game config only once the balancing system reports a download through the callback
 * registered in PostAwakeSystem. Listeners are registered in AwakeSystem and removed in OnDestroy.
 * A dictionary of alliances seen in server responses and a candidate list feed lookups, badge
 * counts and the list of alliances that can be blocked.
 */
using System;
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Alliance;
using Com.Elroria.Millennium.Protobuf.Marches;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing;
using ElroRia.Moonshots.CoreTracking;
using ElroRia.Moonshots.Millenium.Durables.Metadata;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Alliance.Metadata;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Alliance;
using ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.PlayerBase.Events;
using ElroRia.Millennium.Stats;

namespace ElroRia.Millenium.Alliance
{
    using Alliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance;

    /// <summary>
    /// Unity component that is also registered as a system. Its public handlers are created by
    /// field initializers, so they exist before any event arrives, but they lack config until
    /// OnConfigDownloaded runs.
    /// </summary>
    public class AllianceSystem : MonoBehaviour, ISystem
    {
        /// <summary>
        /// Negative sentinel id. ClearPlayerAlliance resets AllianceId to 0, not to this value, and
        /// IsPlayerInAlliance treats any id of 0 or below as having no alliance.
        /// </summary>
        public const long INVALID_ALLIANCE_ID = -1;

        /// <summary>
        /// The Id of each asset is passed to NotificationEvent. In this class only the name-change
        /// asset (from UpdateAlliance) and the disbanded asset (from
        /// OnServerDisbandedAllianceEvent) are raised.
        /// </summary>
        [Header("Notifications")]
        [SerializeField] public WodIdAsset NotificationAllianceChangeOfAllianceName;
        [SerializeField] public WodIdAsset NotificationAllianceDailyHelpRewardChest;
        [SerializeField] public WodIdAsset NotificationAllianceDisbanded;
        [SerializeField] public WodIdAsset NotificationAllianceHelpGiven;
        [SerializeField] public WodIdAsset NotificationAllianceHelpReceived;
        [SerializeField] public WodIdAsset NotificationAllianceHelpRequested;
        [SerializeField] public WodIdAsset NotificationAllianceInvitationReceived;
        [SerializeField] public WodIdAsset NotificationAllianceItemPurchased;
        [SerializeField] public WodIdAsset NotificationAllianceMembershipRequest;
        [SerializeField] public WodIdAsset NotificationAllianceMissionCollected;
        [SerializeField] public WodIdAsset NotificationAllianceMissionFinished;
        [SerializeField] public WodIdAsset NotificationAllianceMissionsRefreshed;
        [SerializeField] public WodIdAsset NotificationAllianceNotAllied;
        [SerializeField] public WodIdAsset NotificationAllianceUnblocked;        
        [SerializeField] public WodIdAsset NotificationAlliancePlayerDemoted;       
        [SerializeField] public WodIdAsset NotificationAlliancePromotionGranted;

        /// <summary>
        /// Backing field for AllianceId, serialized read-only so it shows in the Inspector. A value
        /// above zero means the player is in an alliance.
        /// </summary>
        [SerializeField, ReadOnly] private long _allianceId;
        /// <summary>
        /// NonSerialized keeps Unity from persisting these handlers. Each one's AllianceSystem
        /// reference and config are assigned in OnConfigDownloaded.
        /// </summary>
        [NonSerialized] public AllianceRightsRankHandler AllianceRightsRankHandler = new AllianceRightsRankHandler();
        [NonSerialized] public AllianceManageHandler AllianceManageHandler = new AllianceManageHandler();
        [NonSerialized] public AllianceHelpHandler AllianceHelpHandler = new AllianceHelpHandler();
        [NonSerialized] public AllianceRecruitmentHandler AllianceRecruitmentHandler = new AllianceRecruitmentHandler();
        [NonSerialized] public AllianceMemberHandler AllianceMemberHandler = new AllianceMemberHandler();

        /// <summary>
        /// Cache keyed by alliance id, filled from bulk updates and single queries. A later entry
        /// with the same id replaces the earlier one, and ClearPlayerAlliance leaves the cache
        /// intact.
        /// </summary>
        private readonly Dictionary<long, Alliance> _allKnownAlliances = new Dictionary<long, Alliance>();
        /// <summary>
        /// UpdateAllianceCandidates replaces this list wholesale with the caller's list instance,
        /// which is stored as is rather than copied.
        /// </summary>
        private List<Alliance> _allianceCandidatesList = new List<Alliance>();
        
        public GameConfig GameConfig { get; private set; }
        public AllianceHelper AllianceHelper { get; private set; }
        /// <summary>
        /// Null until the first UpdateAlliance call. It returns to null on leave, on disband, and
        /// on a login that reports no alliance.
        /// </summary>
        public Alliance PlayerAlliance { get; private set; }
        /// <summary>
        /// Set by the config-download callback that SetAllianceHelper registers.
        /// </summary>
        public int SecondAllianceCreationCost { get; private set; }
        public bool FirstTimeAllianceScreenOpened { get; set; }
        public bool IncentivizedConditionsMet { get; private set; }
        public bool ShowedConditionalIncentivizedScreen { get; private set; }
        /// <summary>
        /// True when the player has not created an alliance, because SetHasCreatedAlliance stores
        /// the inverse of its argument.
        /// </summary>
        public bool IsAllianceCreationCostless { get; set; }
        public bool HasEverBeenInAlliance { get; private set; }


        /// <summary>
        /// Holds -1 after ClearPlayerAlliance. Otherwise it is the rank from the latest join,
        /// create, acceptance or login event.
        /// </summary>
        public int CurrentAllianceRankWodId { get; set; }
        public long AllianceId
        {
            get { return _allianceId; }
            private set { _allianceId = value; }
        }

        /// <summary>
        /// Only the recruitment, help and member handlers register listeners here. The manage and
        /// rights-rank handlers get no listener registration.
        /// </summary>
        public void AwakeSystem()
        {
            AddListeners();
        }

        /// <summary>
        /// Runs when the balancing system invokes the callback. For each handler the back-reference
        /// is assigned first, then the config.
        /// </summary>
        private void OnConfigDownloaded(GameConfigScriptable config)
        {
            GameConfig = config.GameConfig;
            AllianceRightsRankHandler.AllianceSystem = this;
            AllianceRightsRankHandler.SetGameConfig(config);
            AllianceHelpHandler.AllianceSystem = this;
            AllianceHelpHandler.SetGameConfig(config);
            AllianceManageHandler.AllianceSystem = this;
            AllianceManageHandler.SetGameConfig(config);
            AllianceRecruitmentHandler.AllianceSystem = this;
            AllianceRecruitmentHandler.SetGameConfig(config);
            AllianceMemberHandler.AllianceSystem = this;
            AllianceMemberHandler.SetGameConfig(config);
        }        

        /// <summary>
        /// Config-dependent setup is deferred to the download callback instead of being done at
        /// this point.
        /// </summary>
        public void PostAwakeSystem() {
            Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(OnConfigDownloaded);
        }

        private void OnDestroy()
        {
            RemoveListeners();
        }

        /// <summary>
        /// Each Add binds one event type to one handler method on this component, and the chain
        /// returns the same listener set.
        /// </summary>
        private void AddListeners()
        {
            this.Listeners()
                .Add<ServerAllianceUpdatedEvent>(OnServerAllianceUpdatedEvent)
                .Add<ServerDisbandedAllianceEvent>(OnServerDisbandedAllianceEvent)
                .Add<ServerAllianceLeftEvent>(OnServerAllianceLeftEvent)
                .Add<ServerUpdatedPlayerSaveEvent>(OnServerUpdatedPlayerSaveEvent)
                .Add<ServerJoinedAllianceEvent>(OnServerJoinedAllianceEvent)
                .Add<ServerCreatedAllianceEvent>(OnServerCreatedAllianceEvent)
                .Add<ServerChangedAlliancePropertiesEvent>(OnServerChangedAlliancePropertiesEvent)
                .Add<ServerAlliancesUpdateEvent>(OnServerAlliancesUpdatedEvent)
                .Add<ServerAllianceProfileUpdatedEvent>(OnServerAllianceProfileUpdatedEvent)
                .Add<ServerAllianceApplicationWasAccepted>(OnServerAllianceApplicationWasAccepted)
                .Add<ServerGotAllianceQueryEvent>(OnServerGotAllianceQueryEvent)
                .Add<ServerCreateAllianceError>(OnServerCreateAllianceError)
                .Add<ServerLoggedInPlayerAllianceEvent>(OnServerLoggedInPlayerAllianceEvent)
                .Add<ShowedConditionalIncentivizedEvent>(OnShowedConditionalIncentivizedEvent)
                .Add<MetAllianceIncentivizedConditionEvent>(OnMetAllianceIncentivizedConditionEvent);
            AllianceRecruitmentHandler.AddListeners();
            AllianceHelpHandler.AddListeners();
            AllianceMemberHandler.AddListeners();
        }

        private void RemoveListeners()
        {
            // RemoveAll drops every listener this component added through this.Listeners(). The
            // handlers' own listeners are removed separately below.
            this.Listeners().RemoveAll();
            AllianceRecruitmentHandler.RemoveListeners();
            AllianceHelpHandler.RemoveListeners();
            AllianceMemberHandler.RemoveListeners();
        }

        public void SetAllianceHelper(AllianceHelper allianceHelper)
        {
            // Several handlers below test AllianceHelper with Unity's implicit bool conversion
            // before they use it.
            AllianceHelper = allianceHelper;
            // This reads the first entry of the second-creation cost list from the rule the helper
            // names. It needs GameConfig to be set, so it runs after OnConfigDownloaded.
            Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(() => SecondAllianceCreationCost = (int) Balancing.GameConfig
                .GetItem<AllianceRulesWod>(GameConfig.AllianceRules, allianceHelper.AllianceCreationCostRule.Id).SecondAllianceCreationCost[0].IntegerQuantity);
        }
        
        /// <summary>
        /// The help handler is the only component reset here on reconnection.
        /// </summary>
        public void ResetOnReconnection_System()
        {
            AllianceHelpHandler.ResetOnReconnection_System();
        }

        /// <summary>
        /// For each alliance in the batch, the player's own one is first merged via UpdateAlliance,
        /// and then the raw object is cached. PlayerAlliance therefore keeps a merged copy while
        /// the cache holds the server object as received. For example, with the player in 7 and a
        /// batch of ids 7 and 12, UpdateAlliance runs for 7 and both ids land in the cache.
        /// </summary>
        private void OnServerAlliancesUpdatedEvent(ServerAlliancesUpdateEvent eventData)
        {
            for (int i = 0; i < eventData.Alliances.Count; i++) {
                Alliance alliance = eventData.Alliances[i];
                if (PlayerAlliance != null && alliance.AllianceId == PlayerAlliance.AllianceId) {
                    UpdateAlliance(alliance);
                }

                _allKnownAlliances[alliance.AllianceId] = alliance;
            }
        }

        private void OnServerAllianceUpdatedEvent(ServerAllianceUpdatedEvent eventData)
        {
            // Forwards the snapshot without comparing ids. UpdateAlliance adopts whatever id the
            // snapshot carries, both for AllianceId and for PlayerAlliance.
            UpdateAlliance(eventData.UpdatedAlliance);
        }

        /// <summary>
        /// Merges a partial server snapshot into PlayerAlliance rather than replacing it. Reference
        /// fields are copied only when non-null, ids only when positive, the description when
        /// non-null (an emptied one is ""), the headline only when non-empty, and recruitment only
        /// when not OpenNone, so a sparse update never blanks data already held. Name and tag are
        /// always overwritten.
        /// </summary>
        private void UpdateAlliance(Alliance alliance)
        {
            // A null snapshot is ignored, and no events are sent.
            if (alliance == null) return;

            // The first snapshot merges into a fresh empty Alliance.
            if (PlayerAlliance == null)
                PlayerAlliance = new Alliance();
            if (AllianceId != alliance.AllianceId) {
                AllianceId = alliance.AllianceId;
            }

            if (alliance.AllianceLeader != null) PlayerAlliance.AllianceLeader = alliance.AllianceLeader;
            if (alliance.AllianceSize != null) PlayerAlliance.AllianceSize = alliance.AllianceSize;
            // Wod ids of zero or below count as absent and keep the held value.
            if (alliance.AllianceSymbolWodId > 0)
                PlayerAlliance.AllianceSymbolWodId = alliance.AllianceSymbolWodId;
            if (alliance.AllianceLanguageWodId > 0)
                PlayerAlliance.AllianceLanguageWodId = alliance.AllianceLanguageWodId;
            PlayerAlliance.AllianceId = alliance.AllianceId;

            // The rename notification needs a held non-empty name that differs from the incoming
            // one. The first merge into a fresh Alliance therefore never notifies. For example, a
            // held "North" with an incoming "South" sends the notification carrying "South".
            if (!string.IsNullOrEmpty(PlayerAlliance.AllianceName) && PlayerAlliance.AllianceName != alliance.AllianceName) {
                EventsManager.SendEvent(new NotificationEvent(NotificationAllianceChangeOfAllianceName.Id, alliance.AllianceName));
            }
            PlayerAlliance.AllianceName = alliance.AllianceName;
            PlayerAlliance.AllianceTag = alliance.AllianceTag;
            if (alliance.AllianceOpenRecruitment != OpenRecruitmentOption.OpenNone) {
                PlayerAlliance.AllianceOpenRecruitment = alliance.AllianceOpenRecruitment;
            }

            // Stats are read from PlayerAlliance, which this method does not write, so the
            // broadcast carries whatever stats that object already held.
            if (PlayerAlliance.AllianceStats != null && PlayerAlliance.AllianceStats.Count > 0)
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(PlayerAlliance.AllianceStats.ToValueStatList()));
            if (alliance.AllianceDescription != null) {
                PlayerAlliance.AllianceDescription = alliance.AllianceDescription;
            }
            if (!string.IsNullOrEmpty(alliance.AllianceHeadline)) {
                PlayerAlliance.AllianceHeadline = alliance.AllianceHeadline;
            }
            // Sent after every non-null snapshot, even when no field changed.
            EventsManager.SendEvent(new AllianceUpdatedEvent());
        }

        private void OnServerAllianceLeftEvent(ServerAllianceLeftEvent eventData)
        {
            // The id comes from PlayerAlliance when loaded, else from AllianceId. The id is captured
            // first because clearing sets PlayerAlliance to null.
            long allianceId = PlayerAlliance != null ? PlayerAlliance.AllianceId : AllianceId;
            
            // Skipped when no helper has been set or when the helper object has been destroyed and
            // Unity reports it as null.
            if (AllianceHelper)
                AllianceHelper.OpenLeftAllianceDialog();

            ClearPlayerAlliance();
            // Listeners receive the id of the alliance just left, even though local state is
            // already cleared.
            EventsManager.SendEvent(new AllianceLeftEvent().Set(allianceId));
        }

        private void OnServerDisbandedAllianceEvent(ServerDisbandedAllianceEvent eventData)
        {
            // A disband is ignored when PlayerAlliance is not loaded. Leaving, by contrast, falls
            // back to AllianceId.
            if (PlayerAlliance != null)
            {
                // The notification text is built from the tag and name while they still exist,
                // before ClearPlayerAlliance wipes them.
                EventsManager.SendEvent(new NotificationEvent(NotificationAllianceDisbanded.Id, AllianceHelper.GenericNameTag.Text(PlayerAlliance.AllianceTag, PlayerAlliance.AllianceName)));
                long allianceId = PlayerAlliance.AllianceId;

                ClearPlayerAlliance();
                EventsManager.SendEvent(new DisbandedAllianceEvent().Set(allianceId));
                // Closing all screens comes last, after state is cleared and the disband event is
                // sent.
                EventsManager.SendEvent<CloseAllScreens>();
            }
        }

        public void OnServerUpdatedPlayerSaveEvent(ServerUpdatedPlayerSaveEvent eventData)
        {
            // Only AllianceId is taken from the save. PlayerAlliance is untouched, so the two can
            // name different alliances until the next update.
            AllianceId = eventData.CurrentPlayer.AllianceId;
        }

        private void OnServerJoinedAllianceEvent(ServerJoinedAllianceEvent eventData)
        {
            // A non-zero rank means the player was admitted directly. Zero means the server
            // recorded an application, which is stored with the recruitment handler and reported
            // as a failed join attempt.
            if (eventData.AllianceRankWodId != 0)
            {
                SuccessfullyJoinedAlliance(eventData.AllianceRankWodId, eventData.Alliance.AllianceId);

            }
            else {
                AllianceRecruitmentHandler.AddAllianceApplication(eventData.Alliance);
                EventsManager.SendEvent<AllianceCandidatesUpdatedEvent>();
                EventsManager.SendEvent(new AllianceJoinedAttemptEvent().Set(false, eventData.Alliance.AllianceId));
            }
        }

        private void OnServerAllianceApplicationWasAccepted(ServerAllianceApplicationWasAccepted eventData)
        {
            // Follows the same success path as a direct join. It then broadcasts the alliance's
            // stats when present and closes every alliance screen the helper lists.
            SuccessfullyJoinedAlliance(eventData.AllianceRankWodId, eventData.Alliance.AllianceId);

            if (eventData.Alliance.AllianceStats != null)
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(eventData.Alliance.AllianceStats.ToValueStatList()));

            EventsManager.SendEvent(new CloseScreens().Set(AllianceHelper.AllAllianceScreenIds));
        }

        private void OnServerGotAllianceQueryEvent(ServerGotAllianceQueryEvent eventData)
        {
            // The query result is cached so that GetAlliance can find it later, and then it is
            // rebroadcast.
            _allKnownAlliances[eventData.Alliance.AllianceId] = eventData.Alliance;
            EventsManager.SendEvent(new GotAllianceQueryEvent().Set(eventData.Alliance));
        }

        /// <summary>
        /// Does not set AllianceId or PlayerAlliance, so those must come from other events. It
        /// requests store items and help requests, announces a successful join, then asks for a
        /// player base refresh.
        /// </summary>
        private void SuccessfullyJoinedAlliance(int allianceRankWodId, long allianceId)
        {
            CurrentAllianceRankWodId = allianceRankWodId;
            EventsManager.SendEvent(new GetAllianceStoreItemsEvents().Set(allianceId));
            EventsManager.SendEvent(new GetAllianceHelpQueryEvent().Set(allianceId));
            EventsManager.SendEvent(new AllianceJoinedAttemptEvent().Set(true, allianceId));
            EventsManager.SendEvent<PlayerBaseQueryEvent>();

            if (AllianceHelper) {
                AllianceHelper.ShowAllianceJoinDialog();
                
            }
        }

        private void OnServerCreatedAllianceEvent(ServerCreatedAllianceEvent eventData)
        {
            // Unlike a join, creation sets AllianceId directly and marks further creations as
            // costing.
            AllianceId = eventData.Alliance.AllianceId;
            CurrentAllianceRankWodId = eventData.AllianceRankWodId;
            SetHasCreatedAlliance(true);
            AllianceHelper.ShowAllianceCreatedDialog(eventData.Alliance);
            EventsManager.SendEvent(new CreatedAllianceEvent().Set(eventData.Alliance.AllianceId));
        }

        private void OnServerAllianceProfileUpdatedEvent(ServerAllianceProfileUpdatedEvent eventData)
        {
            EventsManager.SendEvent(new AllianceProfileUpdatedEvent().Set(eventData.Alliance, eventData.ProfileStats, eventData.MightLeaderboardEntries));
        }

        public void SetHasCreatedAlliance(bool hasCreatedAlliance)
        {
            // Inverted flag: passing true makes the next creation cost, and passing false makes it
            // costless.
            IsAllianceCreationCostless = !hasCreatedAlliance;
        }

        public void UpdateAllianceCandidates(List<Alliance> listAllianceCandidates)
        {
            _allianceCandidatesList = listAllianceCandidates;
        }

        private void OnServerChangedAlliancePropertiesEvent(ServerChangedAlliancePropertiesEvent eventData)
        {
            EventsManager.SendEvent(new ChangedAlliancePropertiesEvent().Set(eventData.UpdatedAlliance));
        }

        public void ClearPlayerAlliance()
        {
            // Every clear marks HasEverBeenInAlliance true. The known-alliance cache and candidate
            // list are kept, while the recruitment and help data are wiped.
            AllianceId = 0;
            PlayerAlliance = null;
            CurrentAllianceRankWodId = -1;
            HasEverBeenInAlliance = true;
            AllianceRecruitmentHandler.ClearData();
            AllianceHelpHandler.ClearData();
            EventsManager.SendEvent<PlayerBaseQueryEvent>();
        }

        private void OnServerCreateAllianceError(ServerCreateAllianceError eventData)
        {
            AllianceHelper.OpenCreateAllianceErrorDialog(eventData.ErrorMessage.Code);
        }

        private void OnServerLoggedInPlayerAllianceEvent(ServerLoggedInPlayerAllianceEvent eventData)
        {
            // A login id of 0 or below clears PlayerAlliance. A positive id keeps whatever
            // PlayerAlliance already held.
            AllianceId = eventData.AllianceId;
            if(AllianceId <= 0) {
                PlayerAlliance = null;
            }
            CurrentAllianceRankWodId = eventData.CurrentAllianceRankWodId;
            SetHasCreatedAlliance(eventData.HasCreatedAnyAlliance);
            HasEverBeenInAlliance = eventData.HasEverBeenInAlliance;
            // Persists the save after the alliance fields are updated and before
            // LoggedInPlayerAllianceEvent is announced.
            Systems.Get<ISave>().SaveToPersistentLocation();           
            EventsManager.SendEvent<LoggedInPlayerAllianceEvent>();
        }

        private void OnMetAllianceIncentivizedConditionEvent(MetAllianceIncentivizedConditionEvent eventData)
        {
            IncentivizedConditionsMet = true;
        }
        
        private void OnShowedConditionalIncentivizedEvent(ShowedConditionalIncentivizedEvent eventData)
        {
            ShowedConditionalIncentivizedScreen = true;
        }
        
        public bool IsPlayerInAlliance()
        {
            // Based on the id alone, so this is true right after a create or login event, before
            // any alliance data has been merged.
            return AllianceId > 0;
        }

        public bool IsAllianceLeader()
        {
            // Without a loaded PlayerAlliance this returns false. Otherwise the account's player
            // id is compared with the leader's id.
            if (PlayerAlliance != null)
            {
                return Systems.Get<AccountSystem>().PlayerId == PlayerAlliance.AllianceLeader.Id;
            }
            return false;
        }

        public Alliance GetAllianceCandidateById(long allianceId)
        {
            // Linear scan that returns the first candidate with a matching id, or null.
            for (int i = 0; i < this._allianceCandidatesList.Count; i++)
            {
                if (this._allianceCandidatesList[i].AllianceId == allianceId)
                {
                    return this._allianceCandidatesList[i];
                }    
            }
            
            return null;
        }

        /// <summary>
        /// Lookup order is the player's own alliance, then the known-alliance cache, then the
        /// candidate list, then the blocked list. The result is null when none match.
        /// </summary>
        public Alliance GetAlliance(long allianceId)
        {
            if (PlayerAlliance != null && PlayerAlliance.AllianceId == allianceId)
                return PlayerAlliance;
 
            // TryGetValue leaves alliance null on a miss, which lets the fallbacks below run.
            _allKnownAlliances.TryGetValue(allianceId, out var alliance);
            if (alliance == null)
                alliance = GetAllianceCandidateById(allianceId);
            if (alliance == null)
                alliance = AllianceRecruitmentHandler.GetBlockedAllianceById(allianceId);
            return alliance;
        }

        public string GetSymbolSpriteById(int wodId)
        {
            // Returns the durable's name formatted as an icon name. When the config has no durable
            // with that id, the helper's fallback symbol is returned.
            DurableWod durableMetadata = Balancing.GameConfig.GetItem<DurableWod>(GameConfig.Durables, wodId);
            Affixes affixes = Systems.Get<IAffixesHolder>().Affixes;
            if (durableMetadata != null)
            {
                return affixes.Icon.Format(durableMetadata.Name);
            }

            return AllianceHelper.AllianceSymbolFallback;
        }

        public List<Alliance> GetAllianceCandiadatesList()
        {
            return _allianceCandidatesList;
        }

        /// <summary>
        /// Builds UI entries, boxed as object, for candidates that are neither already blocked nor
        /// the player's own alliance, with a trailing argument of 0. For example, with candidates
        /// 3, 5 and 9, 5 blocked and the player in 9, only 3 is returned.
        /// </summary>
        public List<object> GetBlockableAllianceCandiadatesList()
        {
            var blockableAlliances = new List<object> ();
            for (int i = 0; i < _allianceCandidatesList.Count; i++) 
            {
                var blockedAlliance = AllianceRecruitmentHandler.BlockedAlliances.Find(alliance => alliance.AllianceId == _allianceCandidatesList[i].AllianceId);
                if (blockedAlliance == null && _allianceCandidatesList[i].AllianceId != AllianceId) 
                {
                    var allianceName = AllianceHelper.GenericNameTag.Text(_allianceCandidatesList[i].AllianceTag, _allianceCandidatesList[i].AllianceName);
                    blockableAlliances.Add(new AllianceRecruitEntryParameters(allianceName, _allianceCandidatesList[i].AllianceId, AllianceManageCandidateState.BlockAlliance, _allianceCandidatesList[i].AllianceSize.CurrentAllianceSize, 0));
                }
            }
            
            return blockableAlliances;
        }


        public int GetDefaultAllianceSymbol()
        {
            // Takes the first durable in config order that is a default-type alliance symbol, or 0
            // when there is none.
            DurableWod defaultAllianceSymbol = Array.Find(GameConfig.Durables, d => d.DurableCategory == DurableCategory.AllianceSymbol && d.DurableType == DurableType.Default);
            if (defaultAllianceSymbol != null)
            {
                return defaultAllianceSymbol.Id;
            }

            return 0;
        }
        public List<int> GetAllianceDurableIds()
        {            
            List<int> symbolIdList = new List<int>();
            // Uses the same filter as GetDefaultAllianceSymbol but collects every match in config
            // order, giving an empty list when none match.
            for (int i = 0; i < GameConfig.Durables.Length; i++) 
            {
                if (GameConfig.Durables[i].DurableCategory != DurableCategory.AllianceSymbol ||
                    GameConfig.Durables[i].DurableType != DurableType.Default) 
                {
                    continue;
                }
                symbolIdList.Add(GameConfig.Durables[i].Id); 
            }
            return symbolIdList;
        }

        public int GetAllianceHelpBadgeValue()
        {
            // The help badge counts requests from other players as returned by the help handler.
            return AllianceHelpHandler.GetOtherPlayerHelpRequests().Count;
        }

        public int GetAllianceApplicantsBadgeValue()
        {
            return (AllianceRecruitmentHandler.GetAppliedRecruitsCount());
        }

        public int GetAllianceInvitationsBadgeValue()
        {
            // The invitations badge is the candidate count, and it is not part of the overall
            // manage total.
            return GetAllianceCandiadatesList().Count;
        }

        public int GetAllianceOverallManageBadgeValue()
        {
            // Sums help, applicants and mobilization. For example, 2 help requests, 1 applicant, 1
            // defense and 3 rallies give 2 + 1 + (1 + 3) = 7.
            return GetAllianceHelpBadgeValue() + GetAllianceApplicantsBadgeValue() + GetAllianceMobilizationBadgeValue();
        }

        public int GetAllianceMobilizationBadgeValue()
        {
            return GetAllianceDefenseCount() + GetAllianceRallyCount();
        }

        public int GetAllianceDefenseCount()
        {
            var marchSystem = Systems.Get<MarchSystem>();
            var trackerSystem = Systems.Get<TrackerSystem>();
            // Counts marches that target a tracked player in this player's alliance, are rallies,
            // and are not marked allied. Targets unknown to the tracker are skipped.
            List<March> marches = marchSystem.GetMarches();
            int defenseCount = 0;
            for (int i = 0; i < marches.Count; i++)
            {
                var targetPlayer = trackerSystem.Get<Player>(marches[i].TargetPlayerId);
                
                if (targetPlayer != null && targetPlayer.AllianceId == AllianceId && 
                    !marchSystem.MarchHelper.IsMarchAllied(marches[i]) && marchSystem.IsRally(marches[i]))
                {
                    defenseCount++;
                }
            }
            return defenseCount;
        }

        public int GetAllianceRallyCount()
        {
            MarchSystem marchSystem = Systems.Get<MarchSystem>();
            // Counterpart to the defense count: it counts rallies that are marked allied.
            return marchSystem.CountMarchesThatMatch((March march) => marchSystem.IsRally(march) && marchSystem.MarchHelper.IsMarchAllied(march));
        }

        public int GetAllianceDefaultLanguageWodId()
        {
            var gameLocalizerSystem = Systems.Get<LanguageLocalizerSystem>();
            // Maps the device's system language to a language wod. When no wod matches, the
            // localizer's default language id is used.
            var languageISO = TrackingInfoHelper.SystemLanguage();
            var languageWodMetaData = gameLocalizerSystem.GetLanguageWod(languageISO); 
            if (languageWodMetaData != null)
            {
                return languageWodMetaData.Id;
            }

            return gameLocalizerSystem.GetDefaultLanguageWodId();
        }
    }
}
