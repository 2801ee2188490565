/*
 * Drives client-side quest presentation as a MonoBehaviour. On start it registers itself with the
 * quest system, caches the stats, consumables, localization and affix systems, and exposes limits
 * and ids set in the inspector. After login a per-tick timer runs: if no interstitial widget has
 * appeared within the timeout while the player is in their base, it requests the recommended-quest
 * animation. An interstitial that closes early triggers the same request instead. It also builds
 * reward notifications, folding any pending notification with the same id into the new one before
 * sending it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Missions;
using PELSALIA.Millennium;
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.Notifications;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Units;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Payments.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Moonshots.Millenium.Notifications;
using Affixes = PELSALIA.Millennium.Affixes;
using ConsumablesSystem = ElroRia.Moonshots.Millenium.Consumables.ConsumablesSystem;
using IAffixesHolder = PELSALIA.Millennium.IAffixesHolder;

namespace ElroRia.Millenium.Quest
{
    public class QuestSystemHelper : MonoBehaviour
    {
        /// <summary>
        /// Payload attached to each reward notification, so that a later call with the same
        /// NotificationId can find it and merge its rewards.
        /// </summary>
        public class RewardsNotificationData
        {
            public int NotificationId;
            public List<Quantity> Rewards;
        }

        /// <summary>
        /// Exposed read-only through CollectCompletedQuestHintCap and
        /// CollectCompletedQuestHintUntilBaseLevel; nothing else in this class reads these two
        /// values.
        /// </summary>
        [SerializeField] private int _collectCompletedQuestHintCap = 5;
        [SerializeField] private int _collectCompletedQuestHintUntilBaseLevel = 10;
        /// <summary>
        /// Rich-text markup written between consecutive rewards in the notification text.
        /// </summary>
        [SerializeField] private string _rewardNotificationSeparator = "<color=yellow> / </color>";
        /// <summary>
        /// Returned by GetRewardName when an id is found in neither the stats nor the consumables
        /// system.
        /// </summary>
        [SerializeField] private string _rewardNameUnknown = "UNKNOWN";
        public int DoneCategoryEntryMaxCount = 5;
        public int RecommendedCategoryEntryMaxCount = 3;
        public int CategoryEntryMaxCount = 5;
        public int DescriptionHintDurationMax = 15;
        public int DescriptionHintDurationMin = 5;
        public int DescriptionQuestDurationMin = 10;
        public int DescriptionQuestDurationMax = 30;
        /// <summary>
        /// Number of fallback ticks to wait for an interstitial before showing the
        /// recommended-quest animation directly. It is also the cutoff used by the widget-closed
        /// path.
        /// </summary>
        public int InterstitialTimeOut = 5;
        /// <summary>
        /// One event instance, reused for every send from both animation paths.
        /// </summary>
        private PELSALIA.Millennium.PlayShowRecommendedQuestAnimation _playShowRecommendedQuestAnimation = new PELSALIA.Millennium.PlayShowRecommendedQuestAnimation();

        [SerializeField] private WodIdAsset _recommendedCategoryWodId;
        [SerializeField] private WodIdAsset _doneCategoryWodId;
        [SerializeField] private WodIdAsset _baseLevelStatWodId;
        [SerializeField] private LocalizationKey _proportionalValue;
        [SerializeField] private LocalizationKey _rewardMightLocalizationKey;
        [SerializeField] private LocalizationKey _rewardExperienceLocalizationKey;
        [SerializeField] public WodIdAsset RewardBaseQuestMightyId;
        [SerializeField] public WodIdAsset RewardMightId;
        [SerializeField] public WodIdAsset RewardExperienceId;
        /// <summary>
        /// Rewards with these ids are left out of the notification text but remain in the stored,
        /// merged reward list.
        /// </summary>
        [SerializeField] public List<WodIdAsset> RewardNotificationExceptions;

        [SerializeField] public List<MissionState> MissionStateDisplayOrder;

        private UpdateHandler _updateHandler;
        /// <summary>
        /// Counts fallback ticks since login and is never reset in this class, so the timeout
        /// window opens only once.
        /// </summary>
        private int _currentInterstitialTimer;
        private bool _isInterstitialWidgetDisplayed;
        /// <summary>
        /// Kept current by OnGameStateChangedEvent; both animation paths require it to equal
        /// PLAYER_BASE.
        /// </summary>
        private PELSALIA.Millennium.GameStateEnum _currentGameState;
        private bool IsInPlayerBase
        {
            get { return _currentGameState == PELSALIA.Millennium.GameStateEnum.PLAYER_BASE; }
        }

        private QuestsSystem _questSystem;
        private MillenniumStatsSystem _statsSystem;
        private ConsumablesSystem _consumablesSystem;
        private MillenniumLocalizationSystem _localizationSystem;
        private Affixes _affixes;

        private void Start()
        {
            // Calls InterstitalTimeOutFallback with an interval of 1. The handler is created here
            // but not started until LoginSuccessEvent arrives.
            _updateHandler =
                this.CreateUpdateHandler(InterstitalTimeOutFallback, 1);
            _questSystem = Systems.Get<QuestsSystem>();
            // Hands this instance to the quest system so it can read the tuning values exposed
            // here.
            _questSystem.SetQuestSystemHelper(this);
            _statsSystem = Systems.Get<MillenniumStatsSystem>();
            _consumablesSystem = Systems.Get<ConsumablesSystem>();
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            _affixes = Systems.Get<PELSALIA.Millennium.IAffixesHolder>().Affixes;

            this.Listeners()
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent)
                .Add<GameStateChangedEvent>(OnGameStateChangedEvent)
                .Add<OnInterstitialWidgetClosedEvent>(OnInterstitialWidgetClosedEvent)
                .Add<OnInterstitialWidgetDisplayedEvent>(OnInterstitialWidgetDisplayedEvent)
                .Add<AllianceJoinedAttemptEvent>(OnAllianceJoinedAttemptEvent);
        }

        private void OnDestroy()
        {
            // Unsubscribes every listener added in Start and stops the timer, so no callback
            // reaches a destroyed component.
            this.Listeners().RemoveAll();
            _updateHandler.StopUpdate();
        }

        public int RecommendedCategoryWodId
        {
            get { return _recommendedCategoryWodId.Id; }
        }

        public int DoneCategoryWodId
        {
            get { return _doneCategoryWodId.Id; }
        }

        public int BaseLevelStatWodId
        {
            get { return _baseLevelStatWodId.Id; }
        }

        public string LocalizationProportionalKey
        {
            get { return _proportionalValue.Key; }
        }

        public string RewardMightLocalizationKey
        {
            get { return _rewardMightLocalizationKey.Key; }
        }

        public string RewardExperienceLocalizationKey
        {
            get { return _rewardExperienceLocalizationKey.Key; }
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            _updateHandler.StartUpdate();
        }

        private void OnInterstitialWidgetClosedEvent(OnInterstitialWidgetClosedEvent eventData)
        {
            // The widget stopped the fallback timer when it was displayed, so the animation must
            // be requested here if the widget closed within the timeout and the player is in the
            // base.
            if (_currentInterstitialTimer <= InterstitialTimeOut && IsInPlayerBase)
            {
                EventsManager.SendEvent(_playShowRecommendedQuestAnimation);
                ShowRecommendedAnimation = true;
            }
        }

        private void OnInterstitialWidgetDisplayedEvent(OnInterstitialWidgetDisplayedEvent eventData)
        {
            // Setting this flag stops the fallback from ever firing, and the timer stops; the
            // closed handler takes over from here.
            _isInterstitialWidgetDisplayed = true;
            _updateHandler.StopUpdate();
        }

        private void OnAllianceJoinedAttemptEvent(AllianceJoinedAttemptEvent eventData)
        {
            // Only a successful join sends OpenMissionsQueryEvent; a failed attempt does nothing.
            if (eventData.JoiningSuccessful)
            {
                EventsManager.SendEvent(new OpenMissionsQueryEvent());
            }
        }

        private void OnGameStateChangedEvent(GameStateChangedEvent eventData)
        {
            _currentGameState = eventData.ActiveGameState;
        }

        /// <summary>
        /// Set to true by either animation path and never reset anywhere in this class.
        /// </summary>
        public bool ShowRecommendedAnimation { get; private set; }

        public int CollectCompletedQuestHintCap
        {
            get { return _collectCompletedQuestHintCap; }
        }

        public int CollectCompletedQuestHintUntilBaseLevel
        {
            get { return _collectCompletedQuestHintUntilBaseLevel; }
        }

        private void InterstitalTimeOutFallback()
        {
            _currentInterstitialTimer++;
            // With InterstitialTimeOut 5, ticks 1 to 5 do nothing and tick 6 (6 > 5) fires if no
            // interstitial appeared. Outside the base the timer keeps counting and fires on the
            // first tick back in the base.
            if (_currentInterstitialTimer > InterstitialTimeOut && !_isInterstitialWidgetDisplayed && IsInPlayerBase)
            {
                EventsManager.SendEvent(_playShowRecommendedQuestAnimation);
                ShowRecommendedAnimation = true;
                _updateHandler.StopUpdate();
            }
        }

        /// <summary>
        /// The caller's rewards list is changed in place: old rewards are merged into it, and it
        /// becomes the new notification's payload.
        /// </summary>
        public void ShowRewardsNotification(int notificationId, List<Quantity> rewards)
        {
            var notificationSystem = Systems.Get<NotificationSystem>();
            var oldNotification = notificationSystem.Find(notification =>
            {
                var populationData = notification.CustomData as RewardsNotificationData;
                return populationData != null && populationData.NotificationId == notificationId;
            });

            // Absorbs an older notification with the same id and removes it, leaving one per id.
            // Example: old {gold 100, wood 20} plus new {gold 50} becomes {gold 150, wood 20}.
            if (oldNotification != null)
            {
                var oldRewards = ((RewardsNotificationData) oldNotification.CustomData).Rewards;
                for (int i = 0; i < oldRewards.Count; i++)
                {
                    AddReward(rewards, oldRewards[i]);
                }
                // Removes the match by reference, so other notifications with equal content are
                // left alone.
                notificationSystem.Remove(n => n == oldNotification);
            }

            var sb = new StringBuilder();
            for (int i = 0; i < rewards.Count; i++)
            {
                if (ShouldIgnoreRewardInNotification(rewards[i].WodId))
                {
                    continue;
                }

                var rewardName = GetRewardName(rewards[i].WodId);
                var rewardAmount = _localizationSystem.Number(rewards[i].Amount);

                sb.Append(rewardAmount).Append(" ").Append(rewardName);
                // The separator depends only on list position, so it is still written when the
                // next entry is an ignored id.
                if (i + 1 < rewards.Count)
                {
                    sb.Append(_rewardNotificationSeparator);
                }

            }

            var notificationData = new RewardsNotificationData()
            {
                NotificationId = notificationId,
                Rewards = rewards,
            };

            // The empty third argument is passed as is. The attached payload is what the next call
            // for this id searches for.
            EventsManager.SendEvent(new NotificationEvent(notificationId,sb.ToString(), string.Empty)
                .SetExtraNotificationdata(notificationData));
        }

        /// <summary>
        /// Merges by WodId. A match has the old amount added to that Quantity in place; otherwise
        /// the old Quantity object itself is appended.
        /// </summary>
        private void AddReward(List<Quantity> rewards, Quantity oldReward)
        {
            var reward = rewards.Find(reward => reward.WodId == oldReward.WodId);
            if (reward != null)
            {
                reward.Amount += oldReward.Amount;
            }
            else
            {
                rewards.Add(oldReward);
            }
        }

        public bool ShouldIgnoreRewardInNotification(int id)
        {
            return RewardNotificationExceptions.Exists(wodIdAsset => wodIdAsset.Id == id);
        }

        public string GetRewardName(int rewardId)
        {
            // Stats are checked first, so an id known to both systems gets its stat name. Stat
            // names go through the Name affix before localization; consumable names are localized
            // as they are.
            if (_statsSystem.GetStatWodById(rewardId) != null)
            {
                var rewardKey = _affixes.Name.Format(_statsSystem.GetStatWodById(rewardId).Name);
                return _localizationSystem.Text(rewardKey);
            }

            if (_consumablesSystem.GetName(rewardId) != null)
            {
                return _localizationSystem.Text(_consumablesSystem.GetName(rewardId));
            }

            return _rewardNameUnknown;
        }
    }
}
