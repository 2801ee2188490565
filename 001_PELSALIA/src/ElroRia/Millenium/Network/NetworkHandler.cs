/*
 * Base for the feature handlers. StartListening stores the command sender and player data and then
 * has the subclass register its event listeners. StopListening clears both and then has the
 * subclass unregister them. SendCommand forwards through the stored sender, so handlers can send
 * only between those two calls.
 */
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Network
{
    public abstract class NetworkHandler : MonoBehaviour
    {
        protected PlayerData PlayerProfile;
        private ISendCommand _sender;

        public PlayerData PlayerProfileSet
        {
            set => PlayerProfile = value;
        }

        public ISendCommand CommandSender
        {
            set => _sender = value;
        }

        public abstract void AddListeners();
        public abstract void RemoveListeners();

        public void StartListening(ISendCommand commandSender, PlayerData playerProfileSet)
        {
            // The sender and profile are set before listeners are added, so any handler invoked
            // from then on finds them in place.
            CommandSender = commandSender;
            PlayerProfileSet = playerProfileSet;
            AddListeners();
        }

        public void StopListening()
        {
            CommandSender = null;
            PlayerProfileSet = null;
            RemoveListeners();
        }

        protected IPromise SendCommand(IClientServerCommand command)
        {
            return _sender.SendCommand(command);
        }
    }
}
