/*
 * Moves this object to the player base's global world-map position each time it is enabled;
 * disabling and destroying do nothing.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap
{
    public class PlayerBasePositioner : MoonshotsMonoBehaviour
    {
        private void OnEnable()
        {
            WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();
            transform.position = worldMapSystem.GetGlobalPosition(worldMapSystem.PlayerBasePosition);
        }

        private void OnDisable() { }

        private void OnDestroy() { }
    }
}
