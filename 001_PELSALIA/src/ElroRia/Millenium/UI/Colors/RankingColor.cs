using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Colors
{
    /// <summary>
    /// The background colours of a ranking entry.
    /// </summary>
    [Serializable]
    public class RankingColor
    {
        public ColorReference Primary;

        public ColorReference Secondary;
    }
}
