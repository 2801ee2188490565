/*
 * Adds a level-and-quality asset and a reward list to the world-map object base, plus a property
 * that exposes the rewards as protobuf Quantity entries.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class SerializableRevealedTreasure : SerializableWorldMapObject
    {
        public WodIdAsset LevelAndQuality;
        public List<SerializableQuantity> TreasureRewards;

        /// <summary>
        /// Builds a new list on every read through ConvertAll, in the same order, so changes to the
        /// result leave TreasureRewards untouched.
        /// </summary>
        public List<Quantity> ProtobufTreasureRewards
        {
            get
            {
                return TreasureRewards.ConvertAll(
                    new Converter<SerializableQuantity, Quantity>(
                    delegate (SerializableQuantity treasureReward)
                    {
                        return new Quantity
                        {
                            WodId = treasureReward.WodId.Id,
                            Amount = treasureReward.Amount
                        };
                    }
                                                            ));
            }
        }
    }
}
