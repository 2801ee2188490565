using ElroRia.Millenium.WorldMap;
using UnityEngine;

namespace ElroRia.Millenium.UI.Colors
{
    /// <summary>
    /// The colours of each attribution, in the order of the Attribution values.
    /// </summary>
    public class AttributionColors : ScriptableObject
    {
        [SerializeField]
        private AttributionColor[] _colors = new AttributionColor[0];

        public AttributionColor this[Attribution attribution]
        {
            get { return _colors[(int)attribution]; }
        }
    }
}
