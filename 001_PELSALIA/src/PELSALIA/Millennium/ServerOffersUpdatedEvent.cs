/*
 * Carries the current offer list and the number of seconds left until a reset.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Payment;

namespace PELSALIA.Millennium
{
    public class ServerOffersUpdatedEvent : GameEvent
    {
        public long SecondsUntilReset { get; private set; }
        public List<Offer> OfferList { get; private set; }
        
        /// <summary>
        /// Set takes the list first, though the property is declared second. The list is stored by
        /// reference, and the event is returned.
        /// </summary>
        public ServerOffersUpdatedEvent Set(List<Offer> offerList, long secondsUntilReset)
        {
            SecondsUntilReset = secondsUntilReset;
            OfferList = offerList;
            return this;
        }
    }
}
