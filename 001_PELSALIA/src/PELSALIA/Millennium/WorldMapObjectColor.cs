/*
 * Serializable record linking a world-map object type and id to a display color. Newtonsoft writes
 * the type as its enum name and the color through ColorConverter; ToString lists every field.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class WorldMapObjectColor
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public WorldMapObjectType WorldMapObjectType;
        public int Id;
        public string NameId;

        [JsonConverter(typeof(ColorConverter))]
        public Color Color;
        
        public override string ToString() => $"[Id: '{Id}' NameId: '{NameId}' Color: '{Color}' WorldMapObjectType : '{WorldMapObjectType}']";
    }
}
