/*
 * A world-map view for an encampment that shows the encampment owner's name and, when tapped,
 * opens the march standing on its tile. On click it turns its own world position (x and z) into
 * map coordinates and scans the march list for the first march whose position equals them. It then
 * sends a march-clicked event with that march's id, and it does nothing when no march matches.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Millenium.Inputs.World;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.View
{
    public class EncampmentView: WorldMapObjectView
    {
        [SerializeField] private WorldMapObjectPlayerNameView _worldMapObjectPlayerNameView;

        public override void SetupInfo(WorldMapObject worldMapObject)
        {
            base.SetupInfo(worldMapObject);
            
            // The name view is an optional serialized reference, and objects without encampment
            // data show no owner name.
            if (_worldMapObjectPlayerNameView != null && worldMapObject.EncampmentData != null)
            {
                _worldMapObjectPlayerNameView.SetupInfo(worldMapObject.EncampmentData.OwnerId);
            }
        }
        
        public override void OnWorldObjectClicked(InputEvent eventData)
        {
            WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();
            MarchSystem marchSystem = Systems.Get<MarchSystem>();
            
            WorldMapCoordinates positionCoordinates = worldMapSystem.GetCoordinatesFromGlobalPosition(
                transform.position.x,
                transform.position.z);

            March marchToOpen = null;
            var marches = marchSystem.GetMarches();
            
            // The loop condition also checks marchToOpen, so the scan stops at the first march
            // found on this tile.
            for (int i = 0; i < marches.Count && marchToOpen == null; i++)
            {
                if (marchSystem.GetMarchPosition(marches[i]) == positionCoordinates)
                {
                    marchToOpen = marches[i];
                }
            }

            if (marchToOpen != null)
            {
                EventsManager.SendEvent(new MarchClickedEvent().Set(marchToOpen.MarchData.Id));
            }
        }
    }
}
