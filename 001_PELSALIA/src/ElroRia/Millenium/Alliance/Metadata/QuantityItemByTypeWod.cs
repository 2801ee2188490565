/*
 * Stores an item type id and a quantity as a double, read from JSON through the TypeWodId and
 * Quantity keys. Constructors accept the quantity as a long or as a double. Callers read it back
 * either as a whole number through IntegerQuantity or unchanged through RationalQuantity.
 */
using ElroRia.Moonshots.Shared;

using Newtonsoft.Json;

using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.Alliance.Metadata
{
    [System.Serializable]
    public class QuantityItemByTypeWod : IQuantityItemWod
    {
        [JsonProperty(PropertyName = "TypeWodId", Required = Required.Always)]
        [SerializeField, FormerlySerializedAs("Id")]
        public int _id;

        [JsonProperty(PropertyName = "Quantity", Required = Required.Always)]
        [SerializeField, FormerlySerializedAs("Quantity")]
        public double _quantity;

        public QuantityItemByTypeWod()
        {
            _id = 0;
            _quantity = 0d;
        }

        public QuantityItemByTypeWod(int id, long quantity)
        {
            _id = id;
            // The long is widened to double; values above 2^53 can lose precision.
            _quantity = System.Convert.ToDouble(quantity);
        }

        public QuantityItemByTypeWod(int id, double quantity)
        {
            _id = id;
            _quantity = quantity;
        }

        [JsonIgnore]
        public int Id { get { return _id; } }

        [JsonIgnore]
        public double Quantity { get { return _quantity; } set { _quantity = value; } }

        /// <summary>
        /// A fractional quantity only logs a warning; Convert.ToInt64 then rounds to the nearest
        /// integer with ties to even, so 2.5 gives 2 and 3.5 gives 4, and values outside the long
        /// range throw OverflowException.
        /// </summary>
        public long IntegerQuantity
        {
            get
            {
                if (Quantity % 1 != 0)
                {
                    Debug.LogWarning("Trying to get a quantity in integer format but the number is a rational number");
                }
                return System.Convert.ToInt64(Quantity);
            }
        }

        public double RationalQuantity { get { return Quantity; } }
    }
}
