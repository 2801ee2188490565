/*
 * JSON data for skill tree entries: their grid coordinates and the connectors each entry requires.
 * Properties marked Required.Always make Newtonsoft.Json throw when they are missing. TargetWodId
 * is optional and stays 0 when absent.
 */
namespace PELSALIA.Millennium
{
    using System;
    using System.Collections.Generic;
    using ElroRia.Millenium.Balancing.Metadata;
      using Newtonsoft.Json;

    [Serializable]
    public class ConnectorRequiredWod
    {
        [JsonProperty(PropertyName = "TargetWodId")] public int TargetWodId;

        [JsonProperty(PropertyName = "ConnectorLineWodId", Required = Required.Always)]
        public int ConnectorLineWodId;
    }

    [Serializable]
    public class SkillTreeEntryWod : ItemWod
    {
        [JsonProperty(PropertyName = "XCoordinate", Required = Required.Always)]
        public int XCoordinate;

        [JsonProperty(PropertyName = "YCoordinate", Required = Required.Always)]
        public int YCoordinate;

        [JsonProperty(PropertyName = "ElementsRequired")]
        public List<ConnectorRequiredWod> ElementsRequired;
    }
}
