/*
 * Describes a navigation target as a type, an optional target id and untyped parameters. Chained
 * setters fill these after the empty constructor; target id defaults to 0.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.GoTo.Events
{
    public class GoToEvent : GameEvent
    {
        public GoToEvent() { }

        public GoToType Type { get; private set; }
        public int TargetWodId { get; private set; }
        public object Parameters { get; private set; }

        public GoToEvent Set(GoToType type, int targetWodId = 0)
        {
            Type = type;
            TargetWodId = targetWodId;
            return this;
        }

        public GoToEvent Set(int typeId, int targetWodId = 0)
        {
            // The numeric id is mapped to a type by the GoToSystem that Systems returns.
            Type = Systems.Get<GoToSystem>().GetTypeFromId(typeId);
            TargetWodId = targetWodId;
            return this;
        }

        /// <summary>
        /// Neither Set overload clears Parameters, so a reused instance keeps the earlier value.
        /// </summary>
        public GoToEvent SetParameters(object parameters)
        {
            Parameters = parameters;
            return this;
        }
    }
}
