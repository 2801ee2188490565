/*
 * Event carrying a Tutorial to start. Set stores it and returns the instance for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class StartTutorialEvent : GameEvent
    {
        public Tutorial Tutorial { get; private set; }

        public StartTutorialEvent Set(Tutorial tutorial)
        {
            Tutorial = tutorial;
            return this;
        }
    }
}
