using System;
using UnityEngine;

namespace ElroRia.Millenium.UI.Colors
{
    /// <summary>
    /// The fill and outline colours of one attribution (own, ally, enemy...).
    /// </summary>
    [Serializable]
    public class AttributionColor
    {
        public Color Color = Color.white;

        public Color ColorOutline = Color.black;
    }
}
