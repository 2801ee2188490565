/*
 * Converts between the 2D map plane and 3D world space, where 2D y maps to world z and world y is
 * 0, and gives a heading in degrees from one point to another.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    public static class MarchDisplayHelper
    {
        public static float GetAngle(Vector3 source, Vector3 target)
        {
            // Atan2 takes the x offset first, so the angle is measured from +z toward +x: a target
            // straight ahead on +z gives 0, one on +x gives 90 and one on -x gives -90.
            var angle     = Mathf.Atan2(target.x - source.x, target.z - source.z);
            var angle_deg = angle * Mathf.Rad2Deg;
            return angle_deg;
        }

        public static float GetAngle(Vector2 source, Vector2 target)
        {
            var angle     = Mathf.Atan2(target.x - source.x, target.y - source.y);
            var angle_deg = angle * Mathf.Rad2Deg;
            return angle_deg;
        }

        public static Vector3 ToVector3(Vector2 vector2)
        {
            return new Vector3(vector2.x, 0, vector2.y);
        }

        public static Vector2 ToVector2(Vector3 vector3)
        {
            return new Vector2(vector3.x, vector3.z);
        }
    }
}
