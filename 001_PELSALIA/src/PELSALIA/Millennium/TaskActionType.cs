/*
 * Serializable task action kinds; Undefined is listed first, so it is the default value zero.
 */
namespace PELSALIA.Millennium
{
  [System.Serializable]
  public enum TaskActionType
    {
        Undefined,
        Help,
        SpeedUp,
        Free,
        View,
        MaxSpeed

    }
}
