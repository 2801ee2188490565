/*
 * Computes prospecting values from balancing metadata and live world state, and registers itself
 * with ProspectingSystem in Start. It gives a probability distribution of vein qualities for a
 * richness level, with the premium probe boost applied. It collects revealed veins inside the scan
 * area, optionally dropping veins that marches are stationed on or heading to. It also tests
 * whether coordinates fall in the square scan area around the player base. The cached system
 * references are set in Start, so the other methods rely on Start having run.
 */
namespace PELSALIA.Millennium
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using UnityEngine;
    using ElroRia.Millenium.WorldMap.Metadata;
    using ElroRia.Moonshots.Shared;
    using ElroRia.Millennium.Stats;
    using ElroRia.Millenium.Balancing;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Millenium.Prospecting;
    using ElroRia.Millenium.Prospecting.RevealedItemList;
    using Com.Elroria.Millennium.Protobuf.Worldmap;
    using Com.Elroria.Millennium.Protobuf.Marches;

    public class ProspectingHelper : MonoBehaviour
    {
        /// <summary>
        /// Flags that can be combined; TakeAllVeins is zero, so it only means that neither ignore
        /// flag is set.
        /// </summary>
        [System.Flags]
        public enum RevealedVeinFilter
        {
            /// <summary>
            /// Will take all revealed vein, thus ignoring nothing
            /// </summary>
            TakeAllVeins = 00,

            /// <summary>
            /// Vein will not be taken in consideration, if there are any marches to retrieve them
            /// </summary>
            IgnoreVeinsOccupiedByMarches = 02,

            /// <summary>
            /// Vein will not be taken in consideration, if there are any marches on the way
            /// </summary>
            IgnoreVeinsTargetedByMarches = 04,
        }

        [SerializeField]
        private WodIdAsset _premiumProbeWodId;
        [SerializeField]
        [NotNull]
        private ProspectingMetadata _prospectingMetadata;

        private ProspectingSystem _prospectingSystem;
        private WorldMapSystem _worldMapSystem;
        private MillenniumStatsSystem _statsSystem;
        private MarchSystem _marchSystem;

        private GameConfig _config;
        /// <summary>
        /// Read from the balancing system on first access and cached afterwards, so a later change
        /// to that config is not seen here.
        /// </summary>
        public GameConfig Config
        {
            get
            {
                if (_config != null)
                {
                    return _config;
                }

                _config = Systems.Get<MillenniumBalancingSystem>().Config.GameConfig;
                return _config;
            }
        }

        private void Start()
        {
            _statsSystem = Systems.Get<MillenniumStatsSystem>();
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _prospectingSystem = Systems.Get<ProspectingSystem>();
            _prospectingSystem.SetHelper(this);
            _marchSystem = Systems.Get<MarchSystem>();
        }

        /// <summary>
        /// Returns one probability per entry of VeinQualityCharacteristics, or all zeros when no
        /// richness entry matches. The fractional base quality is split between floor and floor+1
        /// by its fraction, and each weighted modification is shifted by that. For example, with
        /// base 2.3 (floor 2, prob 0.3), modification 1 with weight 10, and max quality 5: i0 =
        /// min(2, 4) = 2 gets 7, and i1 = min(3, 4) = 3 gets 3. Indices are quality minus one, and
        /// values above the maximum pile into index maxVeinQuality-1.
        /// </summary>
        public float[] GetQualityRange(int richness)
        {
            var length = _prospectingMetadata.VeinQualityCharacteristics.Length;
            var qualities = new float[length];

            var veinRichness = Array.Find(_prospectingMetadata.VeinRichness, veinRichnessWod => veinRichnessWod.Richness == richness);

            if (veinRichness != null)
            {
                var baseVeinQuality = (float)_statsSystem.GetStatValueById(veinRichness.VeinQualityModificationGaussianShiftWodId);

                if (_prospectingSystem.IsSelectedProbePremium())
                {
                    var probe = Array.Find(_prospectingMetadata.Probes, probeWod => probeWod.Id == _premiumProbeWodId.Id);

                    if (probe != null)
                    {
                        // The premium boost is added before flooring, so it can move probability
                        // to a higher quality index.
                        baseVeinQuality += probe.RevealedVeinQualityBoost;
                    }
                }

                var maxVeinQuality = (int)_statsSystem.GetStatValueById(veinRichness.VeinMaxModificationQualityWodId);

                var mult = 0;
                var floor = (int) Math.Floor(baseVeinQuality);
                var prob = baseVeinQuality - floor;
                var invprob = 1.0f - prob;
                for (var i = 0; i < veinRichness.VeinQualityModification.Count; ++i)
                {
                    var weightedQuality = veinRichness.VeinQualityModification[i];
                    mult += weightedQuality.Weighting;
                    var i0 = Math.Min(weightedQuality.VeinQualityModification + floor - 1, maxVeinQuality - 1);
                    var i1 = Math.Min(weightedQuality.VeinQualityModification + floor, maxVeinQuality - 1);
                    qualities[i0] += weightedQuality.Weighting * invprob;
                    qualities[i1] += weightedQuality.Weighting * prob;
                }

                // Normalize the qualities so their sum is ~ 1
                for (var i = 0; i < qualities.Length; ++i)
                {
                    // Divides by the total weighting, so in the example above a lone weight of 10
                    // turns 7 and 3 into 0.7 and 0.3.
                    qualities[i] /= mult;
                }
            }

            return qualities;
        }

        /// <summary>
        /// Return all revealed veins that are taken by checking filter.
        /// </summary>
        public List<ProspectingItemEntryModel> GetAllRevealedVeinsInScanningArea(RevealedVeinFilter filter, List<ProspectingItemEntryModel> listToUseForEntries = null)
        {
            // A caller-supplied list is appended to without being cleared, so entries from earlier
            // calls stay in it.
            var ret = listToUseForEntries ?? new List<ProspectingItemEntryModel>();

            foreach (var entry in _worldMapSystem.WorldMapObjects.Values)
            {
                var worldMapObject = entry.WorldMapObject;
                // Only objects carrying revealed vein data inside the scan area are considered.
                if (worldMapObject.RevealedVeinData == null || !IsInScanArea(worldMapObject.Position))
                {
                    continue;
                }

                bool considerItem = true;

                // Check if entry should not be revealed
                if (filter.HasFlag(RevealedVeinFilter.IgnoreVeinsOccupiedByMarches) || filter.HasFlag(RevealedVeinFilter.IgnoreVeinsTargetedByMarches))
                {
                    considerItem = !CanIgnoreVeinDueToFilter(worldMapObject, filter);
                }

                if (considerItem)
                {
                    var prospectItem = ProspectingItemEntryModel.CreateModelFromProtoObject(worldMapObject, true);
                    // The factory result can be null, and such objects are dropped.
                    if (prospectItem != null)
                    {
                        ret.Add(prospectItem);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// True when at least one march matches. A match is either a march stationed at the vein's
        /// coordinates or an outbound march whose target id is the vein's id, depending on which
        /// flags are set.
        /// </summary>
        public bool CanIgnoreVeinDueToFilter(WorldMapObject worldMapObject, RevealedVeinFilter filter)
        {
            // Check if count of marches that have this vein as destination/in its position is > 0
            return _marchSystem.CountMarchesThatMatch(march => 
                {
                    var condition = false;
                    if (filter.HasFlag(RevealedVeinFilter.IgnoreVeinsOccupiedByMarches))
                    {
                        condition = march.Status == MarchStatus.MarchStatusStationed && (WorldMapCoordinates)march.StationedData.CurrentPosition == (WorldMapCoordinates)worldMapObject.Position;
                    }

                    // The targeted check runs only if the stationed check did not already match
                    // this march.
                    if (!condition && filter.HasFlag(RevealedVeinFilter.IgnoreVeinsTargetedByMarches))
                    {
                        condition = march.Status == MarchStatus.MarchStatusOutbound && march.TargetWorldMapObjectId == worldMapObject.Id;
                    }

                    return condition;
                }) > 0;
        }

        /// <summary>
        /// The area is a square, not a circle: with base X=50 and radius 10, X must lie in the
        /// range 40 to 60. The coordinates must also be in the base's region.
        /// </summary>
        public bool IsInScanArea(WorldMapCoordinates coordinates)
        {
            var scanRadius = _prospectingSystem.GetScanRadius();
            var playerBasePos = _worldMapSystem.PlayerBasePosition;
            var xRange = new Range<float>(playerBasePos.X - scanRadius, playerBasePos.X + scanRadius);
            var yRange = new Range<float>(playerBasePos.Y - scanRadius, playerBasePos.Y + scanRadius);

            return _worldMapSystem.PlayerBasePosition.RegionId == coordinates.RegionId &&
                   xRange.ContainsValue(coordinates.X) &&
                   yRange.ContainsValue(coordinates.Y);
        }
    }
}
