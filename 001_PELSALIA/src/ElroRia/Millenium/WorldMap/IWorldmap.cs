/*
 * Declares a camera follow target with a position and an active flag, and a holder of settable
 * protobuf world map object data.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap
{
    public interface IWorldmapCameraFollowObject
    {
        Vector3 FollowPosition { get;}
        bool Active { get; }
    }

    public interface IWorldmapObject {
        WorldMapObject WorldMapObjectData { get; set; }
    }
}
