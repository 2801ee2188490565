/*
 * Task slot kinds: construction is 0, recruitment is 1.
 */
namespace ElroRia.Millenium.Tasks.Data
{
    public enum TaskSlotType
    {
        Construction = 0x0,
        Recruitment = 0x1,
    }
}
