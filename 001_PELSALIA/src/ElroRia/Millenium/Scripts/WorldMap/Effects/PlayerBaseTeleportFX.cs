/*
 * Polls a particle system every 0.1 seconds after Awake. Once the particles are missing or no
 * longer alive, it stops polling and asks the world map effects manager to hide the configured
 * effect type.
 */
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.WorldMap;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.WorldMap.Effects
{
    public class PlayerBaseTeleportFX : MoonshotsMonoBehaviour
    {
        private const float FREQUENCY_SECONDS_CHECK = 0.1f;
        
        [SerializeField] private ParticleSystem _particleSystem;
        [SerializeField] private WorldMapEffectType _effectType = WorldMapEffectType.TeleportFXEnd;

        private UpdateHandler _updateHandler;

        void Awake()
        {
            // The handler is created before the null check because OnEmissionComplete calls
            // StopUpdate on it, even when the particles are missing.
            _updateHandler = this.CreateUpdateHandler(CheckLife, FREQUENCY_SECONDS_CHECK);

            if (_particleSystem != null)
                _updateHandler.StartUpdate();
            else
                OnEmissionComplete();
        }

        private void CheckLife()
        {
            if (_particleSystem == null || !_particleSystem.IsAlive())
                OnEmissionComplete();
        }

        private void OnEmissionComplete()
        {
            _updateHandler.StopUpdate();
            Systems.Get<WorldMapSystem>().EffectsManager.HideEffect(_effectType);
        }
    }
}
