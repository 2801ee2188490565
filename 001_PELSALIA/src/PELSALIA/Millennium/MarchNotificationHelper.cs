/*
 * Turns march, screen and battle events into NotificationEvent sends, each identified by the Id of
 * a WodIdAsset assigned in the inspector. Client march updates carry old-march snapshots and go
 * through the three-argument SendPlayerMarchNotifications, which handles recalls and removals.
 * Server notices have no snapshots and use the two-argument overload, which handles creation,
 * returns, recalls and arrivals. Marches the local player does not own are routed to the NonPlayer
 * methods. Screen open/close events maintain _hasOpenedScreens, which IsMarchVisible combines with
 * map display and game state to suppress notifications for marches the player is currently looking
 * at.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium {
    public class MarchNotificationHelper : MonoBehaviour {

        /// <summary>
        /// Localized text used as the target name for GvgExclusiveLeviathanAttack marches whose
        /// InitialTargetPlayerId is 0, both when they return home and when they are recalled.
        /// </summary>
        [Header("Localization")]
        [SerializeField][NotNull] private LocalizationKey _mercenaryBaseKey = default;

        /// <summary>
        /// The Id of each asset below is passed to the NotificationEvent constructor; the fields
        /// are public, so other components can read the same ids.
        /// </summary>
        [Header("Wod Id")]
        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchBounceBack = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchCityReinforcementSuccess = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchEngagedInCombat = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchInstantReturn = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchInterception = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationCombatOccured = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchMiningCampSet = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchOcupationSuccess = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchOutboundJoinRally = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchRallyHit = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchRallyJoined = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchRallyReinforced = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchRecall = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchReinforcedSuccess = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchReturn = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMarchSuccesfulDelivery = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationMobilizationRallyCalled = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationScoutCompleted = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationScoutFailed = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationScoutIncoming = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationScoutRecalled = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationScoutReturned = default;

        [SerializeField][NotNull]
        public WodIdAsset NotificationScoutHit = default;

        /// <summary>
        /// These are cached in Start, except _worldMapHelper, which is cached one frame later by
        /// PostAwake.
        /// </summary>
        MarchSystem _marchSystem;
        WorldMapHelper _worldMapHelper;
        IGameStateTrackingSystem _gameStateTrackingSystem;

        /// <summary>
        /// True from a FirstScreenOpened event until the next LastScreenClosed event; it is read
        /// only by IsMarchVisible.
        /// </summary>
        bool _hasOpenedScreens;

        /// <summary>
        /// Caches systems and registers every event handler before scheduling PostAwake; OnDestroy
        /// removes all of these listeners.
        /// </summary>
        void Start() {
            _marchSystem = Systems.Get<MarchSystem>();
            _gameStateTrackingSystem = Systems.Get<IGameStateTrackingSystem>();

            this.Listeners()
                .Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent)
                .Add<ServerUpdateMarchesNoticeEvent>(OnServerUpdateNotice)
                .Add<ElroRia.Moonshots.Shared.FirstScreenOpened>(OnFirstScreenOpenedEvent)
                .Add<ElroRia.Moonshots.Shared.LastScreenClosed>(OnLastScreenClosed)
                .Add<BattleResultServerEvent>(OnBattleResultServerEvent);

            StartCoroutine(PostAwake());
        }

        /// <summary>
        /// GetPlayerName reads _worldMapHelper, so name-bearing notifications depend on this having
        /// run one frame after Start.
        /// </summary>
        IEnumerator PostAwake() {
            yield return 0;
            _worldMapHelper = Systems.Get<WorldMapSystem>().WorldMapHelper;
        }

        void OnDestroy() {
            this.Listeners().RemoveAll();
        }

        void OnLastScreenClosed(ElroRia.Moonshots.Shared.LastScreenClosed eventData) {
            _hasOpenedScreens = false;
        }

        void OnFirstScreenOpenedEvent(ElroRia.Moonshots.Shared.FirstScreenOpened eventData) {
            _hasOpenedScreens = true;
        }

        /// <summary>
        /// Battle results skip the visibility check and forward the server notice as extra data on
        /// the combat notification.
        /// </summary>
        void OnBattleResultServerEvent(BattleResultServerEvent eventData) {
            NotificationEvent notificationEvent = new NotificationEvent(NotificationCombatOccured.Id);
            notificationEvent.SetExtraNotificationdata(eventData.Notice);
            EventsManager.SendEvent(notificationEvent);
        }

        /// <summary>
        /// Client updates include OldMarches, so they take the overload that can read pre-update
        /// state; server notices below have no snapshots and use the two-argument overload.
        /// </summary>
        void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData) {
            SendPlayerMarchNotifications(eventData.UpdatedMarches, eventData.RemovedMarches, eventData.OldMarches);
        }

        void OnServerUpdateNotice(ServerUpdateMarchesNoticeEvent eventData) {
            SendPlayerMarchNotifications(eventData.AddedOrUpdatedMarches, eventData.RemovedMarches);
        }

        /// <summary>
        /// All three conditions must hold: the display manager shows the march, the game is on the
        /// world map, and no screen is open; callers skip notifications for marches that pass this
        /// test.
        /// </summary>
        protected bool IsMarchVisible(March march) {
            return _marchSystem.MarchDisplayManager.IsVisible(march.MarchData.Id) &&
                _gameStateTrackingSystem.GetCurrentGameState() == GameStateEnum.WORLD_MAP &&
                !_hasOpenedScreens;
        }

        private string GetPlayerName(long playerId) => _worldMapHelper.GetPlayerName(playerId, true);

        /// <summary>
        /// Returns at once for visible marches, so a visible player march forwarded here by
        /// SendPlayerMarchNotifications produces nothing. For a created march of either attack type
        /// that targets the local player, it sends an interception notice.
        /// </summary>
        public void SendNonPlayerMarchUpdatedNotifications(UpdatedMarch updatedMarch, March oldMarch = null) {


            March march = updatedMarch.March;
            MarchType marchType = march.MarchData.Type;
            // The local player id is fetched on every call and compared with target ids below.
            long playerId = Systems.Get<AccountSystem>().PlayerId;
            if (IsMarchVisible(march)) {
                return;
            }

            switch (updatedMarch.Reason) {
                case MarchUpdateReason.Created:
                    if (marchType == MarchType.BattleExclusiveDarkFortressAttack && march.TargetPlayerId == playerId) {
                        EventsManager.SendEvent(new NotificationEvent(NotificationMarchInterception.Id));
                    }
                    if (marchType == MarchType.GvgExclusiveLeviathanAttack && march.TargetPlayerId == playerId) {
                        EventsManager.SendEvent(new NotificationEvent(NotificationMarchInterception.Id));
                    }
                    break;
            }
            
            // This check ignores the update reason. Example: a Leviathan march owned by player 7
            // was initially aimed at us, is now returning, and its old snapshot targeted us; it
            // sends NotificationScoutHit with the old target's name and player 7's name.
            if (marchType == MarchType.GvgExclusiveLeviathanAttack && march.InitialTargetPlayerId == playerId) {
                if( _marchSystem.IsMarchReturning(march) && oldMarch is not null && oldMarch.TargetPlayerId == playerId) {
                    string scoutPlayerName = GetPlayerName(march.MarchData.PlayerId);
                    var targetName = _marchSystem.MarchLocalizationHelper.GetMarchTargetName(oldMarch);
                    EventsManager.SendEvent(new NotificationEvent(NotificationScoutHit.Id, targetName.Text(), scoutPlayerName));
                } 
            }
        }

        /// <summary>
        /// TargetMarchId comes from the snapshot, but the related march is looked up in the current
        /// march system, so no notice is sent once that march is gone.
        /// </summary>
        public void SendNonPlayerMarchRemovedNotifications(RemovedMarch removedMarch, March oldMarch) {
            March relatedMarch = _marchSystem.GetMarch(oldMarch.TargetMarchId);
            switch (removedMarch.Reason) {
                case MarchRemovalReason.TargetPlayerNoTerritory:
                case MarchRemovalReason.NoUnitsLeft:
                    // This fires only when another player's march ran out of units, or its target
                    // lost territory, while joined to a rally that IsPlayerMarch accepts; the
                    // notice names the removed march's owner.
                    if (relatedMarch is not null && _marchSystem.IsRally(relatedMarch) && _marchSystem.IsPlayerMarch(relatedMarch)) {
                        var playerName = GetPlayerName(oldMarch.MarchData.PlayerId);
                        EventsManager.SendEvent(new NotificationEvent(NotificationMarchRallyReinforced.Id, playerName));
                    }
                    break;
            }
        }

        /// <summary>
        /// The updated loop sends non-player and visible marches to the non-player path; player
        /// marches produce a notice only on Recalled. The removed loop reads each removed march
        /// from oldMarches by MarchId and branches on the removal reason.
        /// </summary>
        public void SendPlayerMarchNotifications(List<UpdatedMarch> updatedMarches, List<RemovedMarch> removedMarches, Dictionary<long, March> oldMarches) {

            for (int i = 0; i < updatedMarches.Count; i++) {
                March march = updatedMarches[i].March;
                MarchType marchType = march.MarchData.Type;

                if (!_marchSystem.IsPlayerMarch(march) || IsMarchVisible(march)) {
                    SendNonPlayerMarchUpdatedNotifications(updatedMarches[i], oldMarches[march.MarchData.Id]);
                    continue;
                }

                switch (updatedMarches[i].Reason) {
                    case MarchUpdateReason.Recalled:
                        // Mobilization types are excluded here; their recall is reported by the
                        // server-notice overload as a rally-called notice.
                        if (marchType != MarchType.MobilizationAttack && marchType != MarchType.MobilizationEvacuation) {
                            long marchId = updatedMarches[i].March.MarchData.Id;
                            // The position comes from the pre-update snapshot, so it guards both a
                            // missing key and a null entry before reading it.
                            if (oldMarches.ContainsKey(marchId)) {
                                March oldMarch = oldMarches[marchId];
                                if (oldMarch != null) {
                                    WorldMapCoordinates targetPosition = _marchSystem.GetTargetPosition(oldMarch);
                                    EventsManager.SendEvent(new NotificationEvent(NotificationMarchRecall.Id, targetPosition.DisplayString));
                                }                           
                            }

                        }
                        break;
                }
            }

            for (int i = 0; i < removedMarches.Count; i++) {

                March removedMarch = oldMarches[removedMarches[i].MarchId];
                // A null snapshot gives nothing to inspect, so the removal is skipped.
                if (removedMarch is null) {
                    continue;
                }

                if (!_marchSystem.IsPlayerMarch(removedMarch)) {
                    SendNonPlayerMarchRemovedNotifications(removedMarches[i], removedMarch);
                    continue;
                }

                // This is the current march that the removed one targeted; it decides whether the
                // notice says rally joined or reinforcement succeeded.
                March relatedMarch = _marchSystem.GetMarch(removedMarch.TargetMarchId);
                switch (removedMarches[i].Reason) {
                    case MarchRemovalReason.NoUnitsLeft:
                    case MarchRemovalReason.TargetPlayerNoTerritory:
                        // Among player marches, only those that also pass IsOwnMarch notify; the
                        // rest of this case sends nothing.
                        if (_marchSystem.IsOwnMarch(removedMarch)) {
                            if (relatedMarch is not null && _marchSystem.IsRally(relatedMarch)) {
                                EventsManager.SendEvent(new NotificationEvent(NotificationMarchRallyJoined.Id));
                            } else {
                                EventsManager.SendEvent(new NotificationEvent(NotificationMarchReinforcedSuccess.Id));
                            }
                        }
                        break;
                    case MarchRemovalReason.ReturnedHome:
                        // For a returning Leviathan march with InitialTargetPlayerId 0, the
                        // mercenary text is used; otherwise the initial target's player name is
                        // looked up. Every other march type gets the generic return notice.
                        if (removedMarch.MarchData.Type == MarchType.GvgExclusiveLeviathanAttack) {
                            string targetPlayerName = removedMarch.InitialTargetPlayerId == 0 ? _mercenaryBaseKey.Text() : GetPlayerName(removedMarch.InitialTargetPlayerId);

                            EventsManager.SendEvent(new NotificationEvent(NotificationScoutReturned.Id, targetPlayerName));
                        } else
                            EventsManager.SendEvent(new NotificationEvent(NotificationMarchReturn.Id));
                        break;
                    case MarchRemovalReason.MarchTravelDurationExceeded:
                        if (removedMarch.MarchData.Type == MarchType.GvgExclusiveLeviathanAttack) {
                            // Unlike the return case, the name comes from the current
                            // TargetPlayerId, and only Leviathan marches report this reason.
                            string targetPlayerName = GetPlayerName(removedMarch.TargetPlayerId);
                            EventsManager.SendEvent(new NotificationEvent(NotificationScoutFailed.Id, targetPlayerName));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// With no snapshots, every notice here uses the march's current state. Non-player and
        /// visible marches are skipped outright rather than routed to the non-player path.
        /// </summary>
        public void SendPlayerMarchNotifications(List<UpdatedMarch> updatedMarches, List<RemovedMarch> removedMarches) {
            for (int i = 0; i < updatedMarches.Count; i++) {
                March march = updatedMarches[i].March;
                MarchType marchType = march.MarchData.Type;

                if (!_marchSystem.IsPlayerMarch(march) || IsMarchVisible(march)) {
                    continue;
                }

                switch (updatedMarches[i].Reason) {
                    case MarchUpdateReason.Created:

                        // Only evacuation marches announce creation, as joining a rally.
                        if (marchType == MarchType.MobilizationEvacuation) {
                            EventsManager.SendEvent(new NotificationEvent(NotificationMarchOutboundJoinRally.Id));
                        }
                        break;
                    case MarchUpdateReason.InstantReturn:
                        EventsManager.SendEvent(new NotificationEvent(NotificationMarchInstantReturn.Id));
                        break;
                    case MarchUpdateReason.Bounced:
                        EventsManager.SendEvent(new NotificationEvent(NotificationMarchBounceBack.Id));
                        break;
                    // Deployment reports occupation at the target position, Mining reports a camp,
                    // and evacuation reports joining a rally; other types send nothing.
                    case MarchUpdateReason.Returning:
                        if (marchType == MarchType.Deployment) {
                            WorldMapCoordinates targetPosition = _marchSystem.GetTargetPosition(updatedMarches[i].March);
                            EventsManager.SendEvent(new NotificationEvent(NotificationMarchOcupationSuccess.Id, targetPosition.DisplayString));
                        } else if (marchType == MarchType.Mining) {
                            EventsManager.SendEvent(new NotificationEvent(NotificationMarchMiningCampSet.Id));
                        } else if (marchType == MarchType.MobilizationEvacuation) {
                            EventsManager.SendEvent(new NotificationEvent(NotificationMarchRallyJoined.Id));
                        }
                        break;
                    // The two checks test different march types, so at most one notice is sent.
                    // The Leviathan branch falls back to the mercenary text when the initial
                    // target id is 0.
                    case MarchUpdateReason.Recalled:
                        if (marchType == MarchType.GvgExclusiveLeviathanAttack) {
                            string targetPlayerName = march.InitialTargetPlayerId == 0 ? _mercenaryBaseKey.Text() : GetPlayerName(march.InitialTargetPlayerId);

                            EventsManager.SendEvent(new NotificationEvent(NotificationScoutRecalled.Id,targetPlayerName ));
                        }
                        if (marchType == MarchType.MobilizationAttack || marchType == MarchType.MobilizationEvacuation) {
                            string initialTargetPlayerName = GetPlayerName(updatedMarches[i].March.InitialTargetPlayerId);
                            EventsManager.SendEvent(new NotificationEvent(NotificationMobilizationRallyCalled.Id, initialTargetPlayerName));
                        }
                        break;
                    // Each check tests distinct march types, so at most one notice is sent. Both
                    // engaged-in-combat branches share an id but pass different text: the march's
                    // position for defense-center swaps, and the owner's name for mobilization
                    // marches.
                    case MarchUpdateReason.Arrived:
                        if (marchType == MarchType.GvgExclusiveLeviathanAttack) {
                            string playerName = GetPlayerName(march.TargetPlayerId);
                            EventsManager.SendEvent(new NotificationEvent(NotificationScoutCompleted.Id, playerName));
                        }

                        if (marchType == MarchType.Resource) {
                            EventsManager.SendEvent(new NotificationEvent(NotificationMarchSuccesfulDelivery.Id));
                        }

                        if (marchType == MarchType.DefenseCenterSwapSwap || marchType == MarchType.DefenseCenterSwapReturn) {
                            var targetMarchPosition = _marchSystem.GetMarchPosition(updatedMarches[i].March.MarchData.Id).DisplayString;
                            EventsManager.SendEvent(new NotificationEvent(NotificationMarchEngagedInCombat.Id, targetMarchPosition));
                        }
                        
                        if (marchType == MarchType.MobilizationAttack || marchType == MarchType.MobilizationEvacuation) {
                            string playerName = GetPlayerName(updatedMarches[i].March.MarchData.PlayerId);
                            EventsManager.SendEvent(new NotificationEvent(NotificationMarchEngagedInCombat.Id, playerName ));
                        }
                        break;
                }
            }
        }
    }
}
