/*
 * Pairs an asset id with a long amount, and converts such entries into the protobuf Quantity type
 * and into QuantityItemWod. Each list converter builds a new list in input order and reads
 * WodId.Id, so every entry needs its WodId assigned.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class SerializableQuantity
    {
        public WodIdAsset WodId;
        public long       Amount;
    }

    public static class SerializableQuantityExtensions
    {
        /// <summary>
        /// Returns an empty list for an empty input, while a null list throws on the Count read.
        /// </summary>
        public static List<Quantity> ToQuantityList(this List<SerializableQuantity> serializedList)
        {
            List<Quantity> list = new List<Quantity>();

            for (int i = 0; i < serializedList.Count; i++)
            {
                var elem = serializedList[i];
                list.Add(new Quantity(){ Amount = elem.Amount, WodId = elem.WodId.Id });
            }

            return list;
        }

        /// <summary>
        /// Walks the list the same way as ToQuantityList, but passes the id and then the amount to
        /// the QuantityItemWod constructor.
        /// </summary>
        public static List<QuantityItemWod> ToQuantityItemWodList(this List<SerializableQuantity> serializedList)
        {
            List<QuantityItemWod> list = new List<QuantityItemWod>();

            for (int i = 0; i < serializedList.Count; i++)
            {
                var elem = serializedList[i];
                list.Add(new QuantityItemWod(elem.WodId.Id, elem.Amount));
            }

            return list;
        }

        public static Quantity ToQuantity(this SerializableQuantity quantity)
        {
            return new Quantity
            {
                Amount = quantity.Amount,
                WodId = quantity.WodId.Id
            };
        }
    }
}
