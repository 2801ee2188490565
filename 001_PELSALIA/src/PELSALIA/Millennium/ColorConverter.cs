/*
 * Converts Color fields on JSON read and write through Unity's ColorUtility. A string it cannot
 * parse stops deserialisation with a JsonSerializationException.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Reads and writes a Color in balancing JSON as an HTML colour string, "#RRGGBB" or
    /// "#RRGGBBAA".
    /// </summary>
    public class ColorConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Color);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            string text = (string)reader.Value;
            if (!ColorUtility.TryParseHtmlString(text, out Color color))
            {
                throw new JsonSerializationException("Not a colour: " + text);
            }

            return color;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // ToHtmlStringRGBA always yields eight hex digits, so opaque red is written as
            // "#FF0000FF" even if it was read as "#FF0000".
            writer.WriteValue("#" + ColorUtility.ToHtmlStringRGBA((Color)value));
        }
    }
}
