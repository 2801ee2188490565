/*
 * Turns game events into analytics records: Initialize subscribes one handler per event type, and
 * each handler either updates cached state (game state, zone and instance ids) or calls a Send
 * method that fills a tracking-service event with shared ids and passes it to Track. The session
 * number and session type are worked out once from saved values and the client version, then
 * reused by later events. Shop tracking keeps state: a shop click resets the funnel step counter
 * and stamps the click time, and later funnel and loaded events report their step index and
 * elapsed time against that stamp.
 */
using System;
using System.Collections;
using System.Globalization;
using Elroria;
using Elroria.Core.Tracking;
using ElroRia.Millenium.Inputs.World;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreTracking;
using ElroRia.Moonshots.Millennium.Tracking;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Tracking
{
    public class MillenniumCoreTrackingSystem : CoreTrackingSystem
    {
        /// <summary>
        /// Builds where Debug.isDebugBuild is true return a different network id from release
        /// builds.
        /// </summary>
        public override int NetworkId
        {
            get
            {
                if (Debug.isDebugBuild)
                {
                    return 77;
                }
                
                return 72;
            }
        }

        /// <summary>
        /// Default zone id, used until a ServerTrackingInstanceZoneIdsEvent replaces it; events
        /// tracked before that carry this default.
        /// </summary>
        private int _zoneId = 771;

        public override int ZoneId => _zoneId;

        /// <summary>
        /// Default instance id, replaced by the same server event as the zone id.
        /// </summary>
        private int _instanceId = 1;

        protected override int InstanceId => _instanceId;

        /// <summary>
        /// True only for an id other than 0 and -1; PlayerId yields 0 when nothing is stored, so a
        /// fresh install is invalid until an id is saved.
        /// </summary>
        private bool ValidPlayerId
        {
            get
            {
                var playerId = this.PlayerId;
                return playerId != 0 && playerId != -1;
            }
        }

        /// <summary>
        /// Read from the save system on every access rather than cached, so an id saved elsewhere
        /// is picked up by the next event; 0 when the key is missing.
        /// </summary>
        protected override long PlayerId
        {
            get
            {
                long localPlayerId = 0;
                if (Systems.Get<ISave>().Load<long>("PlayerId", ref localPlayerId))
                    return localPlayerId;
                return 0;
            }
        }

        public override string AccountHash
        {
            get { return TrackingInfoHelper.AccountHash(); }
        }

        /// <summary>
        /// Starts at the enum's default value, so a first GameStateChangedEvent carrying that same
        /// value sends no view change.
        /// </summary>
        private PELSALIA.Millennium.GameStateEnum _currentGameState;

        public override string GameState
        {
            get { return _currentGameState.ToString(); }
        }

        /// <summary>
        /// -1 means not yet computed; IncreaseSessionAndUpdateVersion replaces it with a count
        /// starting at 1.
        /// </summary>
        private int _sessionCount = -1;

        public override int SessionCount
        {
            get
            {
                // Computes the count lazily if it is read before Initialize; the -1 guard inside
                // the called method keeps later reads from incrementing the saved count again.
                if (_sessionCount == -1)
                {
                    IncreaseSessionAndUpdateVersion();
                }

                return _sessionCount;
            }
        }

        /// <summary>
        /// Minute marks for timed play funnels; SendTimedFunnel multiplies each by 60, so 0.5 waits
        /// 30 seconds and 60 waits an hour.
        /// </summary>
        private float[] _funnelTimes =
        {
            0.5f,
            1,
            2,
            5,
            10,
            15,
            30,
            45,
            60
        };

        /// <summary>
        /// {0} is empty or "_POST_TUT" and {1} is the minute value, giving for example
        /// PLAY_TIME_0.5_MINUTE or PLAY_TIME_POST_TUT_15_MINUTE.
        /// </summary>
        private string _timedFunnelStateNameFormat = "PLAY_TIME{0}_{1}_MINUTE";
        private const string SPLASH_TO_PLAYER_BASE = "SplashToPlayerBase";

        public override IPromise Initialize()
        {
            IPromise promise = base.Initialize();
            this.Listeners()
                .Add<PELSALIA.Millennium.PlayerIdChangedEvent>(OnPlayerIdChangedEvent)
                .Add<PELSALIA.Millennium.GameStateChangedEvent>(OnGameStateChanged)
                .Add<ScenesLoadedEvent>(OnSceneLoaded)
                .Add<StartupLoadingEvent>(OnStartupLoading)
                .Add<PerformanceMeasurmentEvent>(OnPerformanceMeasurment)
                .Add<PELSALIA.Millennium.StartTutorialEvent>(OnStartTutorialEvent)
                .Add<PELSALIA.Millennium.TutorialEndedEvent>(OnTutorialEndedEvent)
                .Add<PELSALIA.Millennium.TutorialTrackingEvent>(OnTutorialTrackingEvent)
                .Add<PELSALIA.Millennium.ShopClickTrackingEvent>(OnShopClickedEvent)
                .Add<PELSALIA.Millennium.ShopLoadedTrackingEvent>(OnShopLoadedEvent)
                .Add<PELSALIA.Millennium.ShopFunnelTrackingEvent>(OnShopFunnelEvent)
                .Add<PELSALIA.Millennium.FeedbackFunnelTrackingEvent>(OnFeedbackFunnelTrackingEvent)
                .Add<ServerTrackingInstanceZoneIdsEvent>(OnServerTrackingInstanceZoneIdsEvent);

            // Session count and session type are settled here, before the app-start funnel; the
            // base promise is returned without waiting for either.
            IncreaseSessionAndUpdateVersion();
            
            
            SendClientFunnel("LOADING_STEP_APP_START");
            
            return promise;
        }

        private void OnStartupLoading(StartupLoadingEvent startupLoadingEvent)
        {
            // Reported as a view change, so SendChangeView drops it if no valid player id is saved
            // yet.
            SendChangeView(startupLoadingEvent.DeltaTime, SPLASH_TO_PLAYER_BASE);
        }
        
        private void OnPlayerIdChangedEvent(PELSALIA.Millennium.PlayerIdChangedEvent playerIdChangedEvent)
        {
            // Only calculate new account hash when we signed in, and there was a real player id change
            if (playerIdChangedEvent.OldPlayerId != 0)
            {
                TrackingInfoHelper.RegenerateAccountHash();
            }
        }
		
        private void OnGameStateChanged(PELSALIA.Millennium.GameStateChangedEvent changeGameStateEvent)
        {
            // Repeated events for the current state are ignored, so each distinct state change is
            // reported once, with a loading time of 0.
            if (_currentGameState != changeGameStateEvent.ActiveGameState)
            {
                _currentGameState = changeGameStateEvent.ActiveGameState;

                SendChangeView(0, _currentGameState.ToString());
            }
        }

        private void OnSceneLoaded(ScenesLoadedEvent scenesLoadedEvent)
        {
            // Send first funnel events
            for (int i = 0; i < _funnelTimes.Length; ++i)
                StartCoroutine(SendTimedFunnel(_funnelTimes[i]));
        }

        private void OnPerformanceMeasurment(PerformanceMeasurmentEvent performanceMeasurmentEvent)
        {
            SendFpsAndMemory(performanceMeasurmentEvent);
        }
        
        private void OnStartTutorialEvent(PELSALIA.Millennium.StartTutorialEvent eventData)
        {
            SendTutorialClientFunnel("TUTORIAL_START");
        }

        private void OnTutorialEndedEvent(PELSALIA.Millennium.TutorialEndedEvent eventData)
        {
            SendTutorialClientFunnel("TUTORIAL_END");
            
            // Send timed funnel events after tutorial ended
            for (int i = 0; i < _funnelTimes.Length; ++i)
                StartCoroutine(SendTimedFunnel(_funnelTimes[i], true));
        }

        private void OnTutorialTrackingEvent(PELSALIA.Millennium.TutorialTrackingEvent eventData)
        {
            // The state name from the event is used unchanged as the funnel label.
            SendTutorialClientFunnel(eventData.GameStateName);
        }
        
        private void OnShopClickedEvent(PELSALIA.Millennium.ShopClickTrackingEvent shopClickTrackingEvent)
        {
            SendShopClick(shopClickTrackingEvent.Source);
        }

        private void OnShopLoadedEvent(PELSALIA.Millennium.ShopLoadedTrackingEvent shopLoadedTrackingEvent)
        {
            SendShopLoaded();
            // Elapsed time is measured against the stamp taken in SendShopClick; before any click
            // the stamp is 0 and the raw Timestamp() value is sent.
            SendShopFunnel(ShopStep.view_loaded, String.Empty, Timestamp() - _shopClickTimeStamp);
        }

        private void OnShopFunnelEvent(PELSALIA.Millennium.ShopFunnelTrackingEvent shopFunnelTrackingEvent)
        { 
            // Checkout steps also emit a separate CheckOut event before the generic funnel record.
            if (shopFunnelTrackingEvent.ShopStep == ShopStep.checkout)
            {
                SendShopCheckout();
            }
            SendShopFunnel(shopFunnelTrackingEvent.ShopStep, shopFunnelTrackingEvent.Parameter, Timestamp() - _shopClickTimeStamp);
        }

        private void OnFeedbackFunnelTrackingEvent(PELSALIA.Millennium.FeedbackFunnelTrackingEvent eventData)
        {
            SendFeedback(eventData.FeedbackText, eventData.FeedbackSource);
        }
        
        private void OnServerTrackingInstanceZoneIdsEvent(ServerTrackingInstanceZoneIdsEvent eventData)
        {
            // Later events use these server-provided ids; anything sent before this event carried
            // the defaults.
            _instanceId = eventData.ServerInstanceId;
            _zoneId = eventData.ServerZoneId;
        }
        
        /// <summary>
        /// Coroutine: WaitForSeconds counts scaled game time, so a changed Time.timeScale stretches
        /// or shortens the wait.
        /// </summary>
        private IEnumerator SendTimedFunnel(float time, bool afterTutorial = false)
        {
            yield return new WaitForSeconds(time * 60.0f);

            // The invariant "0.####" format keeps a dot separator and drops trailing zeros: 0.5
            // gives "0.5" and 15 gives "15".
            string stgTime = time.ToString("0.####",  CultureInfo.InvariantCulture);
            
            string funnelState = String.Format(_timedFunnelStateNameFormat, afterTutorial? "_POST_TUT"  : String.Empty, stgTime);
            
            SendClientFunnel(funnelState);
        }

        private void SendFpsAndMemory(PerformanceMeasurmentEvent performanceMeasurmentEvent)
        {
            // Copies one measurement window into an FPSAndMemoryUsage event; the FPS statistics go
            // as strings, the memory values as ints, and Memory_usage repeats the mean.
            var eventData = _trackingService.GetEvent<ElroRia.Moonshots.Millennium.Tracking.FPSAndMemoryUsage>();
            eventData.Timestamp = Timestamp();
            eventData.Client_trigger_name = "None";
            eventData.GameId = GameId;
            eventData.InstanceId = InstanceId;
            eventData.ZoneId = ZoneId;
            eventData.PlayerId = PlayerId.ToString();
            eventData.NetworkId = NetworkId;
            eventData.Fps = performanceMeasurmentEvent.fps;
            eventData.Fps_avg = performanceMeasurmentEvent.meanFps.ToString();
            eventData.Fps_max = performanceMeasurmentEvent.maxFps.ToString();
            eventData.Fps_min = performanceMeasurmentEvent.minFps.ToString();
            eventData.Memory_avg = performanceMeasurmentEvent.meanMemory;
            eventData.Memory_max = performanceMeasurmentEvent.maxMemory;
            eventData.Memory_min = performanceMeasurmentEvent.minMemory;
            eventData.Memory_usage = performanceMeasurmentEvent.meanMemory;
            eventData.Client_trigger_name = "5 min";
            eventData.Critical_frame_times_ratio = "0";
            Track(eventData);
        }

        protected virtual void SendChangeView(double loadingTime, string viewName)
        {
            // View changes are dropped, not queued, while no valid player id is saved.
            if (ValidPlayerId)
            {
                // loadingTime is in seconds: 1.25 becomes 1250 ms; Convert.ToInt32 rounds to
                // nearest (halves to even) and throws OverflowException beyond int range.
                int loadingTimeMS = Convert.ToInt32(loadingTime * 1000.0);
                var eventData = _trackingService.GetEvent<ElroRia.Moonshots.Millennium.Tracking.ViewChange>();

                eventData.GameId = GameId;
                eventData.Game_view_name = viewName;
                eventData.Game_map_name = viewName;
                eventData.PlayerId = PlayerId.ToString();
                eventData.ZoneId = ZoneId;
                eventData.Timestamp = Timestamp();
                eventData.Loadingtime = loadingTimeMS;
                
                Track(eventData);
            }
        }

        protected virtual void SendSettings(string settingType, string settingValue)
        {
        }
        
        /// <returns>Return true if update is detected, otherwise false</returns>
        private bool TryUpdateGameVersion()
        {
            string prevGameVersion = string.Empty;
            // Returns true only when a stored version exists, differs and parses as higher:
            // "1.4.0" to "1.5.0" is true, "1.5" to "1.4" is false.
            if (Systems.Get<ISave>().Load("ClientVersion", ref prevGameVersion))
            {
                if (prevGameVersion != Application.version)
                {
                    // The new version is stored before the comparison, so a downgrade or an
                    // unparsable string is still recorded and not examined again on the next
                    // launch.
                    Systems.Get<ISave>().Save("ClientVersion", Application.version);
                    
                    try
                    {
                        // System.Version needs at least major.minor numeric parts; "2" or
                        // "1.2-beta" throws, which is logged and treated as no update.
                        Version prevVer = new Version(prevGameVersion);
                        Version curVer = new Version(Application.version);
        
                        if (curVer > prevVer)
                            return true;
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarningFormat("TryUpdateGameVersion: {0}", e);
                    }
                }
            }
            else
            {
                // No stored version means a first run: it is recorded and reported as no update.
                Systems.Get<ISave>().Save("ClientVersion", Application.version);
            }

            return false;
        }

        private void IncreaseSessionAndUpdateVersion()
        {
            // The body runs at most once per instance. A stored 4 gives 5 and Normal; nothing
            // stored gives 1 and First; a detected upgrade overrides the type with Update.
            if (_sessionCount == -1)
            {
                int playerSessions = 1;
                if (Systems.Get<ISave>().Load("PlayerSessions", ref playerSessions))
                {
                    playerSessions++;
                    _sessionType = SessionType.Normal;
                }
                else
                {
                    playerSessions = 1;
                    _sessionType = SessionType.First;
                }
                
                if (TryUpdateGameVersion())
                    _sessionType = SessionType.Update;
                
                // The new count is persisted at once, so each launch that initializes this system
                // adds one.
                Systems.Get<ISave>().Save("PlayerSessions", playerSessions);
                _sessionCount = playerSessions;
            }
        }

        protected void SendTutorialClientFunnel(string tutorialState)
        {
            SendClientFunnel(tutorialState);
        }

        /// <summary>
        /// Timestamp() of the last tracked shop click; 0 until the first click.
        /// </summary>
        private int _shopClickTimeStamp;
        protected void SendShopClick(ShopClickSource source)
        {
            var eventData = _trackingService.GetEvent<ShopClick>();
            eventData.GameId = GameId;
            eventData.ZoneId = ZoneId;
            eventData.NetworkId = NetworkId;
            eventData.InstanceId = InstanceId;
            eventData.PlayerId = PlayerId.ToString();
            // Reads the field, not SessionCount, so it sends "-1" if Initialize has not run.
            eventData.SessionId = _sessionCount.ToString();
            eventData.Microtime = String.Format("{0:00}", TimestampMicroseconds());
            eventData.ShopId = ShopType;
            eventData.ClickSourceId = 0;
            eventData.ParamType = "SHOP_OPEN";
            eventData.ParamValue = String.Empty;
            eventData.Date = Timestamp();
            
            Track(eventData);
            
            // The stamp is taken after the ShopClick event; the funnel then starts at step 0 with
            // elapsed 0 and a parameter of "#" plus the source enum name, while the payment click
            // gets the numeric enum value.
            _shopClickTimeStamp = Timestamp();
            SendShopFunnel(ShopStep.shop_click, string.Format("#{0}", source.ToString()), 0);
            SendPaymentshopClick((int)source);
        }
        
        protected void SendShopLoaded()
        {
            var eventData = _trackingService.GetEvent<ShopLoaded>();
            eventData.GameId = GameId;
            eventData.ZoneId = ZoneId;
            eventData.NetworkId = NetworkId;
            eventData.InstanceId = InstanceId;
            eventData.PlayerId = PlayerId.ToString();
            eventData.SessionId = _sessionCount.ToString();
            eventData.Client_timestamp = Timestamp();
            eventData.Microtime = String.Format("{0:00}", TimestampMicroseconds());
            eventData.DeviceId = TrackingInfoHelper.GetDeviceType();
            eventData.ShopId = ShopType;
            eventData.StoreId = StoreId;
            eventData.SessionId = _sessionCount.ToString();
            eventData.Is_maintenance_page_shown = 0;
            eventData.ConnectionType = TrackingInfoHelper.GetConnectionType();

            Track(eventData);
        }
        
        /// <summary>
        /// Index of the next funnel step within the current shop visit; shop_click resets it.
        /// </summary>
        private int _shopStepCount;
        protected void SendShopFunnel(ShopStep step, string parameter, int time)
        {
            if (step == ShopStep.shop_click)
            {
                _shopStepCount = 0;
            }
            
            // Adding an enum and a string joins the member name and the parameter, so view_loaded
            // with an empty parameter gives "view_loaded".
            string stepName = step + parameter;

            // Post-increment: the click itself is reported as 0, the next step as 1, and so on
            // until the next shop_click.
            int stepCount = _shopStepCount++;
            
            var eventData = _trackingService.GetEvent<ShopFunnel>();
            
            eventData.GameId = GameId;
            eventData.ZoneId = ZoneId;
            eventData.NetworkId = NetworkId;
            eventData.InstanceId = InstanceId;
            // PlayerId is assigned here without ToString, unlike in the other events.
            eventData.PlayerId = PlayerId;
            eventData.Account_hash = TrackingInfoHelper.AccountHash();
            eventData.Device_id = (int)TrackingInfoHelper.GetDeviceType();
            eventData.Client_timestamp = Timestamp();
            eventData.Platform_id = (int)TrackingInfoHelper.PlatformType();
            eventData.Store_id = (int)StoreId;
            eventData.Shop_id = ShopType;
            eventData.Shop_step_name = stepName;
            eventData.Shop_step_count_session = stepCount;
            // time is a Timestamp() difference supplied by callers, 0 for the click step.
            eventData.Session_length_ms = time;
            eventData.Client_version = GameVersion;
            eventData.Client_language_code = TrackingInfoHelper.GameLanguage();
            eventData.Connection_type_name = TrackingInfoHelper.GetConnectionType();
            
            Track(eventData);
        }

        protected void SendShopCheckout()
        {
            var eventData = _trackingService.GetEvent<CheckOut>();
            eventData.GameId = GameId;
            eventData.ZoneId = ZoneId;
            eventData.NetworkId = NetworkId;
            eventData.InstanceId = InstanceId;
            eventData.Microtime = String.Format("{0:00}", TimestampMicroseconds());
            eventData.Client_timestamp = Timestamp();
            eventData.ShopId = ShopType;
            eventData.RegionId = 0;
            eventData.Event_mapping_version = EventMappingVersion;
            eventData.OrderId = 0;
            eventData.SessionId = _sessionCount.ToString();
            eventData.PlayerId = PlayerId.ToString();
            
            Track(eventData);
        }

        protected void SendPaymentshopClick(int clickSource)
        {
            var eventData = _trackingService.GetEvent<GamePaymentshopClick>();
            eventData.GameId = GameId;
            eventData.ZoneId = ZoneId;
            eventData.NetworkId = NetworkId;
            eventData.InstanceId = InstanceId;
            eventData.SessionId = _sessionCount.ToString();
            eventData.PlayerId = PlayerId.ToString();
            eventData.StoreId = StoreId;
            eventData.ConnectionType = TrackingInfoHelper.GetConnectionType();
            eventData.Client_timestamp = Timestamp();
            eventData.ClickSourceId = clickSource;
            eventData.Event_mapping_version = EventMappingVersion;
            eventData.DeviceId = TrackingInfoHelper.GetDeviceType();
            
            Track(eventData);
        }

        protected void SendFeedback(string text, FeedbackSource feedbackSource)
        {
            var eventData = _trackingService.GetEvent<Feedback>();
            eventData.GameId = GameId;
            eventData.InstanceId = InstanceId;
            eventData.NetworkId = NetworkId;
            eventData.ZoneId = ZoneId;
            eventData.PlayerId = PlayerId.ToString();
            eventData.Client_timestamp = Timestamp();
            eventData.Date = Timestamp();
            eventData.Feedback_source_language_code = TrackingInfoHelper.GameLanguage();
            eventData.Feedback_source_id = feedbackSource;
            eventData.Feedback_data = text;

            Track(eventData);
        }
    }
}
