/*
 * Builds a balancing data provider by deserializing one JSON text seven times, once into each
 * metadata type, and records deserialization errors as messages instead of throwing. FromJson
 * passes each private field as the out target of DeserializeJson and appends the errors from each
 * pass to the caller's list. The read-only properties then expose whatever each pass produced, so
 * a property may be null or only partly filled when errors were recorded.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Millenium.Research.Metadata;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace PELSALIA.Millennium
{
    public class BalancingVerifierDataProvider : IBalancingDataProvider
    {
        private CraftingMetadata _craftingMetadata;
        private GameConfig _gameConfig;
        private QuestsMetadata _questsMetadata;
        private ResearchMetadata _researchMetadata;
        private ConsumablesMetadata _consumablesMetadata;
        private StatsMetadata _statsMetadata;
        private BuildingsMetadata _buildingsMetadata;

        public CraftingMetadata CraftingMetadata { get { return _craftingMetadata; } }
        public GameConfig GameConfig { get { return _gameConfig; } }
        public QuestsMetadata QuestsMetadata { get { return _questsMetadata; } }
        public ResearchMetadata ResearchMetadata { get { return _researchMetadata; } }
        public ConsumablesMetadata ConsumablesMetadata { get { return _consumablesMetadata; } }
        public StatsMetadata StatsMetadata { get { return _statsMetadata; } }
        public BuildingsMetadata BuildingsMetadata { get { return _buildingsMetadata; } }

        /// <summary>
        /// errors must not be null; it is appended to and never cleared, so messages already in it
        /// stay ahead of the new ones. The same json text is read once for every metadata type, and
        /// each pass adds its own error list in field order.
        /// </summary>
        public static IBalancingDataProvider FromJson(string json, List<string> errors)
        {
            var data = new BalancingVerifierDataProvider();

            errors.AddRange(DeserializeJson(json, out data._craftingMetadata));
            errors.AddRange(DeserializeJson(json, out data._gameConfig));
            errors.AddRange(DeserializeJson(json, out data._questsMetadata));
            errors.AddRange(DeserializeJson(json, out data._researchMetadata));
            errors.AddRange(DeserializeJson(json, out data._consumablesMetadata));
            errors.AddRange(DeserializeJson(json, out data._statsMetadata));
            errors.AddRange(DeserializeJson(json, out data._buildingsMetadata));
            
            return data;
        }

        /// <summary>
        /// The Error handler marks every error as handled, so Json.NET skips the faulty part and
        /// keeps going. It also stores one message joining the error text, the original object, the
        /// member, the current object and the original object serialized again.
        /// </summary>
        public static IList<string> DeserializeJson<T>(string json, out T result)
        {
            var errors = new List<string>(0);
            var serializer = new JsonSerializerSettings
            {
                Error = (_, args) =>
                {
                    var objJson = JsonConvert.SerializeObject(args.ErrorContext.OriginalObject);
                    var message = $"{args.ErrorContext.Error.Message}\n{args.ErrorContext.OriginalObject}\n{args.ErrorContext.Member}\n{args.CurrentObject}\n{objJson}";
                    errors.Add(message);
                    args.ErrorContext.Handled = true;
                }
            };
            result = JsonConvert.DeserializeObject<T>(json, serializer);

            return errors;
        }
    }
}
