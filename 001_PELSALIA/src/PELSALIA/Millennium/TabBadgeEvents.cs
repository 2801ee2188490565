/*
 * Two payload-free game events, named for starting and stopping badge update animations.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class StartUpdateBadgeAnimationEvent : GameEvent
    {
    }

    public class StopUpdateBadgeAnimationEvent : GameEvent
    {
    }
}
