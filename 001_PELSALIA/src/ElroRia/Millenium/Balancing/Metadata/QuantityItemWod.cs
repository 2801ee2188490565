/*
 * Pairs a resource or item id with a quantity stored as a double. It converts to and from the
 * protobuf Quantity type, which carries an integer amount. Going to protobuf passes through
 * IntegerQuantity, so any fractional part is rounded away. Coming back from protobuf always gives
 * whole numbers.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.Balancing.Metadata
{
    [Serializable]
    public sealed class QuantityItemWod : IQuantityItemWod
    {
        [JsonProperty(PropertyName = "TargetWodId", Required = Required.Always)]
        [SerializeField]
        [FormerlySerializedAs("Id")]
        public int _id;

        [JsonProperty(PropertyName = "Quantity", Required = Required.Always)]
        [SerializeField]
        [FormerlySerializedAs("Quantity")]
        public double _quantity;

        /// <summary>
        /// Parameterless constructor for deserializers; gives id 0 and quantity 0.
        /// </summary>
        public QuantityItemWod()
        {
            _id = 0;
            _quantity = 0d;
        }

        /// <summary>
        /// Used by GameConfig to pad cost lists with zero entries.
        /// </summary>
        public QuantityItemWod(int id, long quantity)
        {
            _id = id;
            _quantity = Convert.ToDouble(quantity);
        }

        public QuantityItemWod(int id, double quantity)
        {
            _id = id;
            _quantity = quantity;
        }

        [JsonIgnore]
        public int Id { get { return _id; } }

        [JsonIgnore]
        public double Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
            }
        }

        /// <summary>
        /// Logs a warning when the value has a fractional part, then rounds with Convert.ToInt64,
        /// which rounds to the nearest integer and sends halves to the even one. Example: 2.7 gives
        /// 3, 2.5 gives 2, 3.5 gives 4. A value outside the long range throws OverflowException.
        /// </summary>
        public long IntegerQuantity {
            get {
                if (Quantity % 1 != 0)
                {
                    Debug.LogWarning("Trying to get a quantity in integer format but the number is a rational number");
                }
                return Convert.ToInt64(Quantity);
            }
        }

        public double RationalQuantity
        {
            get
            {
                return Quantity;
            }
        }

        /// <summary>
        /// Rounds through IntegerQuantity, so a quantity of 1.5 is sent as 2.
        /// </summary>
        public static Com.Elroria.Millennium.Protobuf.Commons.Quantity ToProtobufQuantity(QuantityItemWod wod)
        {
            return new Com.Elroria.Millennium.Protobuf.Commons.Quantity
                {
                    Amount = wod.IntegerQuantity,
                    WodId = wod.Id
                };
        }

        public static QuantityItemWod FromProtobufQuantity(Com.Elroria.Millennium.Protobuf.Commons.Quantity protobuf)
        {
            return new QuantityItemWod(
                protobuf.WodId,
                Convert.ToDouble(protobuf.Amount)
            );
        }

        /// <summary>
        /// Builds a new list in the same order, rounding each entry as the single version does; an
        /// empty input gives an empty list.
        /// </summary>
        public static List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ToProtobufQuantity(List<QuantityItemWod> wod)
        {
            List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> result = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
            for(int i = 0; i < wod.Count; i++)
            {
                result.Add( new Com.Elroria.Millennium.Protobuf.Commons.Quantity
                {
                    Amount = wod[i].IntegerQuantity,
                    WodId = wod[i].Id
                });
            }

            return result;
        }

        /// <summary>
        /// Inverse of the list conversion above. The input must not be null, and the new list keeps
        /// the input order.
        /// </summary>
        public static List<QuantityItemWod> FromProtobufQuantity(List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> protobuf)
        {
            List<QuantityItemWod> result = new List<QuantityItemWod>();
            for(int i = 0; i < protobuf.Count; i++)
            {
                result.Add(new QuantityItemWod(protobuf[i].WodId, Convert.ToDouble(protobuf[i].Amount)));
            }

            return result;
        }
    }
}
