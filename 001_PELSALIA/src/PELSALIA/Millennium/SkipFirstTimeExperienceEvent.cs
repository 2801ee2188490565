/*
 * Data-less event that makes every listening TutorialElement end without notifying its parent.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class SkipFirstTimeExperienceEvent : GameEvent
    {
    }
}
