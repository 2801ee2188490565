/*
 * Converts quantity lists between the protobuf message type and the game's own item type, one
 * element at a time in the same order.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace ElroRia.Millenium.Network.Utils
{
    public static class ProtoConverterUtils
    {
        /// <summary>
        /// Unlike the reverse conversion this reads Count directly, so the list must not be null.
        /// </summary>
        public static List<QuantityItemWod> CreateQuantityWodListFromProto(List<Quantity> quantityList)
        {
            List<QuantityItemWod> result = new List<QuantityItemWod>();

            for (int i = 0; i < quantityList.Count; i++)
            {
                result.Add(QuantityItemWod.FromProtobufQuantity(quantityList[i]));
            }

            return result;
        }

        /// <summary>
        /// Extension method; a null input yields an empty list rather than null.
        /// </summary>
        public static List<Quantity> CreateProtoQuantityFromQuantityWodList(this List<QuantityItemWod> quantityList)
        {
            List<Quantity> result = new List<Quantity>();

            if (quantityList != null)
            {
                for (int i = 0; i < quantityList.Count; i++)
                {
                    result.Add(QuantityItemWod.ToProtobufQuantity(quantityList[i]));
                }
            }

            return result;
        }
    }
}
