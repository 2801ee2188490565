/*
 * Item metadata holding one required MaterialRefundChanceEffect, with no format exceptions and no
 * text formatting of its own.
 */
using PELSALIA.Millennium;
using Newtonsoft.Json;
using System;
using ElroRia.Millenium.Balancing.Metadata;

namespace ElroRia.Moonshots.Millenium.Consumables.Metadata
{
    [Serializable]
    public sealed class EquipmentDisassembleTokenWod : ItemWod
    {
        [JsonProperty("PrimaryEffect", Required = Required.Always)]
        public MaterialRefundChanceEffect PrimaryEffect;
    }
}
