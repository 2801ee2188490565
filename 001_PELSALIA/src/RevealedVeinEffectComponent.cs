/*
 * Colours a revealed vein's meshes, particles and label by quality. Assigning WorldMapObjectData
 * looks up the quality of the object's RevealedVeinData level-and-quality entry and applies it
 * through SetQuality.
 */
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// RevealedVeinEffectComponent
/// </summary>
public class RevealedVeinEffectComponent : MonoBehaviour, IWorldmapObject
{
    private Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject _worldMapObjectData;

    [SerializeField] private List<MeshRenderer> _meshRenderers;
    [SerializeField] private List<ParticleSystem> _particleSystems;
    [SerializeField] private TextMesh _textMesh;
    [SerializeField] private PELSALIA.Millennium.ProspectingQualityColors _veinQualityColors;
    [SerializeField] private PELSALIA.Millennium.Affix _veinQualityAffix;

    public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject WorldMapObjectData
    {
        get
        {
            return _worldMapObjectData;
        }

        // RevealedVeinData must be present on the assigned object, since its id is read without a
        // null check.
        set
        {
            _worldMapObjectData = value;
            SetQuality(GetQuality(_worldMapObjectData.RevealedVeinData.LevelAndQualityWodId));
        }
    }

    private int GetQuality(int wodId)
    {
        // Quality defaults to 0 when the config has no entry for wodId.
        int output = 0;

        GameConfig config = Systems.Get<MillenniumBalancingSystem>().Config.GameConfig;

        VeinLevelAndQualityWod qualWod = config.GetItem(config.VeinLevelsAndQualities, wodId);

        if (qualWod != null)
        {
            output = qualWod.Quality;
        }

        return output;
    }


    /// <summary>
    /// The quality indexes _veinQualityColors. Base tints every non-null mesh material, and Extra
    /// sets the start colour of every non-null particle system; null list entries are skipped.
    /// </summary>
    public void SetQuality(int quality)
    {
        for (int i = 0; i < _meshRenderers.Count; i++)
        {
            if (_meshRenderers[i] != null)
            {
                // Reading Renderer.material gives each renderer its own material instance, so the
                // tint leaves shared materials unchanged.
                _meshRenderers[i].material.color = _veinQualityColors[quality].Base.Value;
            }
        }

        for (int i = 0; i < _particleSystems.Count; ++i)
        {
            if (_particleSystems[i] != null)
            {
                _particleSystems[i].startColor = _veinQualityColors[quality].Extra.Value;
            }
        }

        if (_textMesh != null)
        {

            // The label shows the localized text for the quality affix formatted with the quality,
            // in upper case.
            _textMesh.text = Systems.Get<ElroRia.Millenium.Localization.MillenniumLocalizationSystem>().Text(_veinQualityAffix.Format(quality)).ToUpperInvariant();
        }
    }
}
