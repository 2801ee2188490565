/*
 * Sets up and drives the game's socket connection. AwakeSystem settles the end point, installs the
 * socket module and builds the ClientServerCommunication. PostAwakeSystem waits until Modularity
 * reports its modules ready, and only then does Initialize connect through the socket service it
 * looks up. Other systems send their commands through SendCommand, and OnDestroy terminates the
 * communication.
 */
using Core;
using Core.Net;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.CoreNetwork
{
    /// <summary>
    /// The network system: owns the client-server communication, connects it to host:port once
    /// the core modules are ready and sends the commands of every system (ISendCommand). The end
    /// point comes from the serialized host and port, else from the first of the network server
    /// configurations, and a saved end point ("SavedHost", "SavedPort") overrides both.
    /// </summary>
    public class CoreNetworkSystem : MoonshotsMonoBehaviour, ISystem, ISendCommand
    {
        [SerializeField] protected string host;
        [SerializeField] protected int port;
        [SerializeField] protected NetworkServerConfigurations _networkServerConfigurations;
        [SerializeField] protected float MaxSecondsTimeOut = 15f;

        protected ClientServerCommunication _clientServerCommunication;

        protected CommandsConfigurator CommandsConfig { get; private set; }

        public virtual void AwakeSystem()
        {
            // A serialized host wins; the first configuration is used only when the host is empty
            // and the list has entries, and then its port replaces the serialized port as well.
            if (string.IsNullOrEmpty(host) && _networkServerConfigurations != null && _networkServerConfigurations.NetworkConfigurations.Count > 0)
            {
                host = _networkServerConfigurations.NetworkConfigurations[0].Host;
                port = _networkServerConfigurations.NetworkConfigurations[0].Port;
            }
            // Runs last, so a valid saved end point overrides both of the sources above.
            LoadSavedEndPoint();

            Modularity.InstallModule<SocketService>().ReachabilityProvider = new CustomInternetReachabilityProvider();
            // The communication copies CommandsConfig and MaxSecondsTimeOut at this moment; later
            // changes to the serialized timeout do not reach it, while CommandsConfig changes go
            // through SetCommandsConfig.
            SpawnCommunicationStrategy();
        }

        public virtual void PostAwakeSystem()
        {
            Modularity.AddOnReadyCallback(OnModulesReady);
        }

        public virtual IPromise Initialize()
        {
            return _clientServerCommunication.Initialize(Modularity.GetService<ISocketService>(), host, port);
        }

        /// <summary>
        /// The new end point replaces the stored one, so later Initialize calls and OnReady's log
        /// use it too.
        /// </summary>
        public IPromise Initialize(string newHost, int newPort)
        {
            host = newHost;
            port = newPort;
            return Initialize();
        }

        public IPromise SendCommand(IClientServerCommand command)
        {
            return _clientServerCommunication.SendCommand(command);
        }

        public virtual void OnBackFromBackground()
        {
            _clientServerCommunication.OnApplicationBackFromBackground();
        }

        protected virtual void LoadSavedEndPoint()
        {
            ISave save = Systems.Get<ISave>();
            string savedHost = null;
            string savedPort = null;
            int parsedPort;
            // Both keys must load, the host must be non-empty and the port must parse as an int; a
            // saved port of "abc" leaves the end point unchanged.
            if (save != null && save.Load("SavedHost", ref savedHost) && save.Load("SavedPort", ref savedPort)
                && !string.IsNullOrEmpty(savedHost) && int.TryParse(savedPort, out parsedPort))
            {
                host = savedHost;
                port = parsedPort;
            }
        }

        protected virtual void SpawnCommunicationStrategy()
        {
            _clientServerCommunication = new ClientServerCommunication
            {
                CommandsConfig = CommandsConfig,
                MaxSecondsTimeOut = MaxSecondsTimeOut
            };
        }

        protected void SetCommandsConfig(CommandsConfigurator commandsConfig)
        {
            CommandsConfig = commandsConfig;
            // Keeps an already built communication in step with the new setting; before
            // AwakeSystem the value is only stored and is copied in SpawnCommunicationStrategy.
            if (_clientServerCommunication != null)
                _clientServerCommunication.CommandsConfig = commandsConfig;
        }

        /// <summary>
        /// Called once the first connection is open.
        /// </summary>
        protected virtual void OnReady()
        {
            Debug.Log(string.Format("Connected to {0}:{1}", host, port));
        }

        protected virtual void OnDestroy()
        {
            // Null when AwakeSystem never ran.
            if (_clientServerCommunication != null)
                _clientServerCommunication.Terminate();
        }

        private void OnModulesReady()
        {
            // OnReady runs only if the connect succeeds; a failure is only logged and nothing
            // retries it here.
            Initialize().Then(OnReady, Debug.LogException);
        }
    }
}
