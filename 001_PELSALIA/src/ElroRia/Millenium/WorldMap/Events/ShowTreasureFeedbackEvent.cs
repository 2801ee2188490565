/*
 * Event pairing a Vector3 world position with an int reward id; both are assigned only through
 * Set, which returns the event.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class ShowTreasureFeedbackEvent : GameEvent
    {
        public Vector3 WorldPosition { get; private set; }
        public int RewardWodId { get; private set; }

        public ShowTreasureFeedbackEvent Set(Vector3 worldPosition, int rewardWodId)
        {
            WorldPosition = worldPosition;
            RewardWodId = rewardWodId;
            return this;
        }
    }
}
