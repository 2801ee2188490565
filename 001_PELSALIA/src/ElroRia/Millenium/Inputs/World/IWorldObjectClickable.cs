/*
 * Lets world objects receive clicks through the Unity event system. In
 * WorldObjectClickablePriority, BuildingSlot and WorldMapObject both equal 2, so the value alone
 * cannot tell those two apart.
 */
using UnityEngine.EventSystems;

namespace ElroRia.Millenium.Inputs.World
{
    public interface IWorldObjectClickable : IEventSystemHandler
    {
        bool IsClickable { get; }

        int Priority { get; }

        long Id { get; }

        bool BlocksRaycasts { get; }


        void OnWorldObjectClicked(InputEvent eventData);
    }

    public enum WorldObjectClickablePriority
    {
        RegionSection = 0,
        ProspectableObject = 1,
        BuildingSlot = 2,
        WorldMapObject = 2,
        MiningCamp = 3,
        March = 10
    }
}
