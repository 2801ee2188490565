/*
 * Event carrying a teleported base as a WorldMapObject, its TeleportInformation, and a flag for
 * focusing the camera on the target. Unlike the camera flag in UpdatePlayerBasePositionEvent, this
 * one has no default in Set and must always be passed.
 */
using Com.Elroria.Millennium.Protobuf.Base;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ServerTeleportedPlayerBaseEvent : GameEvent
    {
        public WorldMapObject TeleportedBase { get; private set; }
        public TeleportInformation TeleportInformation { get; private set; }
        public bool ShouldFocusCameraOnTarget { get; private set; }

        public ServerTeleportedPlayerBaseEvent Set(WorldMapObject teleportedBase, TeleportInformation teleportInformation, bool shouldFocusCameraOnTarget)
        {
            TeleportedBase = teleportedBase;
            TeleportInformation = teleportInformation;
            ShouldFocusCameraOnTarget = shouldFocusCameraOnTarget;
            return this;
        }
    }
}
