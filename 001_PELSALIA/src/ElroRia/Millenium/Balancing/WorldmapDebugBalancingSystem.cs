/*
 * Applies the serialized game config as balancing in AwakeSystem, after the base class has done
 * its own setup.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Balancing
{
    public class WorldmapDebugBalancingSystem : MillenniumBalancingSystem
    {
        [NotNull]
        [SerializeField]
        private GameConfigScriptable _config;

        public override void AwakeSystem()
        {
            base.AwakeSystem();
            SetBalancing(_config);
        }
    }
}
