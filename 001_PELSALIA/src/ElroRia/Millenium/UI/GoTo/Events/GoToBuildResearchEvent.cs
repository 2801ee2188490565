/*
 * Carries a research id in a game event. Set assigns it after the empty constructor and returns
 * the same instance for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.GoTo.Events
{
    public class GoToBuildResearchEvent : GameEvent
    {
        public GoToBuildResearchEvent() { }

        public int ResearchId { get; private set; }

        public GoToBuildResearchEvent Set(int researchId)
        {
            ResearchId = researchId;
            return this;
        }
    }
}
