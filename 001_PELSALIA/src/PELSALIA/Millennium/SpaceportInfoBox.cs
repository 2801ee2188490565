/*
 * Turns the spaceport info box's secondary button into a march setup aimed at the spaceport object
 * nearest this tile, and then closes the info box.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    ///     InfoBox for spaceports. Its secondary button sets up a march to the closest spaceport.
    /// </summary>
    public class SpaceportInfoBox : InfoBoxWidget
    {
        protected void OnSecondaryButtonPressed()
        {
            var worldMapSystem = Systems.Get<WorldMapSystem>();
            ElroRia.Millenium.WorldMap.WorldMapCoordinates spaceportTargetCoordinates =
                worldMapSystem.GetClosestSpaceportCoordinates(Model.Coordinates);
            // If no object is found at the nearest spaceport's coordinates, the march targets this
            // info box's own object instead.
            WorldMapObject secondaryTarget =
                worldMapSystem.GetObjectAt(spaceportTargetCoordinates) ?? Model.WorldMapObject;
            Systems.Get<MarchSystem>().MarchSetupHelper.SetupMarch(MarchType.MARCH_TARGET_SPACEPORT, secondaryTarget);
            EventsManager.SendEvent(new CloseInfoBoxEvent());
        }
    }
}
