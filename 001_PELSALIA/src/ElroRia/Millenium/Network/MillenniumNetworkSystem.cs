/*
 * Connects the game client to its server on top of CoreNetworkSystem. It picks the server endpoint
 * from saved data, from the gateway, or from a debug command, then creates the Millennium
 * communication object. It sends a version check after base initialization and registers server
 * notices once login succeeds. The saved "FirstTimeExperienceDone" flag gates startup: when scenes
 * finish loading with the flag false, NetworkHandler children start listening and the account
 * authenticates, and otherwise that waits until the tutorial is skipped or completed.
 * Reconnecting, after a lost connection or a server change, stops the handlers, terminates the
 * communication and reloads scene 0.
 */
using System;
using System.Diagnostics;
using Core.Net;
using PELSALIA.Millennium;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.Network.Commands.Cheats;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ElroRia.Millenium.Network
{
    public sealed class MillenniumNetworkSystem : CoreNetworkSystem, IPrebuildCallbackReceiver
    {
        /// <summary>
        /// Decides whether Initialize(GatewayRequest, GatewayPolicy) may reuse the gateway endpoint
        /// stored under "GATEWAY_DATA_SAVE_KEY" or must ask the gateway again.
        /// </summary>
        public enum GatewayPolicy
        {
            UseSavedDataIfPossible,
            DontUseSavedData
        }

        [SerializeField] private AssetReference _CommandsConfigRef;
        [SerializeField] private bool _skipFirstTimeExperienceTutorialInEditor = true;
        [SerializeField] private bool _versionCheckCommandThrowsException;
        /// <summary>
        /// One instance is shared with PlayerPrivateUpdateServerNotice, with every NetworkHandler
        /// child through StartListening, and with the shield cheat's base query, so they all read
        /// and write the same profile.
        /// </summary>
        [NonSerialized] public PlayerData PlayerProfile = new PlayerData();
        /// <summary>
        /// Filled through the ref passed to AddDebugToolsLabel; ChangeServer calls it without a
        /// null check, and ChangeServer is reached only from the debug buttons and commands that
        /// AddCheats registers.
        /// </summary>
        private Action<string> _updateDebugText;
        private ISave _saveSystem;

        public bool FirstTimeExperienceEnabled
        {
            get
            {
                // Defaults to true, so with nothing saved the first-time experience counts as
                // enabled; true means the tutorial still runs, and ExitFirstTimeExperience writes
                // false to end it.
                bool firstTimeExperienceDone = true;
                _saveSystem.Load("FirstTimeExperienceDone", ref firstTimeExperienceDone);
                return firstTimeExperienceDone;
            }
        }
        
        public override void AwakeSystem()
        {
            _saveSystem = Systems.Get<ISave>();

            base.AwakeSystem();

            AddListeners();
            AddCheats();

            // The commands config loads asynchronously, so SetCommandsConfig runs only when the
            // asset bundle promise resolves, after AwakeSystem has already returned.
            Systems.Get<AssetBundlesSystem>().LoadAssetAsync<CommandsConfigurator>(_CommandsConfigRef).Then(SetCommandsConfig);
        }

        public override void PostAwakeSystem()
        {
            base.PostAwakeSystem();
            
            bool versionCheckCommandThrowExceptionCheat = false;
            // Load reports whether the key exists, so any saved entry clears the field whatever
            // its stored value; that is how a save written by the BypassVersionCheck command turns
            // the exception off before the version check is sent.
            if (_saveSystem.Load("VERSION_CHECK_COMMAND_CHEAT_SAVE_KEY", ref versionCheckCommandThrowExceptionCheat))
            {
                _versionCheckCommandThrowsException = false;
            }
        }

        protected override void OnDestroy()
        {
            RemoveListeners();
            base.OnDestroy();
        }
        
        public override IPromise Initialize()
        {
            // The version check is sent only after base initialization resolves, so it goes out
            // over an already initialized connection.
            return base.Initialize().Then(SendVersionCheckCommand);
        }
        
        /// <summary>
        /// Applies the saved host and port (SetServer's) and refreshes the debug label, which is null
        /// until AddCheats has registered it.
        /// </summary>
        protected override void LoadSavedEndPoint()
        {
            base.LoadSavedEndPoint();
            _updateDebugText?.Invoke(GetDebugServerName());
        }
        
        protected override void SpawnCommunicationStrategy()
        {
            // Replaces the communication object; the timeout is applied after construction because
            // SetTimeout writes through to _clientServerCommunication.
            _clientServerCommunication = new MillenniumClientServerCommunication
            {
                CommandsConfig = CommandsConfig
            };
            SetTimeout(MaxSecondsTimeOut);
        }

        public override void OnBackFromBackground()
        {
            _clientServerCommunication.OnApplicationBackFromBackground();
        }

        protected override void OnReady()
        {
        }

        /// <summary>
        /// The Conditional attributes remove every call to this method unless one of these symbols
        /// is defined, so other builds get no labels, buttons or commands, and _updateDebugText
        /// stays unset.
        /// </summary>
        [Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD"), Conditional("DEBUG"), Conditional("FORCE_DEBUG_TOOLS")]
        private void AddCheats()
        {
            EventsManager.SendEvent(new AddDebugToolsLabel("Application/Info/Version", UnityEngine.Application.version));
            EventsManager.SendEvent(new AddDebugToolsLabel("Application/Info/Server", GetDebugServerName(), ref _updateDebugText));
            
            // Adds one "Select Server" button per configured entry; copying host and port into
            // locals inside the loop gives each lambda its own values rather than the list's state
            // at click time.
            for (int i = 0; i < _networkServerConfigurations.NetworkConfigurations.Count; i++)
            {
                string serverName = _networkServerConfigurations.NetworkConfigurations[i].ServerName;
                string serverHost = _networkServerConfigurations.NetworkConfigurations[i].Host;
                int serverPort = _networkServerConfigurations.NetworkConfigurations[i].Port;

                EventsManager.SendEvent(new AddDebugToolsButton("Application/Select Server/" + serverName, () => { ChangeServer(serverHost, serverPort); }));
            }

            // Saves false under the cheat key and persists it; PostAwakeSystem reacts to the key
            // being present, not to the stored value.
            CommandHandlers.RegisterCommandHandler(() =>
            {
                ISave saveSystem = Systems.Get<ISave>();
                saveSystem.Save("VERSION_CHECK_COMMAND_CHEAT_SAVE_KEY", false);
                saveSystem.SaveToPersistentLocation();

            }, "BypassVersionCheck", "Version Check will not throw exception");

            CommandHandlers.RegisterCommandHandler<string, int>(ChangeServerStatic, "SetServer", "Set ip address and port");
            CommandHandlers.RegisterCommandHandler(() =>
            {
                ISave saveSystem = Systems.Get<ISave>();
                saveSystem.Clear();
            }, "ClearSaveFile");
            
            // FteSkip writes false, which makes FirstTimeExperienceEnabled false, while FTEForce
            // below writes true to bring the tutorial back.
            CommandHandlers.RegisterCommandHandler(() =>
            {
                ISave saveSystem = Systems.Get<ISave>();
                saveSystem.Save("FirstTimeExperienceDone", false);
            }, "FteSkip", "Skip First Time Experience Tutorial");
            
            CommandHandlers.RegisterCommandHandler(() =>
            {
                ISave saveSystem = Systems.Get<ISave>();
                saveSystem.Save("FirstTimeExperienceDone", true);
            }, "FTEForce", "Force First Time Experience Tutorial");

            CommandHandlers.RegisterCommandHandler<int>(UpdatePlayerBaseShieldCheat, "UpdatePlayerBaseShieldCheat", "Updates your peace shield duration");

            EventsManager.SendEvent(new AddDebugToolsButton("Application/Reconnect", Reconnect));
        }

        /// <summary>
        /// Runs three steps in sequence: the server sets the shield for BaseId, the base query
        /// refreshes the shared PlayerProfile, then the world map requests objects again at its
        /// current coordinates so the new shield is fetched.
        /// </summary>
        private static void UpdatePlayerBaseShieldCheat(int timeInSecondsShielded = 0)
        {
            PlayerData playerData = Systems.Get<MillenniumNetworkSystem>().PlayerProfile;
            Systems.Get<ISendCommand>().SendCommand(new UpdatePlayerBaseShieldCheatCommand(Systems.Get<AccountSystem>().BaseId, timeInSecondsShielded))
                .Then(() => Systems.Get<ISendCommand>().SendCommand(new PlayerBaseQueryCommand(playerData)))
                .Then(() =>
                {
                    WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();
                    worldMapSystem.WorldmapObjectsRequest(worldMapSystem.CurrentCoordinates);
                });
        }

        private string GetDebugServerName()
        {
            var serverName = "UnknownHost";
            // Matches the current host against the configured servers, and the last matching entry
            // wins; for example, a host listed under "Dev" with port 7000 gives "Dev:<host>:7000",
            // and a host not in the list gives "UnknownHost:<host>:<port>".
            for (int i = 0; i < _networkServerConfigurations.NetworkConfigurations.Count; i++)
            {
                string itServerName = _networkServerConfigurations.NetworkConfigurations[i].ServerName;
                string itHost = _networkServerConfigurations.NetworkConfigurations[i].Host;
                if (itHost == host)
                {
                    serverName = itServerName;
                }
            }

            return string.Format("{0}:{1}:{2}", serverName, host, port);
        }

        private static void ChangeServerStatic(string newHost, int newPort)
        {
            Systems.Get<MillenniumNetworkSystem>().ChangeServer(newHost, newPort);
        }
        
        private void ChangeServer(string newHost, int newPort)
        {
            host = newHost;
            port = newPort;
            _updateDebugText(GetDebugServerName());
           
            // The port is stored as text, and SaveToPersistentLocation flushes both values before
            // the scene reload.
            _saveSystem.Save("SavedHost", host);
            _saveSystem.Save("SavedPort", port.ToString());
            _saveSystem.SaveToPersistentLocation();

            // Reconnect reloads scene 0, which restarts the connection with the saved endpoint.
            Reconnect();
        }

        private IPromise SendVersionCheckCommand()
        {
            // Passes the inspector flag, possibly cleared in PostAwakeSystem, to the command
            // unchanged.
            return SendCommand(new VersionCheckCommand(_versionCheckCommandThrowsException));
        }

        /// <summary>
        /// Runs on each LoginSuccessEvent and constructs new notice instances each time; the
        /// private-update notice writes into the shared PlayerProfile.
        /// </summary>
        private void RegisterNotices()
        {
            _clientServerCommunication.RegisterNotice(new InterestAreaUpdateServerNotice());
            _clientServerCommunication.RegisterNotice(new PlayerPrivateUpdateServerNotice(PlayerProfile));
            _clientServerCommunication.RegisterNotice(new AllianceUpdateServerNotice());
            _clientServerCommunication.RegisterNotice(new AllianceInviteUpdateServerNotice());
            _clientServerCommunication.RegisterNotice(new ScheduledEventProgressServerNotice());
            _clientServerCommunication.RegisterNotice(new ScheduledEventEndUpdateNotice());
            _clientServerCommunication.RegisterNotice(new DeliveryMarchReportServerNotice());
            _clientServerCommunication.RegisterNotice(new MtfSeasonRankingEndUpdateNoticePlayer());
            _clientServerCommunication.RegisterNotice(new MtfSeasonRankingEndUpdateNoticeAlliance());
            _clientServerCommunication.RegisterNotice(new PurchaseCompleteServerNotice());
            _clientServerCommunication.RegisterNotice(new OneTimeRewardServerNotice());
            _clientServerCommunication.RegisterNotice(new InventoryUpdateServerNotice());
            _clientServerCommunication.RegisterNotice(new EmailConfirmedUpdateServerNotice());
            _clientServerCommunication.RegisterNotice(new MarchBattleArrivalServerNotice());
            _clientServerCommunication.RegisterNotice(new VaultUpdateLevelServerNotice());
            _clientServerCommunication.RegisterNotice(new NewMailInboxServerNotice());
            _clientServerCommunication.RegisterNotice(new NewMailReportServerNotice());
            _clientServerCommunication.RegisterNotice(new NewMailNoticeServerNotice());
            _clientServerCommunication.RegisterNotice(new NewMailAllianceServerNotice());
            _clientServerCommunication.RegisterNotice(new NewMailSavedServerNotice());
            _clientServerCommunication.RegisterNotice(new LogoutUpdateServerNotice());
            _clientServerCommunication.RegisterNotice(new KickUpdateServerNotice());
            _clientServerCommunication.RegisterNotice(new QuestUpdateServerNotice());
            _clientServerCommunication.RegisterNotice(new RequestDataConsentNotice());
        }

        /// <summary>
        /// The steps run in order: handlers stop listening, the communication is terminated, and
        /// scene 0 loads last.
        /// </summary>
        private void Reconnect()
        {
            RemoveNetworkHandlerListeners();
            _clientServerCommunication.Terminate();
            SceneManager.LoadScene(0);
        }

        /// <summary>
        /// Stores the value on the system and copies it to the current communication object, so it
        /// needs _clientServerCommunication to exist; SpawnCommunicationStrategy reapplies
        /// MaxSecondsTimeOut to each new object.
        /// </summary>
        public void SetTimeout(float newTimeOut)
        {
            MaxSecondsTimeOut = newTimeOut;
            _clientServerCommunication.MaxSecondsTimeOut = MaxSecondsTimeOut;
        }
        
        private void AddListeners()
        {
            this.Listeners()
                .Add<AccountExistsForDeviceIdEvent>(OnAccountExistsForDeviceIdEvent)
                .Add<StartTutorialEvent>(OnStartTutorialEvent)
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent)
                .Add<ConnectionLostEvent>(OnConnectionLostEvent)
                .Add<StatCheatEvent>(OnStatCheatEvent)
                .Add<ScenesLoadedEvent>(OnScenesLoadedEvent)
                .Add<SkipFirstTimeExperienceEvent>(OnSkipFirstTimeExperienceEvent)
                .Add<CompleteFirstTimeExperienceEvent>(OnCompleteFirstTimeExperienceEvent);
        }

        public void AddNetworkHandlerListeners()
        {
            // Stopping first keeps a handler from listening twice when this method runs more than
            // once.
            RemoveNetworkHandlerListeners();
            NetworkHandler[] networkHandlers = GetComponentsInChildren<NetworkHandler>();
            foreach (NetworkHandler networkHandler in networkHandlers)
            {
                networkHandler.StartListening(this, PlayerProfile);
            }
        }

        public void RemoveNetworkHandlerListeners() 
        {
            NetworkHandler[] networkHandlers = GetComponentsInChildren<NetworkHandler>();
            foreach (NetworkHandler networkHandler in networkHandlers)
            {
                // Unity's overloaded null check skips handler components that have already been
                // destroyed.
                if (networkHandler != null)
                    networkHandler.StopListening();
            }
        }
        
        private void RemoveListeners()
        {
            RemoveNetworkHandlerListeners();
            this.Listeners().RemoveAll();
        }

        private void OnAccountExistsForDeviceIdEvent(AccountExistsForDeviceIdEvent eventData)
        {
            // An existing account for this device stores false, which turns the first-time
            // experience off; a new device stores true.
            Systems.Get<ISave>().Save("FirstTimeExperienceDone", !eventData.Exists);
        }
        
        private void OnStartTutorialEvent(StartTutorialEvent eventData)
        {
            // Handlers stay stopped during the tutorial until ExitFirstTimeExperience adds them
            // back.
            RemoveNetworkHandlerListeners();
        }
        
        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            RegisterNotices();
        }

        private void OnScenesLoadedEvent(ScenesLoadedEvent eventData)
        {
            // While the first-time experience is pending, listeners and authentication wait for
            // ExitFirstTimeExperience.
            if (!FirstTimeExperienceEnabled)
            {
                AddNetworkHandlerListeners();
                Systems.Get<AccountSystem>().Authenticate();
            }
        }
        
        private void OnConnectionLostEvent(ConnectionLostEvent eventData)
        {
            Reconnect();
        }
        
        private void OnStatCheatEvent(StatCheatEvent eventData)
        {
            SendCommand(new StatCheatCommand(eventData.Stats));
        }
        
        private void OnSkipFirstTimeExperienceEvent(SkipFirstTimeExperienceEvent eventData)
        {
            ExitFirstTimeExperience(false);
        }

        private void OnCompleteFirstTimeExperienceEvent(CompleteFirstTimeExperienceEvent eventData)
        {
            ExitFirstTimeExperience(true);
        }

        public bool OnPrebuild()
        {
            return true;
        }

        private void ExitFirstTimeExperience(bool authenticate)
        {
            // Both exits persist the flag as false and start the handlers; only completion
            // (authenticate true) reinitializes the communication with the current host and port
            // and then authenticates, while skipping leaves the connection as it is.
            _saveSystem.Save("FirstTimeExperienceDone", false);
            _saveSystem.SaveToPersistentLocation();
            
            AddNetworkHandlerListeners();
            // Sends the event with null data, so only its type reaches the listeners.
            EventsManager.SendEvent<PELSALIA.Millennium.Events.EnableUiBadgesEvent>(null);
            
            if (authenticate)
            {
                _clientServerCommunication
                    .Initialize(Core.Modularity.GetService<ISocketService>(), host, port)
                    .Then(Systems.Get<AccountSystem>().Authenticate);
            }
        }

        /// <summary>
        /// Without a gateway this is plain Initialize; with one, saved gateway data is reused when
        /// the policy allows and an entry exists, and otherwise the gateway is queried, its answer
        /// saved and applied, and then Initialize runs.
        /// </summary>
        public IPromise Initialize(GatewayRequest request, GatewayPolicy policy)
        {
            GatewaySystem gatewaySystem = Systems.Get<GatewaySystem>();
            if (gatewaySystem.ShouldUseGateway() == false)
                return Initialize();

            if (policy == GatewayPolicy.UseSavedDataIfPossible)
            {
                GatewayData data = null;
                if (_saveSystem.Load("GATEWAY_DATA_SAVE_KEY", ref data))
                {
                    // Saved entries were checked by SaveGatewayData before storing, so they carry
                    // an address and an integer port.
                    UpdateNetworkEndpoint(data);
                    return Initialize();
                }
            }

            // An invalid response is neither saved nor applied, yet Initialize still runs with the
            // existing host and port.
            return gatewaySystem
                .GetGatewayData(request)
                .Then(SaveGatewayData)
                .Then(UpdateNetworkEndpoint)
                .Then(Initialize);
        }

        /// <summary>
        /// Without a gateway the login goes over the current connection; with one, the gateway is
        /// looked up by email, the client connects to the returned endpoint and logs in, and then
        /// OnUserRequestedLoginSucceed reinitializes through the gateway without saved data.
        /// </summary>
        public IPromise OnUserRequestedLogin(string email, string password)
        {
            GatewaySystem gatewaySystem = Systems.Get<GatewaySystem>();
            if (gatewaySystem.ShouldUseGateway() == false)
            {
                return SendCommand(new LoginCommand(0, email, password));
            }
 
            GatewayRequest gatewayRequest = new GatewayRequest
            (
                playerDeviceId: null, 
                playerEmail: email
            );
            
            // A separate promise lets a gateway failure, or any later failure in the chain, reject
            // what the caller receives, and resolves only after the whole chain succeeds.
            var result = new Promise();
            gatewaySystem
                .GetGatewayData(gatewayRequest)
                .Then((response) => ConnectAndLoginToServer(response, email, password).Then(() => OnUserRequestedLoginSucceed(gatewayRequest)).Then(result.Resolve, result.Reject),
                result.Reject);

            return result;
        }
        
        public void RemoveGatewaySavedData()
        {
            _saveSystem.Remove("GATEWAY_DATA_SAVE_KEY");
        }
        
        private void SaveGatewayData(GatewayData data)
        {
            // Stores an entry only if it has a non-empty address and a port that parses as an
            // integer.
            if (string.IsNullOrEmpty(data.address) || int.TryParse(data.port, out int _) == false)
                return;
                
                _saveSystem.Save("GATEWAY_DATA_SAVE_KEY", data);
        }

        private void UpdateNetworkEndpoint(GatewayData data)
        {
            // For example, port "8080" becomes 8080; a port such as "abc", or an empty address,
            // leaves host and port as they were.
            if (string.IsNullOrEmpty(data.address) || int.TryParse(data.port, out int portInt) == false)
                return;
            
            host = data.address;
            port = portInt;
        }

        private IPromise OnUserRequestedLoginSucceed(GatewayRequest gatewayRequest)
        {
            return Initialize(gatewayRequest, GatewayPolicy.DontUseSavedData);
        }
        
        private IPromise ConnectAndLoginToServer(GatewayData request, string email, string password)
        {
            // Only the port is validated here; an unparsable port rejects with "Invalid gateway
            // url" before any connection attempt.
            if (int.TryParse(request.port, out int intPort) == false)
                return Promise.Rejected(new Exception("Invalid gateway url"));
                
            // The login command is sent only after the base Initialize for this address and port
            // resolves; both LoginCommand uses in this class pass 0 as the first argument.
            return Initialize(request.address, intPort).Then(() => SendCommand(new LoginCommand(0, email, password)));
        }
    }
}
