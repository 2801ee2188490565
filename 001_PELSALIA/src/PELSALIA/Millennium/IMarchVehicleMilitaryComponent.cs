/*
 * Adds aiming at a world position, and resetting that aim, to a march vehicle.
 */
using ElroRia.Millenium.WorldMap;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public interface IMarchVehicleMilitaryComponent : IMarchVehicleComponent, IWorldmapCameraFollowObject
    {
        void AimAt(Vector3 target);
        void AimReset();
    }

}
