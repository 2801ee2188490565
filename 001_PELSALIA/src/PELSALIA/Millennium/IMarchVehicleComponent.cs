/*
 * Contract for a march vehicle that a world-map camera can follow, exposing transforms, pose,
 * player name, targetability, attribution and march id, plus animator trigger and bool setters
 * keyed by int ids.
 */
using ElroRia.Millenium.WorldMap;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public interface IMarchVehicleComponent : IWorldmapCameraFollowObject
    {
        /// <summary>
        /// Write-only here, so callers can assign the prefabs but not read them back.
        /// </summary>
        MarchDisplayPrefabs MarchDisplayPrefabs { set; }

        MarchClickComponent ClickComponent { get; }
        Transform AttachPoint { get; }
        Transform Transform { get; }
        float Angle { get; set; }
        Vector3 Position { get; set; }
        string PlayerName { get; set; }
        bool Targetable { get; set; }
        Attribution Attribution { get; set; }
        long MarchId { get; set; }
        void SetTrigger(int id);

        void ResetTrigger(int id);

        void SetAnimatorBool(int id, bool value);
    }
}
