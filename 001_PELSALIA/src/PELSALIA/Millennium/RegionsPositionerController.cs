/*
 * Keeps this object snapped to a 768-unit grid that follows the world map camera, and moves it on
 * each camera-moved event.
 */
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [DisallowMultipleComponent]
    public class RegionsPositionerController : MonoBehaviour
    {
        private WorldMapSystem _worldmapSystem;
    
        public void Awake()
        {
            _worldmapSystem = Systems.Get<WorldMapSystem>();
            this.Listeners().Add<WorldMapCameraMovedEvent>(OnWorldMapCameraMovedEvent);
        }

        private void OnWorldMapCameraMovedEvent(WorldMapCameraMovedEvent eventData)
        {
        
            transform.position = GetRegionsPosition(_worldmapSystem.CurrentGlobalPosition);
        }

        public static Vector3 GetRegionsPosition(Vector3 cameraPos)
        {
            // Camera (1000, 0, 1000) gives x = floor(1.30) * 768 = 768 and z = ceil(1.30) * 768 =
            // 1536. At -100 on both axes, x becomes -768 and z becomes 0, because x rounds down
            // while z rounds up.
            const int regionWidthOffsetByMaxObstacle = 768;
            const int regionHeightOffsetByMaxObstacle = 768;

            var cameraRegionX = Mathf.FloorToInt(cameraPos.x / regionWidthOffsetByMaxObstacle) * regionWidthOffsetByMaxObstacle;
            var cameraRegionZ = Mathf.CeilToInt(cameraPos.z / regionHeightOffsetByMaxObstacle) * regionHeightOffsetByMaxObstacle;
        
        
            // Height is always 0, whatever the camera height.
            return new Vector3(cameraRegionX, 0, cameraRegionZ);
        }
    }
}
