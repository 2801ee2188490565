/*
 * Tab screen parameters plus a season type that MtfSeasonRewardsTab reads to choose leaderboards;
 * SetType returns this for chained setup.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    // Parameters for the MtfScreen
    public class MtfScreenParameters : ScreenWithTabsParameters
    {
        public MtfSeasonType Type { get; private set; }

        public MtfScreenParameters SetType(MtfSeasonType type)
        {
            Type = type;
            return this;
        }
    }
}
