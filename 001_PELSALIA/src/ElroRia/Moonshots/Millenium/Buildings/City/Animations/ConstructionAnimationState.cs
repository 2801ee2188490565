/*
 * Construction animation states, numbered implicitly 0 to 4 in order, with Empty as 0.
 */
namespace ElroRia.Moonshots.Millenium.Buildings.City.Animations
{
    public enum ConstructionAnimationState
    {
        Empty,
        StartConstruction,
        StartUpgrade,
        IsUnderConstruction,
        StopConstruction
    }

}
