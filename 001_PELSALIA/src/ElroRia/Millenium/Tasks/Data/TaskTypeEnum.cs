/*
 * Task kinds; None is 7, not 0, so an unset value means March and not None.
 */
namespace ElroRia.Millenium.Tasks.Data
{
    public enum TaskTypeEnum
    {
        March = 0,
        Rally = 1,
        Building = 2,
        Unit = 3,
        Trap = 4,
        Hospital = 5,
        Research = 6,
        None = 7,
        Alliancemission = 8,
        Dailymission = 9,
        Crafting = 10
    }
}
