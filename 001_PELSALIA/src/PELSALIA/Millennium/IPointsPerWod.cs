/*
 * Settable record of a target wod id, an amount and points per amount.
 */
namespace PELSALIA.Millennium
{
    public interface IPointsPerWod
    {
        int TargetWodId { get; set; }
        int WodAmount { get; set; }
        double PointsPerAmount { get; set; }
    }
}
