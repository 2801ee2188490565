using UnityEngine;

namespace ElroRia.Millenium.UI.Colors
{
    /// <summary>
    /// The outline drawn around a label's box; march vehicles tint it with the attribution's
    /// outline colour.
    /// </summary>
    public class BoxOutline : MonoBehaviour
    {
        public Color effectColor = Color.black;
    }
}
