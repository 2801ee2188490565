 
/*
 * Building in a slot; BuildingId is settable, SlotId is read-only.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IBuilding
    {
        int BuildingId { get; set; }
        int SlotId { get; }
        bool IsEmpty { get; }
    }
}
