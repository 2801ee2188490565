using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Events
{
    /// <summary>
    ///     The event dispatched when a command sends the one time rewards given to the player e.g. chachievements
    /// </summary>
    public class ServerOneTimeRewardGrantedEvent : GameEvent
    {
        /// <summary>
        ///     The setter with additional numbers
        /// </summary>
        public ServerOneTimeRewardGrantedEvent Set(List<Quantity> rewards, string trigger, int additionalParameter, List<int> additionalNumbers = null)
        {
            Trigger = trigger;
            Rewards = rewards;
            AdditionalParameter = additionalParameter;
            AdditionalNumbers = additionalNumbers;
            
            return this;
        }

        /// <summary>
        ///     Fire an event for a one time reward that was already granted
        /// </summary>
        public ServerOneTimeRewardGrantedEvent SetOneTimeRewardId(int oneTimeRewardId)
        {
            OneTimeRewardId = oneTimeRewardId;
            return this;
        }

        /// <summary>
        ///     The achievement type.
        /// </summary>
        public string Trigger { get; private set; }
        /// <summary>
        ///     The acievement tier.
        /// </summary>
        public int AdditionalParameter { get; private set; }
        /// <summary>
        ///     The rewards granted for given category and tier.
        /// </summary>
        public List<Quantity> Rewards { get; private set; }
        /// <summary>
        ///     The additionalNumbers fired with the event.
        /// </summary>
        public List<int> AdditionalNumbers { get; private set; }
        /// <summary>
        ///     The wod id of the one time reward granted.
        /// </summary>
        public int OneTimeRewardId { get; private set; }
    }
}
