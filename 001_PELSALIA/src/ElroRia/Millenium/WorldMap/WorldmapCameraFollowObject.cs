/*
 * Follow target giving its transform's current position and activeSelf, which ignores whether its
 * parents are active.
 */
using UnityEngine;

namespace ElroRia.Millenium.WorldMap
{
    public class WorldmapCameraFollowObject : MonoBehaviour, IWorldmapCameraFollowObject
    {
        public virtual Vector3 FollowPosition => transform.position;

        public virtual bool Active => gameObject.activeSelf;
    }
}
