/*
 * Watches an assigned ParticleSystem and calls gameObject.Recycle once the system is no longer
 * alive. It polls through an update handler that Awake creates with a 0.1f interval. OnEnable
 * starts the polling and OnDisable stops it.
 */
using UnityEngine;

using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.WorldMap.Effects
{
    public class PooledParticleEffect : MoonshotsMonoBehaviour {

        [SerializeField]
        private ParticleSystem _particleSystem;

        private UpdateHandler _updateHandler;

        void Awake()
        {
            _updateHandler = this.CreateUpdateHandler(CheckLife, 0.1f);
        }

        void OnEnable()
        {
            // With no ParticleSystem assigned there is nothing to wait for, so the object is
            // recycled at once, and CheckLife never reads the empty field.
            if (_particleSystem != null)
            {
                _updateHandler.StartUpdate();
            }
            else
            {
                OnEmissionComplete();
            }
        }

        void OnDisable()
        {
            _updateHandler.StopUpdate();
        }

        private void CheckLife()
        {
            // IsAlive turns false once the system has stopped emitting and no particles remain.
            if (!_particleSystem.IsAlive())
            {
                OnEmissionComplete();
            }
        }

        void OnEmissionComplete()
        {
            gameObject.Recycle();
        }
    }
}
