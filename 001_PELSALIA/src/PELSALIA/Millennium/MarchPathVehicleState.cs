/*
 * States of a vehicle on a march path, as reported by IMarchPath.GetDisplayAt.
 */
namespace PELSALIA.Millennium
{
    public enum MarchPathVehicleState
    {
        Moving,
        MovingToAttackPoint,
        Attacking,
        Reversing,
        ReturningToDeviation,
        ReturningToBase
    }
}
