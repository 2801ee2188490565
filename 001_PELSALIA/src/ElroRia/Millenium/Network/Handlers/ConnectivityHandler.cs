/*
 * Keeps the server session alive and reports when the app goes to the background. A periodic
 * update handler sends an echo command every _echoTimeSeconds while listeners are active. After a
 * login, Unity's OnApplicationPause callbacks send background and foreground commands, and after a
 * long enough absence they call CoreNetworkSystem.OnBackFromBackground. Shared flags track whether
 * the session is logged in, whether the app is in the foreground, and whether a package purchase
 * started; a started purchase skips that call on the next return.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Network;
using ElroRia.Millennium.Network;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.CorePayments;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Network.Handlers
{
    public sealed class ConnectivityHandler : NetworkHandler
    {
        [SerializeField] private double _minTimeToReconnect = 10;
        /// <summary>
        /// Defaults to 300 seconds, the interval between echo commands.
        /// </summary>
        [SerializeField] private float _echoTimeSeconds = 5.0f * 60.0f;
        
        private bool _isActive;
        private bool _isRunning = true;
        private bool _buyingPackage;

        private float _startedOnBackground;

        private UpdateHandler _keepConnectionAliveHandler;

        private void Awake()
        {            
            // Built in Awake because AddListeners and RemoveListeners dereference it and would
            // throw if it were still null.
            _keepConnectionAliveHandler = this.CreateUpdateHandler(KeepConnectionAlive, _echoTimeSeconds);
        }

        public override void AddListeners()
        {
            this.Listeners()
                .Add<StartBuyPackageEvent>(OnStartBuyPackageEvent)
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent);
            
            _keepConnectionAliveHandler.StartUpdate(0f);
        }

        public override void RemoveListeners()
        {
            _keepConnectionAliveHandler.StopUpdate();
            this.Listeners().RemoveAll();
        }

        private void OnStartBuyPackageEvent(StartBuyPackageEvent eventData)
        {
            _buyingPackage = true;
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            _isActive = true;
            // Subscribed only after login and dropped on connection loss, so pause handling works
            // only while a logged-in session exists.
            this.Listeners().Add<ConnectionLostEvent>(OnConnectionLostEvent);
        }

        private void OnConnectionLostEvent(ConnectionLostEvent connectionLostEvent)
        {
            _isActive = false;
            this.Listeners().Remove<ConnectionLostEvent>(OnConnectionLostEvent);
        }

        private void KeepConnectionAlive()
        {
            SendCommand(new EchoCommand());
        }

        void OnApplicationPause(bool goToBackground)
        {
            // Before login or after a lost connection, pause events are ignored entirely.
            if (!_isActive)
            {
                return;
            }
            
            if (goToBackground)
            {
                _isRunning = false;
                _startedOnBackground = Time.realtimeSinceStartup;

                // On Android, give the background notification to the server,
                SendCommand(new ApplicationDidEnterBackgroundCommand());
            }
            else
            {
                // NOTE: The command has to be ALWAYS sent,
                //       because in Android if someone get incoming calls,
                //       the only way to identifiy that the game is running again
                //       is throw the OnApplicationPause call.
                if (!_isRunning)
                {
                    SendCommand(new ApplicationDidEnterForegroundCommand());
                    _isRunning = true;
                    
                    float backgroundTimeSec = Time.realtimeSinceStartup - _startedOnBackground;
                    // Example: backgrounded at 100.0 s and resumed at 115.5 s gives 15.5 s, above
                    // the 10 s default, so OnBackFromBackground is called unless a package
                    // purchase was started meanwhile; the purchase flag is then cleared either
                    // way.
                    if (!_buyingPackage && backgroundTimeSec > _minTimeToReconnect)
                    {
                        Systems.Get<CoreNetworkSystem>().OnBackFromBackground();
                    }
                    _buyingPackage = false;
                }
            }
        }
    }
}
