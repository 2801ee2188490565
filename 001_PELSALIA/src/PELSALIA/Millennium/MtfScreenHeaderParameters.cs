/*
 * Carries the season type that MtfScreenHeader reads from Model; SetType returns the same instance
 * for chaining.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MtfScreenHeaderParameters : WidgetParameters
    {
        public MtfSeasonType Type { get; private set; }

        public MtfScreenHeaderParameters SetType(MtfSeasonType type)
        {
            Type = type;
            return this;
        }
    }
}
