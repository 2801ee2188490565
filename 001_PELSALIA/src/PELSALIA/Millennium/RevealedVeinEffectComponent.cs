/*
 * Colours a revealed vein effect by quality. Assigning WorldMapObjectData reads the vein's
 * level-and-quality config id and resolves the quality through GameConfig. SetQuality then tints
 * mesh materials with the base colour and particle start colours with the extra colour, and fills
 * the quality and deposit labels in upper case.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class RevealedVeinEffectComponent : MonoBehaviour, IWorldmapObject
    {
        private WorldMapObject _worldMapObjectData;

        [SerializeField]
        private List<MeshRenderer> _meshRenderers;
        [SerializeField]
        private List<ParticleSystem> _particleSystems;

        [NotNull, SerializeField]
        private TextMesh _textMesh;
        [NotNull, SerializeField]
        private TextMesh _depositTextMesh;

        [NotNull, SerializeField]
        private LocalizationKey _depositKey;

        [NotNull, SerializeField]
        private ProspectingQualityColors _veinQualityColors;
    
        [NotNull, SerializeField]
        private Affix _veinQualityAffix;
    
        [NotNull, SerializeField]
        private ProspectingMetadata _prospectingMetadata;

        public WorldMapObject WorldMapObjectData
        {
            get => _worldMapObjectData;
            set
            {
                _worldMapObjectData = value;
                // The value and its RevealedVeinData must be non-null, since both are dereferenced
                // right away.
                SetQuality(GetQuality(_worldMapObjectData.RevealedVeinData.LevelAndQualityWodId));
            }
        }
        
        private int GetQuality(int wodId)
        {
            // Falls back to quality 0 when no config entry matches the id.
            var quality = 0;
            var veinQualityWod = GameConfig.GetItem<VeinLevelAndQualityWod>(_prospectingMetadata.VeinLevelsAndQualities, wodId);
            if (veinQualityWod != null)
            {
                quality = veinQualityWod.Quality;
            }
            return quality;
        }

        public void SetQuality(int quality)
        {
            for (var i = 0; i < _meshRenderers.Count; i++)
            {
                // Null list entries are skipped. Reading renderer.material gives each renderer its
                // own material instance before the colour is set.
                if (_meshRenderers[i] != null)
                {
                    _meshRenderers[i].material.color = _veinQualityColors[quality].Base.Value;
                }
            }
        
            for (var i = 0; i < _particleSystems.Count; i++)
            {
                if (_particleSystems[i] != null)
                {
                    // MainModule is a struct that writes through to its particle system, so
                    // setting the start colour on this copy takes effect.
                    var main = _particleSystems[i].main;
                    main.startColor = _veinQualityColors[quality].Extra.Value;
                }
            }

            // The quality affix is formatted with the number before localization. This label uses
            // invariant upper-casing; the deposit label uses culture upper-casing.
            _textMesh.text = Systems.Get<MillenniumLocalizationSystem>().Text(_veinQualityAffix.Format(quality)).ToUpperInvariant();
            _depositTextMesh.text = _depositKey.Text().ToUpper();
        }
    }
}
