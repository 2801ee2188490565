/*
 * A plain follow target whose position and active flag are fixed at construction; nothing can
 * change them afterwards.
 */
using UnityEngine;

namespace ElroRia.Millenium.WorldMap
{
    public class WorldmapCameraFollowEmptyObject : IWorldmapCameraFollowObject
    {
        public WorldmapCameraFollowEmptyObject(Vector3 followPosition, bool active)
        {
            FollowPosition = followPosition;
            Active = active;
        }

        public Vector3 FollowPosition { get; private set; }

        public bool Active { get; private set; }
    }
}
