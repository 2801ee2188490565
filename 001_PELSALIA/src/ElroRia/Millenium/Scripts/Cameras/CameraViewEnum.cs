/*
 * Camera views; WORLD_MAP is 0, the default of an unset value.
 */
namespace ElroRia.Millenium.Scripts.Cameras
{
    public enum CameraViewEnum
    {
        WORLD_MAP = 0,
        PLAYER_BASE = 1
    }
}
