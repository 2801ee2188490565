/*
 * Event carrying new player base coordinates, teleport information and a camera flag. Set takes
 * centerCamera last with a default of false, so callers that omit it get CenterCamera false; all
 * three are written only through Set.
 */
using Com.Elroria.Millennium.Protobuf.Base;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.WorldMap.Events
{
    public class UpdatePlayerBasePositionEvent : GameEvent
    {
        public WorldMapCoordinates NewPlayerBaseCoordinates { get; private set; }
        public bool CenterCamera { get; private set; }
        public TeleportInformation TeleportInformation { get; private set; }

        public UpdatePlayerBasePositionEvent Set(WorldMapCoordinates newPlayerBaseCoordinates, TeleportInformation teleportInformation, bool centerCamera = false)
        {
            NewPlayerBaseCoordinates = newPlayerBaseCoordinates;
            CenterCamera = centerCamera;
            TeleportInformation = teleportInformation;
            return this;
        }
    }
}
