/*
 * Reports player identity, level-ups, purchases and tutorial completion to the AppsFlyer service
 * in response to game events. AwakeSystem subscribes the handlers, and OnDestroy removes them. The
 * SDK is set up once, by whichever of a login success or a player id change arrives first, and
 * _isInited records that. Every customer id sent to the SDK comes from GetPlayerId, which combines
 * the inspector-set GameId and NetworkId, the server instance id and the numeric player id. Until
 * a ServerTrackingInstanceZoneIdsEvent arrives, _instanceId keeps its starting value of 1.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using PELSALIA.Millennium;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.CorePayments;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Systems = ElroRia.Moonshots.Shared.Systems;
using EventHandlerExtensionMethods = ElroRia.Moonshots.Shared.EventHandlerExtensionMethods;

namespace ElroRia.Millenium.Appsflyer
{
    public sealed class AppsFlyerSystem : MonoBehaviour, ISystem
    {
        /// <summary>
        /// Set by the first handler that initializes the SDK. Later player id changes then only
        /// switch the customer id.
        /// </summary>
        bool _isInited;

        [SerializeField]
        public string AppsFlyerDevKey = "YOUR_DEV_KEY";

        [SerializeField]
        public string AppsFlyerIOSAppId = "YOUR_APP_ID";

        [SerializeField]
        public string AppsFlyerAndroidAppId = "YOUR_PACKAGE_NAME";

        [SerializeField]
        public string AppsFlyerAndroidGCMProjectNumber = "YOUR_GCM_PROJECT_NUMBER";

        [SerializeField]
        public string GameId = "YOUR_GAME_ID";

        [SerializeField]
        public string NetworkId = "YOUR_NETWORK_ID";

        [SerializeField]
        public float _appstoreKoef = 0.7f;

        /// <summary>
        /// Part of every id built by GetPlayerId. It is replaced only by the server tracking event,
        /// and ids already sent to the SDK are not sent again when it changes.
        /// </summary>
        private int _instanceId = 1;

        public void AwakeSystem()
        {
            this.Listeners().Add<PlayerIdChangedEvent>(OnPlayerIdChangedEvent)
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent)
                .Add<CompleteFirstTimeExperienceEvent>(OnCompleteFirstTimeExperienceEvent)
                .Add<MiningRigLevelUpEvent>(OnMiningRigLevelUpEvent)
                .Add<PurchaseCompleteEvent>(OnPurchaseCompleteEvent)
                .Add<LoginOverExistingAccountEvent>(OnLoginOverExistingAccountEvent)
                .Add<ServerTrackingInstanceZoneIdsEvent>(OnServerTrackingInstanceZoneIdsEvent);
        }

        private void OnServerTrackingInstanceZoneIdsEvent(ServerTrackingInstanceZoneIdsEvent eventData)
        {
            _instanceId = eventData.ServerInstanceId;
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent loginSuccessEvent)
        {
            // Login success sets up the SDK but does not track an app launch. The player-id-change
            // path does both.
            if (!_isInited)
            {
                _isInited = true;
                InitializeSDK(GetActiveUserId());
            }
        }

        public void PostAwakeSystem()
        {
        }

        void OnPlayerIdChangedEvent(PlayerIdChangedEvent eventData)
        {
            var playerId = GetPlayerId(eventData.PlayerId);

            // On the first event the SDK is set up with the new id. On later events only the
            // customer id is switched, and both paths then track a launch.
            if (!_isInited)
            {
                _isInited = true;
                InitializeSDK(playerId);
                ElroRia.Moonshots.Shared.AppsFlyer.trackAppLaunch();
            }
            else
            {
                ElroRia.Moonshots.Shared.AppsFlyer.setCustomerUserID(playerId);
                ElroRia.Moonshots.Shared.AppsFlyer.trackAppLaunch();
            }
        }

        void OnLoginOverExistingAccountEvent(LoginOverExistingAccountEvent eventData)
        {
            // Before the SDK is set up, the account switch is ignored.
            if (_isInited)
            {
                var oldPlayerId = GetPlayerId(eventData.OldPlayerId);
                var newPlayerId = GetPlayerId(eventData.PlayerId);

                // The af_update event is sent while the old id is still active, so it is recorded
                // against the abandoned account. Only after that is the new id set and a launch
                // tracked.
                ElroRia.Moonshots.Shared.AppsFlyer.setCustomerUserID(oldPlayerId);

                var trackParametrs = new Dictionary<string, string>
                {
                    ["af_content_id"] = "Dead_user_id"
                };

                ElroRia.Moonshots.Shared.AppsFlyer.trackRichEvent("af_update", trackParametrs);

                ElroRia.Moonshots.Shared.AppsFlyer.setCustomerUserID(newPlayerId);
                ElroRia.Moonshots.Shared.AppsFlyer.trackAppLaunch();
            }
        }

        void InitializeSDK(string userId)
        {
            // The customer id is set before init, so the first tracked data already carries the
            // composed player id.
            ElroRia.Moonshots.Shared.AppsFlyer.setCustomerUserID(userId);
            ElroRia.Moonshots.Shared.AppsFlyer.setIsDebug(true);
            ElroRia.Moonshots.Shared.AppsFlyer.setAppID(AppsFlyerAndroidAppId);
            ElroRia.Moonshots.Shared.AppsFlyer.init(AppsFlyerDevKey, "AppsFlyerTrackerCallbacks");
        }

        void OnMiningRigLevelUpEvent(MiningRigLevelUpEvent eventData)
        {
            var trackParameters = new Dictionary<string, string>
            {
                ["af_level"] = eventData.Level.ToString()
            };

            ElroRia.Moonshots.Shared.AppsFlyer.trackRichEvent("af_level_achieved", trackParameters);
        }

        void OnPurchaseCompleteEvent(PurchaseCompleteEvent eventData)
        {
            // The event price is scaled by _appstoreKoef. With the default 0.7, a price of 10 is
            // reported as revenue 7.
            float revenue = eventData.Price * _appstoreKoef;

            var trackParametrs = new Dictionary<string, string>
            {
                ["af_currency"] = eventData.Currency,
                ["af_revenue"] = revenue.ToString(CultureInfo.InvariantCulture),
                ["af_quantity"] = "1",
            };

            ElroRia.Moonshots.Shared.AppsFlyer.trackRichEvent("af_purchase", trackParametrs);
        }

        void TrackTutorialComplete()
        {
            var trackParameters = new Dictionary<string, string>();
            ElroRia.Moonshots.Shared.AppsFlyer.trackRichEvent("af_tutorial_completion", trackParameters);
        }

        void OnCompleteFirstTimeExperienceEvent(CompleteFirstTimeExperienceEvent completeFirstTimeExperienceEvent)
        {
            TrackTutorialComplete();
        }

        void OnDestroy()
        {
            // Drops every subscription added in AwakeSystem, so a destroyed system receives no
            // further events.
            this.Listeners().RemoveAll();
        }

        private string GetActiveUserId()
        {
            return GetPlayerId(Systems.Get<AccountSystem>().PlayerId);
        }

        private string GetPlayerId(long playerId)
        {
            // Example: GameId "g", NetworkId "n", instance 1 and player 42 give "g-n-1-42".
            return string.Format("{0}-{1}-{2}-{3}", GameId, NetworkId, _instanceId, playerId);
        }
    }
}
