/*
 * String constants naming building slot kinds; each value equals its constant's name and is copied
 * into callers at build time.
 */
namespace ElroRia.Moonshots.Millenium.Buildings.Metadata
{
    public static class BuildingSlotType
    {
        public const string LowerCity = "LowerCity";
        public const string UpperCity = "UpperCity";
        public const string Building04Slot = "Building04Slot";
        public const string Building11Slot = "Building11Slot";
    }
}
