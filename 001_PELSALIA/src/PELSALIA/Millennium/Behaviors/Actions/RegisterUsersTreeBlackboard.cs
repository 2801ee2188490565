/*
 * Holds a player registration amount that is updated from events. A listener added in Start copies
 * the amount from each SetPlayerRegististrationAmountEvent, and OnDestroy removes all listeners.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
    using ElroRia.Moonshots.Shared;

    using UnityEngine;

    public class RegisterUsersTreeBlackboard : MoonshotsMonoBehaviour
    {
        /// <summary>
        /// Holds the value from the latest event and stays 0 until one arrives.
        /// </summary>
        public int PlayerRegistrationAmount { get; set; }

        private void Start()
        {
            this.AddListeners();
        }

        private void OnDestroy()
        {
            this.RemoveListeners();
        }
        private void AddListeners()
        {
            this.Listeners().Add<SetPlayerRegististrationAmountEvent>(this.OnSetPlayerRegistrationAmountEvent);
        }

        private void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void OnSetPlayerRegistrationAmountEvent(SetPlayerRegististrationAmountEvent eventData)
        {
            this.PlayerRegistrationAmount = eventData.PlayerRegisterAmount;
        }
    }
}
