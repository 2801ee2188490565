/*
 * Game event carrying one IgnoreUnchanged flag, filled by Set, which returns the same instance so
 * creation and filling chain.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Events
{
    public class QueryQuestEvent : GameEvent
    {
        public bool IgnoreUnchanged { get; private set; }

        /// <summary>
        /// Calling Set() with no argument stores true; an instance never passed through Set keeps
        /// the bool default, false.
        /// </summary>
        public QueryQuestEvent Set(bool ignoreUnchanged = true) {
            IgnoreUnchanged = ignoreUnchanged;

            return this;
        }
    }
}
