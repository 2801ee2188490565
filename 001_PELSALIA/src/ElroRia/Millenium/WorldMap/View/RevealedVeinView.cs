/*
 * Shows a revealed vein on the world map with a level number and a quality-tinted plate. After the
 * base setup, SetupInfo resolves a level-and-quality config entry and applies both values. The
 * entry comes from the object's own vein data, or failing that, from the prospecting system's
 * scanned results for that tile. Plate materials are cached per colour in a static dictionary
 * shared by all instances.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.View
{
    /// <summary>
    /// Represents a view for a revealed vein in the world map.
    /// </summary>
    public class RevealedVeinView : WorldMapObjectView
    {
        [SerializeField]
        private PELSALIA.Millennium.ProspectingQualityColors _veinQualityColors;
        [SerializeField] [NotNull] [Tooltip("Transform that will be used by the highlight system to target this vein")]
        private Transform _transformToHighlight;

        /// <summary>
        /// Keyed by the colour packed as an RGBA uint and shared by every vein view, so plates of
        /// one colour reuse a single material.
        /// </summary>
        private static readonly Dictionary<uint, Material> VEIN_QUALITY_PLATE_MATERIAL = new Dictionary<uint, Material>();
    
        [SerializeField] [NotNull]
        private PELSALIA.Millennium.ProspectingMetadata _prospectingMetadata;
    
        public TextMesh VeinLevelText;
        public SpriteRenderer VeinQualityPlate;

        public override void SetupInfo(WorldMapObject worldMapObject)
        {
            base.SetupInfo(worldMapObject);
            var wod = GetVeinLevelAndQualityWod(worldMapObject);
            // If no config entry is found, the level text and plate keep their previous values.
            if (wod != null)
            {
                SetVeinLevel(wod.Level);
                SetVeinQuality(wod.Quality);
            }
        }

        private VeinLevelAndQualityWod GetVeinLevelAndQualityWod(WorldMapObject worldMapObject)
        {
            // Id 0 is used when neither source has data; the result then depends on what
            // GameConfig returns for it.
            var veinLevelAndQualityWodId = 0;
            if (worldMapObject != null && worldMapObject.RevealedVeinData != null)
            {
                veinLevelAndQualityWodId = worldMapObject.RevealedVeinData.LevelAndQualityWodId;
            } else if (worldMapObject != null && worldMapObject.Position != null)
            {
                var worldMapCoordinates = (WorldMapCoordinates)worldMapObject.Position;
                // Scanned results are keyed by the coordinates' display string, not by object id.
                if (Systems.Get<ElroRia.Millenium.Prospecting.ProspectingSystem>().RevealedObjects.ContainsKey(worldMapCoordinates.DisplayString))
                {
                    var revealedObject = Systems.Get<ElroRia.Millenium.Prospecting.ProspectingSystem>().RevealedObjects[worldMapCoordinates.DisplayString];
                    veinLevelAndQualityWodId = revealedObject.ScannedLevelAndQualityWodId;
                }
            }
            var veinQualityWod = GameConfig.GetItem<VeinLevelAndQualityWod>(_prospectingMetadata.VeinLevelsAndQualities, veinLevelAndQualityWodId);
            return veinQualityWod;
        }

        public void SetVeinLevel(int level)
        {
            if (VeinLevelText != null)
            {
                VeinLevelText.text = level.ToString();
            }
        }

        public override Transform GetTransformToHighlight()
        {
            // Falls back to the base transform when the serialized one is not assigned.
            return _transformToHighlight != null ? _transformToHighlight : base.GetTransformToHighlight();
        }

        public void SetVeinQuality(int quality)
        {
            if (VeinQualityPlate != null)
            {
                var color = _veinQualityColors[quality].Base.Value;
                var intColor = color.ToUIntRgba();
                // A material is cloned from the plate's current one only the first time a colour
                // is seen. Later calls with that colour reuse the cached material.
                if (!VEIN_QUALITY_PLATE_MATERIAL.TryGetValue(intColor, out var mat))
                {
                    mat = new Material(VeinQualityPlate.material) { color = color };
                    VEIN_QUALITY_PLATE_MATERIAL[intColor] = mat;
                }

                VeinQualityPlate.material = mat;
            }
        }
    }
}
