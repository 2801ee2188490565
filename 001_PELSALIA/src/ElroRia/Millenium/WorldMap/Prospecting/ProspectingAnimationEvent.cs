/*
 * Animation-event relay typed to prospecting animation events; all behavior comes from
 * AnimationEventHelper.
 */
using ElroRia.Millenium.Utils;

namespace ElroRia.Millenium.WorldMap.Prospecting
{
    public class ProspectingAnimationEvent : AnimationEventHelper<ProspectingAnimationEventEnum>
    {
    }
}
