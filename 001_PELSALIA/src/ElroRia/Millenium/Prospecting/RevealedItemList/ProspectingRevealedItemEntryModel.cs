/*
 * Holds the data for one prospecting list row and builds it from a server WorldMapObject.
 * CreateModelFromProtoObject first maps the object's WodId to a hint type. It then lets the first
 * unrevealed or revealed data block present refine the type, ids, amounts and revealed flag, and
 * returns null for objects that match neither step. GetLevel resolves the displayed level from
 * balancing config, IsListable singles out revealed treasure and revealed VEIN_UNOCCUPIED entries,
 * and CompareTo gives the list order.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Prospecting;
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;

namespace ElroRia.Millenium.Prospecting.RevealedItemList
{
    public class ProspectingRevealedItemEntryModel : WidgetParameters
    {
        /// <summary>
        /// Id and WodId stay -1 until CreateModelFromProtoObject copies them from the server
        /// object.
        /// </summary>
        public long Id = -1;

        public int WodId = -1;

        /// <summary>
        /// Pull from reveal data 
        /// </summary>
        public long VeinMaxResourceAmount { get; set; }

        /// <summary>
        /// Pull from reveal data
        /// </summary>
        public long VeinCurrentResourceAmount { get; set; }

        /// <summary>
        /// Pull from scan data based on Wod/Affix
        /// </summary>
        public int ScannedLevelAndQualityWodId = -1;

        /// <summary>
        /// Pull from scan data based on Wod/Affix
        /// </summary>
        public int RichnessWodId;

        /// <summary>
        /// Action to take when pressing the go-to button
        /// </summary>
        public Action GoToButtonCallback { get; set; }

        /// <summary>
        /// Parse this model directly from the server data.
        /// </summary>
        public static ProspectingRevealedItemEntryModel CreateModelFromProtoObject(WorldMapObject responseObject)
        {
            // This overload starts with revealed set to false; the data blocks checked later can
            // still set it to true.
            return CreateModelFromProtoObject(responseObject, false);
        }

        public static ProspectingRevealedItemEntryModel CreateModelFromProtoObject(WorldMapObject responseObject, bool revealed)
        {
            ProspectingRevealedItemEntryModel model = new ProspectingRevealedItemEntryModel();

            model.WodId = responseObject.WodId;
            model.Id = responseObject.Id;
            model.WorldMapCoords = (WorldMapCoordinates)responseObject.Position;
            model.isRevealed = revealed;

            // Only these three WodId values produce a model; any other id returns null before the
            // data blocks are checked.
            switch (model.WodId)
            {
                case 20100002: model.ObjectType = ProspectingHintType.TREASURE; break;
                case 20100003: model.ObjectType = ProspectingHintType.VEIN_SCANNED; break;
                case 20100004:
                    {
                        model.ObjectType = ProspectingHintType.VEIN_UNOCCUPIED;

                        const int minVeinAmount = 3000;
                        const int maxVeinAmount = 10000;
                        // Range with int arguments excludes the upper bound, so the amount lies
                        // between 3000 and 9999 while the maximum is 10000; a RevealedVeinData
                        // block below replaces both.
                        int randomNum = UnityEngine.Random.Range(minVeinAmount, maxVeinAmount);

                        model.VeinCurrentResourceAmount = randomNum;
                        model.VeinMaxResourceAmount = maxVeinAmount;
                    }
                    break;
                default: return null;
            }

            // The first non-null block wins, in this order, and can override the type chosen from
            // WodId. Example: a 20100004 object carrying UnrevealedVeinData becomes VEIN_SCANNED
            // but keeps its random amount. With no block at all, the model is discarded.
            if (responseObject.UnrevealedTreasureData != null)
            {
                model.ScannedLevelAndQualityWodId = responseObject.UnrevealedTreasureData.LevelAndQualityWodId;
                model.ObjectType = ProspectingHintType.TREASURE;
            }
            else if (responseObject.UnrevealedVeinData != null)
            {
                model.RichnessWodId = responseObject.UnrevealedVeinData.RichnessWodId;
                model.ObjectType = ProspectingHintType.VEIN_SCANNED;
            }
            else if (responseObject.RevealedTreasureData != null)
            {
                model.ObjectType = ProspectingHintType.TREASURE;
                model.isRevealed = true;
            }
            else if (responseObject.RevealedVeinData != null)
            {
                // Revealed veins keep the type chosen from WodId and take their level id and
                // amounts from the server.
                model.ScannedLevelAndQualityWodId = responseObject.RevealedVeinData.LevelAndQualityWodId;
                model.VeinCurrentResourceAmount = responseObject.RevealedVeinData.CurrentResourceAmount;
                model.VeinMaxResourceAmount = responseObject.RevealedVeinData.MaxResourceAmount;
                model.isRevealed = true;
            }
            else
            {
                return null;
            }

            return model;
        }

        /// <summary>
        /// Returns -1 unless a config entry is found. Treasure reads Level from its
        /// level-and-quality entry. Any other type except the enum's default value reads Level from
        /// the vein quality entry when ScannedLevelAndQualityWodId is above 0, and otherwise reads
        /// Richness from the richness entry.
        /// </summary>
        public int GetLevel()
        {
            int output = -1;

            GameConfig config = Systems.Get<MillenniumBalancingSystem>().Config.GameConfig;

            if (ObjectType == ProspectingHintType.TREASURE)
            {
                TreasureLevelsAndQualityWod wod = config.GetItem(config.TreasureLevelsAndQualities, ScannedLevelAndQualityWodId);
                if (wod != null)
                {
                    output = wod.Level;
                }
            }
            else if (ObjectType != default(ProspectingHintType))
            {
                if (ScannedLevelAndQualityWodId > 0)
                {
                    VeinLevelAndQualityWod wod = config.GetItem(config.VeinLevelsAndQualities, ScannedLevelAndQualityWodId);
                    if (wod != null)
                    {
                        output = wod.Level;
                    }
                }
                else
                {
                    VeinRichnessWod wod = config.GetItem(config.VeinRichness, RichnessWodId);
                    if (wod != null)
                    {
                        output = wod.Richness;
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// False only for revealed TREASURE and revealed VEIN_UNOCCUPIED entries; every unrevealed
        /// entry is listable.
        /// </summary>
        public bool IsListable
        {
            get
            {
                bool isOccupiedVein = ObjectType == ProspectingHintType.VEIN_UNOCCUPIED && isRevealed;
                bool isRevealedTreasure = ObjectType == ProspectingHintType.TREASURE && isRevealed;

                return isRevealedTreasure == false && isOccupiedVein == false;
            }
        }

        /// <summary>
        /// Constant false as written, so ConfigureButtons picks the positive colour for every
        /// revealed row.
        /// </summary>
        public bool IsOccupied => false;

        /// <summary>
        /// Set by the factory from its argument or from a revealed data block; drives amount
        /// visibility and status colour in the entry.
        /// </summary>
        public bool isRevealed;

        public ProspectingHintType ObjectType;

        //Server Info
        public WorldMapObject MapObject;

        //Position Info
        public WorldMapCoordinates WorldMapCoords;

        /// <summary>
        /// Orders revealed entries before unrevealed ones. Among equally revealed entries of
        /// different types, it returns -1 when this entry is VEIN_SCANNED and 1 otherwise; it
        /// returns 0 when the types match. Example: a revealed treasure compared with an unrevealed
        /// vein gives -1, so the treasure sorts first.
        /// </summary>
        public int CompareTo(ProspectingRevealedItemEntryModel item)
        {

            if (item.isRevealed != this.isRevealed)
            {
                return isRevealed ? -1 : 1;
            }
            else if (item.ObjectType != this.ObjectType)
            {
                return ObjectType == ProspectingHintType.VEIN_SCANNED ? -1 : 1;
            }

            return 0;
        }
    }
}
