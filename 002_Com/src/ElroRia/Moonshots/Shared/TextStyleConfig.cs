using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// A text style shared by labels: font size and whether the text is shown upper-cased.
    /// </summary>
    public class TextStyleConfig : ScriptableObject
    {
        [SerializeField]
        private float _fontSize = 24f;

        [SerializeField]
        private bool _upperCase;

        public float FontSize { get { return _fontSize; } }

        public bool UpperCase { get { return _upperCase; } }
    }
}
