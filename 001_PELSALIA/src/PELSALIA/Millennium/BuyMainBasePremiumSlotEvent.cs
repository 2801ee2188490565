/*
 * Game event carrying the id of a main base premium slot to buy, set once in the constructor.
 */
using Com.Elroria.Millennium.Protobuf.Payment;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CorePayments;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class BuyMainBasePremiumSlotEvent : GameEvent
    {
        public int SlotId { get; private set; }

        public BuyMainBasePremiumSlotEvent(int slotId)
        {
            SlotId = slotId;
        }
    }
}
