/*
 * Serializable event carrying one player registration amount; Set assigns it and returns the same
 * instance for chaining.
 */
using ElroRia.Moonshots.Shared;
using System;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class SetPlayerRegististrationAmountEvent : GameEvent
    {
        public int PlayerRegisterAmount;

        public SetPlayerRegististrationAmountEvent Set(int playerRegisterAmount)
        {
            PlayerRegisterAmount = playerRegisterAmount;
            return this;
        }
    }
}
