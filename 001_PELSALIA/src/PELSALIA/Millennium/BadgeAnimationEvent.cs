/*
 * Connects the animation-event helper to the badge animation event values.
 */
using ElroRia.Millenium.Utils;

namespace PELSALIA.Millennium
{
    public class BadgeAnimationEvent : AnimationEventHelper<BadgeAnimationEventEnum>
    {
    }
}
