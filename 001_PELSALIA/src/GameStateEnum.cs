/// <summary>
/// Three game states; WorldMapCameraZoom stays enabled only while WORLD_MAP is active.
/// </summary>
public enum GameStateEnum
{
    PLAYER_BASE,
    WORLD_MAP,
    PROSPECTING,
}
