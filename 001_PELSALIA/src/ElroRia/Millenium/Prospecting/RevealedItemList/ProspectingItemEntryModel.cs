/*
 * Turns a world-map object into one prospecting list entry and defines the order those entries are
 * sorted in. CreateModelFromProtoObject classifies the object by which of its four payloads is
 * set: unrevealed treasure, unrevealed vein, revealed treasure or revealed vein. It copies the ids
 * and amounts that payload carries and measures the distance to the player base through
 * WorldMapSystem. Level, quality and richness are not stored on the model. Each read looks them up
 * in ProspectingSystem's metadata through GameConfig.GetItem. CompareTo combines those lookups
 * with IsRevealed, ObjectType and DistanceToBase into one ordering for the list.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;

namespace ElroRia.Millenium.Prospecting.RevealedItemList
{
    public class ProspectingItemEntryModel : WidgetParameters
    {
        /// <summary>
        /// These -1 defaults only remain when a model is built directly instead of through
        /// CreateModelFromProtoObject.
        /// </summary>
        public int WodId = -1;
        public long Id = -1;
        public WorldMapObject WorldMapObject;
        public WorldMapCoordinates WorldMapCoords;

        /// <summary>
        /// One id serves two tables: TreasureLevelAndQuality and VeinLevelAndQuality both resolve
        /// this same value. It is filled from unrevealed treasure data or from revealed vein data.
        /// </summary>
        public int ScannedLevelAndQualityWodId = -1;
        /// <summary>
        /// Filled only for unrevealed veins; every other kind keeps 0.
        /// </summary>
        public int RichnessWodId;

        public long VeinMaxResourceAmount { get; set; }
        public long VeinCurrentResourceAmount { get; set; }

        public float DistanceToBase;
        public ProspectingItemType ObjectType;

        /// <summary>
        /// Holds the caller's flag, except that a revealed vein payload forces it to true.
        /// </summary>
        public bool IsRevealed;

        /// <summary>
        /// Run by the treasure entry's locate button before it sends its close and move-map events.
        /// </summary>
        public Action GoToButtonCallback { get; set; }

        public static ProspectingItemEntryModel CreateModelFromProtoObject(WorldMapObject responseObject)
        {
            // Single-argument form; builds the model with revealed set to false.
            return CreateModelFromProtoObject(responseObject, false);
        }

        public static ProspectingItemEntryModel CreateModelFromProtoObject(WorldMapObject responseObject, bool revealed)
        {
            // A null object yields a null model rather than an exception.
            if (responseObject == null)
            {
                return null;
            }

            var model = new ProspectingItemEntryModel
            {
                WorldMapObject = responseObject,
                WodId = responseObject.WodId,
                Id = responseObject.Id,
                WorldMapCoords = responseObject.Position,
                IsRevealed = revealed,
                ObjectType = GetObjectTypeFromWorldMapObject(responseObject)
            };

            // The first non-null payload wins. A revealed treasure copies nothing extra, so its
            // ScannedLevelAndQualityWodId stays -1.
            if (responseObject.UnrevealedTreasureData != null)
            {
                model.ScannedLevelAndQualityWodId = responseObject.UnrevealedTreasureData.LevelAndQualityWodId;
            }
            else if (responseObject.UnrevealedVeinData != null)
            {
                model.RichnessWodId = responseObject.UnrevealedVeinData.RichnessWodId;
            }
            else if (responseObject.RevealedTreasureData != null)
            {
            }
            else if (responseObject.RevealedVeinData != null)
            {
                model.ScannedLevelAndQualityWodId = responseObject.RevealedVeinData.LevelAndQualityWodId;
                model.VeinCurrentResourceAmount = responseObject.RevealedVeinData.CurrentResourceAmount;
                model.VeinMaxResourceAmount = responseObject.RevealedVeinData.MaxResourceAmount;
                model.IsRevealed = true;
            }
            else
            {
                // An object with none of the four payloads is not a prospecting item, so null is
                // returned and no distance is computed.
                return null;
            }

            WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();
            // The distance is computed once, here. This class never refreshes it, yet CompareTo
            // uses it as the last tiebreak.
            model.DistanceToBase = worldMapSystem.GetDistance(model.WorldMapCoords, worldMapSystem.PlayerBasePosition);
            return model;
        }

        /// <summary>
        /// Needs a non-null object because it dereferences it. Both treasure payloads map to
        /// Treasure, so the type alone cannot tell revealed treasure from unrevealed. An object
        /// with no payload gives Unknown.
        /// </summary>
        public static ProspectingItemType GetObjectTypeFromWorldMapObject(WorldMapObject responseObject)
        {
            ProspectingItemType type = ProspectingItemType.Unknown;
            if (responseObject.UnrevealedTreasureData != null || responseObject.RevealedTreasureData != null)
            {
                type = ProspectingItemType.Treasure;
            }
            else if (responseObject.UnrevealedVeinData != null)
            {
                type = ProspectingItemType.VeinUnrevealed;
            }
            else if (responseObject.RevealedVeinData != null)
            {
                type = ProspectingItemType.VeinRevealed;
            }

            return type;
        }

        /// <summary>
        /// Returns the level from the first lookup that finds an entry. The treasure table is tried
        /// first and the vein table second, both with the same id, then the vein richness value. If
        /// none finds an entry, it returns -1.
        /// </summary>
        public int GetLevel()
        {
            var levelModel = TreasureLevelAndQuality;
            if (levelModel != null)
            {
                return levelModel.Level;
            }

            var veinModel = VeinLevelAndQuality;
            if (veinModel != null)
            {
                return veinModel.Level;
            }

            var richnessModel = Richness;
            if (richnessModel != null)
            {
                return richnessModel.Richness;
            }

            return -1;
        }

        /// <summary>
        /// Each access repeats the metadata lookup; nothing is cached.
        /// </summary>
        private VeinLevelAndQualityWod VeinLevelAndQuality
        {
            get { return GameConfig.GetItem(ProspectingMetadata.VeinLevelsAndQualities, ScannedLevelAndQualityWodId); }
        }

        private TreasureLevelsAndQualityWod TreasureLevelAndQuality
        {
            get { return GameConfig.GetItem(ProspectingMetadata.TreasureLevelsAndQualities, ScannedLevelAndQualityWodId); }
        }

        public VeinRichnessWod Richness
        {
            get { return GameConfig.GetItem(ProspectingMetadata.VeinRichness, RichnessWodId); }
        }

        private PELSALIA.Millennium.ProspectingMetadata ProspectingMetadata
        {
            get { return Systems.Get<ProspectingSystem>().ProspectingMetadata; }
        }

        /// <summary>
        /// Only revealed veins and revealed treasures are hidden, and only when IsRevealed is true.
        /// Unrevealed veins, and treasures whose flag is false, remain listable.
        /// </summary>
        public bool IsListable
        {
            get
            {
                bool revealedVein = (ObjectType == ProspectingItemType.VeinRevealed && IsRevealed);
                bool revealedTreasure = (ObjectType == ProspectingItemType.Treasure && IsRevealed);
                return !revealedTreasure && !revealedVein;
            }
        }

        public bool IsOccupied
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A negative result puts this entry first, and item must be non-null. Keys in order:
        /// entries with a world-map object come first, then entries without revealed vein data,
        /// then entries with IsRevealed true, then treasures. After that, higher quality then
        /// higher level (treasure table, then vein table), then entries without richness, then
        /// higher richness. Nearest to base is the final tiebreak.
        /// </summary>
        public int CompareTo(ProspectingItemEntryModel item)
        {           
            if (item.WorldMapObject == null || WorldMapObject == null)
            {
                if (item.WorldMapObject == null && WorldMapObject == null)
                {
                    return 0;
                }

                // Example: this entry has an object and the other does not, so this returns -1 and
                // the entry with data sorts ahead.
                return WorldMapObject != null ? -1 : 1;
            }
            
            // True when exactly one of the two has revealed vein data. The entry without it sorts
            // first.
            if ((item.WorldMapObject.RevealedVeinData != null && WorldMapObject.RevealedVeinData == null) ||
                (item.WorldMapObject.RevealedVeinData == null && WorldMapObject.RevealedVeinData != null))
            {
                return WorldMapObject.RevealedVeinData == null ? -1 : 1;
            }

            if (item.IsRevealed != IsRevealed)
            {
                return IsRevealed ? -1 : 1;
            }
            if (item.ObjectType != ObjectType)
            {
                return ObjectType == ProspectingItemType.Treasure ? -1 : 1;
            }

            var selfTreasureModel = TreasureLevelAndQuality;
            var otherTreasureModel = item.TreasureLevelAndQuality;
            if (selfTreasureModel != null && otherTreasureModel != null)
            {
                // Quality and level are compared only when both entries resolve a treasure entry;
                // otherwise the comparison falls through to the vein table.
                if (selfTreasureModel.Quality != otherTreasureModel.Quality)
                {
                    // Arguments are reversed to sort in descending order. Example: this quality 3
                    // and other quality 5 gives 5.CompareTo(3) = 1, so the higher-quality other
                    // entry sorts first.
                    return otherTreasureModel.Quality.CompareTo(selfTreasureModel.Quality);
                }

                if (selfTreasureModel.Level != otherTreasureModel.Level)
                {
                    return otherTreasureModel.Level.CompareTo(selfTreasureModel.Level);
                }
            }
            
            var selfVeinModel = VeinLevelAndQuality;
            var otherVeinModel = item.VeinLevelAndQuality;
            if (selfVeinModel != null && otherVeinModel != null)
            {
                if (selfVeinModel.Quality != otherVeinModel.Quality)
                {
                    return otherVeinModel.Quality.CompareTo(selfVeinModel.Quality);
                }

                if (selfVeinModel.Level != otherVeinModel.Level)
                {
                    return otherVeinModel.Level.CompareTo(selfVeinModel.Level);
                }
            }

            var selfRichnessModel = Richness;
            var otherRichnessModel = item.Richness;
            // True when exactly one side has a richness entry. The side without one sorts first.
            if ((selfRichnessModel != null || otherRichnessModel != null) &&
                (selfRichnessModel == null || otherRichnessModel == null))
            {
                return selfRichnessModel == null ? -1 : 1;
            }
            
            if (selfRichnessModel != null && otherRichnessModel != null)
            {
                if (selfRichnessModel.Richness != otherRichnessModel.Richness)
                {
                    return otherRichnessModel.Richness.CompareTo(selfRichnessModel.Richness);
                }
            }

            // Ascending distance. Example: 10 against 25 gives -1, so the nearer entry is listed
            // first.
            return DistanceToBase.CompareTo(item.DistanceToBase);
        }
    }
}
