/*
 * Binds the generic animation event helper to special chest animation event values.
 */
using ElroRia.Millenium.Utils;

namespace ElroRia.Millenium.WorldMap.Prospecting
{
    public class SpecialChestAnimationEvent : AnimationEventHelper<SpecialChestAnimationEventEnum>
    {
    }
}
