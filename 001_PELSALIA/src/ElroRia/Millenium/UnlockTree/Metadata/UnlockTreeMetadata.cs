/*
 * Serialized data for unlock tree connector lines: each sequence is an item whose ordered list of
 * integer grid points traces one line. JSON deserialization fails when any of these properties is
 * missing.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

// ReSharper disable InconsistentNaming

namespace ElroRia.Millenium.UnlockTree.Metadata
{
    [Serializable]
    public class UnlockTreeCoordinateSequenceWod : ItemWod
    {
        [JsonProperty(PropertyName = "LineCoordinates", Required = Required.Always)]
        public List<UnlockTreeCoordinateWod> LineCoordinates;
    }

    [Serializable]
    public class UnlockTreeCoordinateWod
    {
        [JsonProperty(PropertyName = "XCoordinate", Required = Required.Always)]
        public int XCoordinate;
        [JsonProperty(PropertyName = "YCoordinate", Required = Required.Always)]
        public int YCoordinate;
    }
}
